// Replacement of an outside script the game used and does not hold: a colour as hue, saturation,
// brightness and alpha, each from 0 to 1, converted to and from RGB. Written from its callers.
using System;
using UnityEngine;

public struct HSBColor {
	public float h, s, b, a;

	public HSBColor (Color color) {
		float max = Math.Max (color.r, Math.Max (color.g, color.b));
		float min = Math.Min (color.r, Math.Min (color.g, color.b));
		float range = max - min;
		h = 0;
		if (range > 0) {
			if (max == color.r) h = (color.g - color.b) / range;
			else if (max == color.g) h = 2 + (color.b - color.r) / range;
			else h = 4 + (color.r - color.g) / range;
			h /= 6;
			if (h < 0) h += 1;
		}
		s = max > 0 ? range / max : 0;
		b = max;
		a = color.a;
	}

	public Color ToColor () {
		float value = Mathf.Clamp01 (b), saturation = Mathf.Clamp01 (s);
		float sector = Mathf.Repeat (h, 1f) * 6f;
		int i = (int)Math.Floor (sector) % 6;
		float f = sector - (float)Math.Floor (sector);
		float p = value * (1 - saturation), q = value * (1 - saturation * f), t = value * (1 - saturation * (1 - f));
		switch (i) {
		case 0: return new Color (value, t, p, a);
		case 1: return new Color (q, value, p, a);
		case 2: return new Color (p, value, t, a);
		case 3: return new Color (p, q, value, a);
		case 4: return new Color (t, p, value, a);
		default: return new Color (value, p, q, a);
		}
	}
}
