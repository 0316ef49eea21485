// Stands in for the CAD host's geometry types (Autodesk.AutoCAD.Geometry) and colour lookup
// (Autodesk.AutoCAD.Colors): points, scale and the indexed colour palette.
using System;
using System.Collections.ObjectModel;
using System.Globalization;

namespace Autodesk.AutoCAD.Geometry
{
	public partial struct Point3d
	{
		public double X { get; }
		public double Y { get; }
		public double Z { get; }
		public Point3d(double x, double y, double z) { X = x; Y = y; Z = z; }
		public static Point3d Origin => new Point3d(0, 0, 0);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0},{1},{2})", X, Y, Z);
	}

	public partial struct Point2d
	{
		public double X { get; }
		public double Y { get; }
		public Point2d(double x, double y) { X = x; Y = y; }
	}

	public partial struct Scale3d
	{
		public double X { get; }
		public double Y { get; }
		public double Z { get; }
		public Scale3d(double factor) : this(factor, factor, factor) { }
		public Scale3d(double x, double y, double z) { X = x; Y = y; Z = z; }
	}

	public partial class Point3dCollection : Collection<Point3d> { }
}

namespace Autodesk.AutoCAD.Colors
{
	public enum ColorMethod { ByLayer = 0xC0, ByBlock = 0xC1, ByAci = 0xC3 }

	public partial class Color
	{
		public short ColorIndex { get; private set; }
		/// <summary>
		/// This stub ignores the method argument and keeps only the index, and this Color has no
		/// ColorMethod property; AutoCAD's Color.FromColorIndex keeps the method as the colour's
		/// ColorMethod, so ByLayer and ByBlock colours differ from ByAci colours there.
		/// </summary>
		public static Color FromColorIndex(ColorMethod method, short index) => new Color { ColorIndex = index };
	}

	/// <summary>The indexed palette: 1-9 fixed, 10-249 hue in steps of 15 degrees with five brightness
	/// levels, full (even) or half (odd) saturation, 250-255 greys.</summary>
	public partial struct EntityColor
	{
		static readonly int[] _fissi = { 0, 0xFF0000, 0xFFFF00, 0x00FF00, 0x00FFFF, 0x0000FF, 0xFF00FF, 0xFFFFFF, 0x808080, 0xC0C0C0 };
		static readonly int[] _livelli = { 255, 165, 127, 76, 38 };
		static readonly int[] _grigi = { 51, 80, 105, 130, 190, 255 };

		public static int LookUpRgb(byte colorIndex)
		{
			if (colorIndex < 10) return _fissi[colorIndex];
			if (colorIndex >= 250) { int g = _grigi[colorIndex - 250]; return (g << 16) | (g << 8) | g; }
			double h = (colorIndex / 10 - 1) * 15 / 60.0, v = _livelli[(colorIndex % 10) / 2], s = colorIndex % 2 == 0 ? 1 : 0.5;
			double f = h - Math.Floor(h), p = v * (1 - s), q = v * (1 - s * f), t = v * (1 - s * (1 - f));
			double[] rgb;
			switch ((int)h)
			{
				case 0: rgb = new[] { v, t, p }; break;
				case 1: rgb = new[] { q, v, p }; break;
				case 2: rgb = new[] { p, v, t }; break;
				case 3: rgb = new[] { p, q, v }; break;
				case 4: rgb = new[] { t, p, v }; break;
				default: rgb = new[] { v, p, q }; break;
			}
			return ((int)rgb[0] << 16) | ((int)rgb[1] << 8) | (int)rgb[2];
		}

		public static byte LookUpAci(byte red, byte green, byte blue)
		{
			int migliore = 1; long distanza = long.MaxValue;
			for (int i = 1; i < 256; i++)
			{
				int c = LookUpRgb((byte)i);
				long dr = ((c >> 16) & 0xFF) - red, dg = ((c >> 8) & 0xFF) - green, db = (c & 0xFF) - blue;
				long d = dr * dr + dg * dg + db * db;
				if (d < distanza) { distanza = d; migliore = i; }
			}
			return (byte)migliore;
		}
	}
}
