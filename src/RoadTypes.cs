/*
 * Names the road layouts, numbered from zero in listed order, with Empty at zero.
 */
using UnityEngine;

public enum RoadTypes
{
	Empty,
	Normal,
	ManyCars,
	ManyCarsNBarricades,
	SpaceManyCars,
	Forest,
	Test,
	ManyCarsNDumpsters,
	Port,
	CityPark,
	Industrial,
	MythicalWheatFieldRoad,
	MythicalCornFieldRoad,
	MythicalTownRoad,
	ManyCarsNPostBoxes,
	ManyCarsNObelisks,
	SciFi,
	PostApoc,
	PostApoc2,
	PostApoc3,
	PostApocObelisks,
	SciFi2,
	SciFiCars,
	PostApocManyObelisks
}
