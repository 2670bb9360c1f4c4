/*
 * Names the background styles, valued from zero in listed order.
 */
using UnityEngine;

public enum BackgroundTypes
{
	DesertA,
	GreyRocks,
	GreyRocksBuildings,
	Hills,
	HillsBuildings,
	Buildings,
	Empty
}
