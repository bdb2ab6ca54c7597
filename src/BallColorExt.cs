/*
 * Maps ball colour kinds to Unity colours for tinting. Kinds missing from the table, such as
 * Rainbow, fall back to white.
 */
using System.Collections.Generic;
using UnityEngine;

public static class BallColorExt {
	
	private static readonly Dictionary<ColorKind, Color> ColorMap = new Dictionary<ColorKind, Color> {
		{ ColorKind.Blue, Color.blue },
		{ ColorKind.Green, Color.green },
		{ ColorKind.Purple, Color.magenta },
		{ ColorKind.Red, Color.red },
		{ ColorKind.White, Color.white },
		{ ColorKind.Yellow, Color.yellow }
	};
	
	public static Color GetColor(this ColorKind ballColor) {
		return ColorMap.ContainsKey(ballColor) ? ColorMap[ballColor] : Color.white;
	}
	
}
