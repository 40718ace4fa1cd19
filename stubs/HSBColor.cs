// Stands in for HSBColor, the community colour script: hue/saturation/brightness colours converted to RGB.
using System;
using UnityEngine;

public struct HSBColor {
	public float h, s, b, a;

	public HSBColor (float h, float s, float b) {
		this.h = h;
		this.s = s;
		this.b = b;
		a = 1f;
	}

	public Color ToColor () {
		float hue = (h - MathF.Floor(h)) * 6f;
		float c = b * s, x = c * (1 - Math.Abs(hue % 2 - 1)), m = b - c;
		float r, g, bl;
		switch ((int)hue) {
		case 0: r = c; g = x; bl = 0; break;
		case 1: r = x; g = c; bl = 0; break;
		case 2: r = 0; g = c; bl = x; break;
		case 3: r = 0; g = x; bl = c; break;
		case 4: r = x; g = 0; bl = c; break;
		default: r = c; g = 0; bl = x; break;
		}
		return new Color(r + m, g + m, bl + m, a);
	}
}
