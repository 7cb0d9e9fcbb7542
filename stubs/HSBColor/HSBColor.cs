// Stand-in for the HSBColor helper: a colour as hue, saturation, brightness and alpha (each 0..1), with RGB conversion.
using System;
using UnityEngine;

[Serializable]
public struct HSBColor
{
	public float h;
	public float s;
	public float b;
	public float a;

	public HSBColor(float h, float s, float b, float a)
	{
		this.h = h;
		this.s = s;
		this.b = b;
		this.a = a;
	}

	public HSBColor(float h, float s, float b) : this(h, s, b, 1f) { }

	public static HSBColor white { get { return new HSBColor(0f, 0f, 1f, 1f); } }

	public static HSBColor FromColor(Color color)
	{
		float r = color.r, g = color.g, bl = color.b;
		float max = Math.Max(r, Math.Max(g, bl));
		float min = Math.Min(r, Math.Min(g, bl));
		float delta = max - min;
		HSBColor ret = new HSBColor(0f, 0f, max, color.a);
		if (max > 0f)
			ret.s = delta / max;
		if (delta > 0f)
		{
			float hue;
			if (max == r)
				hue = (g - bl) / delta;
			else if (max == g)
				hue = 2f + (bl - r) / delta;
			else
				hue = 4f + (r - g) / delta;
			hue /= 6f;
			if (hue < 0f)
				hue += 1f;
			ret.h = hue;
		}
		return ret;
	}

	public static Color ToColor(HSBColor hsb)
	{
		float v = Clamp01(hsb.b);
		float sat = Clamp01(hsb.s);
		float r = v, g = v, bl = v;
		if (sat > 0f)
		{
			float hue = hsb.h - (float)Math.Floor(hsb.h);
			float sector = hue * 6f;
			int i = (int)Math.Floor(sector) % 6;
			float f = sector - (float)Math.Floor(sector);
			float p = v * (1f - sat);
			float q = v * (1f - sat * f);
			float t = v * (1f - sat * (1f - f));
			switch (i)
			{
				case 0: r = v; g = t; bl = p; break;
				case 1: r = q; g = v; bl = p; break;
				case 2: r = p; g = v; bl = t; break;
				case 3: r = p; g = q; bl = v; break;
				case 4: r = t; g = p; bl = v; break;
				default: r = v; g = p; bl = q; break;
			}
		}
		return new Color(r, g, bl, hsb.a);
	}

	public Color ToColor() { return ToColor(this); }

	/// <summary>
	/// Blends two colours; hue goes the short way round the circle, and a grey end (no saturation or no brightness)
	/// takes the other end's hue.
	/// </summary>
	public static HSBColor Lerp(HSBColor a, HSBColor b, float t)
	{
		t = Clamp01(t);
		float h0 = a.h, h1 = b.h;
		if (a.b == 0f || a.s == 0f)
			h0 = h1;
		else if (b.b == 0f || b.s == 0f)
			h1 = h0;
		float dh = h1 - h0;
		if (dh > 0.5f)
			dh -= 1f;
		else if (dh < -0.5f)
			dh += 1f;
		float h = h0 + dh * t;
		h -= (float)Math.Floor(h);
		return new HSBColor(h, a.s + (b.s - a.s) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
	}

	static float Clamp01(float v) { return v < 0f ? 0f : (v > 1f ? 1f : v); }

	public override string ToString() { return "H:" + h + " S:" + s + " B:" + b + " A:" + a; }
}
