/*
 * Helpers that build fully saturated colors from a random hue or from a character code.
 */
using System;
using UnityEngine;

public class Utils
{
	public static Color RandomColor(float s, float v)
	{
		float h = UnityEngine.Random.Range(0.0f, 1.0f);
		return Color.HSVToRGB(h, s, v);
	}
		
	public static Color GetColorFromChar(char colorChar)
	{
		float s = 1;
		float v = 1;
		float h = 0;
		
		int c = Convert.ToInt32(colorChar);
		// Codes above 100 drop into 1 to 100, e.g. 'z' (122) becomes 22, hue 0.22.
		while (c > 100)
		{
			c -= 100;
		}

		h = ((float)c) * 0.01f;
		
		return Color.HSVToRGB(h, s, v);
	}
}
