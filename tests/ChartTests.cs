/*
 * Drives the chart library through the engine's data objects and checks the results by reading
 * pixels back from bitmaps. Helpers build data points and single-serie procedures through the
 * engine factories, draw a procedure onto a white W×H bitmap, and map a chainage to a pixel column
 * using the same 5% left margin the procedures keep. The tests cover style-file parsing and its
 * fallbacks, several named drawing procedures, a band with no data, and the chart control's
 * mapping from pixels to chainage under zoom and scroll.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Quatania.CDChart;
using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd.Serie;
using Xunit;

namespace Quatania.Tests
{
	public class ChartTests
	{
		const int W = 220, H = 100;

		/// <summary>
		/// Writes one datum tagged with its code; callers fill the real, integer or string slot
		/// that the code uses and leave the others at their defaults.
		/// </summary>
		static void Set(ICDObjectMgd o, SERIE_DATA code, double reale = 0, int intero = 0, string stringa = "")
		{
			o.setDato(new DatoMgd { tipo = (int)code, reale = reale, intero = intero, stringa = stringa });
		}

		/// <summary>
		/// Points default to state NO, a horizontal tangent and black, so each test names only what
		/// it checks.
		/// </summary>
		static IDataPoint P(double x, double y = 0, string desc = "", CDState state = CDState.NO, CDElemType type = CDElemType.HTangent, CDColor color = CDColor.Black)
		{
			IDataPoint p = IDataPointFactoryMgd.getFactory(0).getDataPoint();
			Set(p, SERIE_DATA.DATA_POINT_X, x);
			Set(p, SERIE_DATA.DATA_POINT_Y, y);
			Set(p, SERIE_DATA.POINT_DESCRIPTION, stringa: desc);
			Set(p, SERIE_DATA.POINT_STATE, intero: (int)state);
			Set(p, SERIE_DATA.DATA_POINT_ELEMTYPE, intero: (int)type);
			Set(p, SERIE_DATA.POINT_COLOR, intero: (int)color);
			return p;
		}

		// A procedure of the engine with one serie of the given colour and points.
		static IProcedure Proc(CDColor color, params IDataPoint[] points)
		{
			// Points are added in the order given; the bar and tangent tests rely on consecutive
			// points pairing up.
			ISerie s = ISerieFactoryMgd.getFactory(0).getSerie();
			Set(s, SERIE_DATA.CDCOLOR, intero: (int)color);
			Set(s, SERIE_DATA.CODE, stringa: "serie " + color);
			foreach (IDataPoint p in points)
				s.AddDataPoint(p);
			IProcedure proc = IProcedureFactoryMgd.getFactory(0).getProcedure();
			proc.AddSerie(s);
			return proc;
		}

		static Bitmap Draw(ChartProcedure cp, IProcedure data)
		{
			cp.IProc = data;
			Bitmap b = new Bitmap(W, H);
			using (Graphics g = Graphics.FromImage(b))
			{
				// The bitmap starts white, so any darker pixel checked later was drawn by the
				// procedure.
				g.Clear(Color.White);
				g.SetClip(new Rectangle(0, 0, W, H));
				cp.GDIDraw(g);
			}
			return b;
		}

		// Pixel column of chainage x: the procedure keeps 5% of the width on the left.
		static int X(double x, double length) { int left = (int)(W * 0.05f); return (int)(left + x * (W - left) / length); }

		/// <summary>
		/// Searches the 5×5 square around (x, y), clipped to the bitmap, so a line one or two
		/// pixels off still counts.
		/// </summary>
		static bool Near(Bitmap b, int x, int y, Func<Color, bool> test)
		{
			for (int i = Math.Max(0, x - 2); i <= Math.Min(W - 1, x + 2); i++)
				for (int j = Math.Max(0, y - 2); j <= Math.Min(b.Height - 1, y + 2); j++)
					if (test(b.GetPixel(i, j))) return true;
			return false;
		}

		static bool Red(Color c) { return c.R > 200 && c.G < 80 && c.B < 80; }
		static bool Green(Color c) { return c.G > 100 && c.R < 80 && c.B < 80; }
		static bool Blue(Color c) { return c.B > 200 && c.R < 80 && c.G < 80; }
		static bool Dark(Color c) { return c.R < 100 && c.G < 100 && c.B < 100; }
		static bool Ink(Color c) { return c.R < 200 || c.G < 200 || c.B < 200; }

		static ChartProcedure Named(string name) { return ChartProcedureFactoryClass.GetFactory().GetProcedure(name, ""); }

		static string StyleFile { get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CDChart.sty"); } }

		[Fact]
		public void DefaultStyleFileGivesItsBandsWithTheirProcedures()
		{
			IStyle style = StyleFactoryClass.GetFactory().GetStyle(GraphViewType.STANDARD, StyleFile);
			// One ChartDataType is reused for every read: Type selects the datum, and the matching
			// value field is read after GetDato.
			ChartDataType d = new ChartDataType { Type = (int)STYLE_DATA.BAND_COUNT };
			style.GetDato(d);
			Assert.Equal(2, d.IntVal);
			IBand band = style.GetBand(1);
			d.Type = (int)BAND_DATA.NAME; band.GetDato(d);
			Assert.Equal("Pendenze cigli", d.Text);
			d.Type = (int)BAND_DATA.BAND_HEIGHT; band.GetDato(d);
			Assert.Equal(50, d.RealVal);
			Assert.Equal(ProcedureCode.AndPlan, style.GetBand(0).GetProcedure().ProcedureCode);
			Assert.Equal(ProcedureCode.AndamentoCigliSlope, band.GetProcedure().ProcedureCode);
		}

		[Fact]
		public void StyleTagsFallBackAsTheFileFormatSays()
		{
			string path = Path.GetTempFileName();
			// Band A has an unreadable position, an inactive flag, an unknown procedure and an
			// unreadable type, while band B has valid ones, so each assertion sets a fallback
			// against a parsed value.
			File.WriteAllText(path, "<finca>A\n<pos>x\n<active>n\n<procedure>SCONOSCIUTA\n<cur_proc_type>?\n<finca>B\n<active>s\n<procedure>PROGRESSIVE\n<cur_proc_type>1\n");
			IStyle style = StyleFactoryClass.GetFactory().GetStyle(GraphViewType.STANDARD, new StringBuilder(path));
			ChartDataType d = new ChartDataType { Type = (int)BAND_DATA.POSITION };
			style.GetBand(0).GetDato(d);
			Assert.Equal(1, d.IntVal);
			d.Type = (int)BAND_DATA.IS_ACTIVE; style.GetBand(0).GetDato(d);
			Assert.False(d.BooleanVal);
			// Type is still IS_ACTIVE here, so this reads band B's flag "s".
			style.GetBand(1).GetDato(d);
			Assert.True(d.BooleanVal);
			// The unknown procedure name gives the generic procedure, and type "?" gives the
			// cumulative sub-type where "1" gives separate; position "x" gave 1.
			Assert.Equal(ProcedureCode.GenericProcedure, style.GetBand(0).GetProcedure().ProcedureCode);
			Assert.Equal(CDChartSubType.CUMULATIVE, style.GetBand(0).GetProcedure().ChartSubType);
			Assert.Equal(CDChartSubType.SEPARATE, style.GetBand(1).GetProcedure().ChartSubType);
		}

		[Fact]
		public void PolylineJoinsThePointsInTheSerieColour()
		{
			// With W = 220, the left margin is (int)(220 × 0.05) = 11, so X(100, 200) = (int)(11 +
			// 100 × 209 / 200) = 115, the middle point's column.
			Bitmap b = Draw(Named("AND.PLANIMETRICO"), Proc(CDColor.Red, P(0, 0), P(100, 10), P(200, 0)));
			// Y spans 80% of the height around the middle: 10 at the top, 0 at the bottom.
			Assert.True(Near(b, X(100, 200), 10, Red));
			Assert.True(Near(b, X(0, 200), 90, Red));
			// Nothing red lies below the peak: the line rises to the middle point.
			Assert.False(Near(b, X(100, 200), 90, Red));
		}

		[Fact]
		public void BarGoesFromEachPointToTheNextInTheColourOfItsState()
		{
			// The points pair up as (0,100) and (100,200), and each bar takes its first point's
			// state: OK is green, NO is red.
			Bitmap b = Draw(Named("VERIFICA COMPLESSIVA VELOCITA'"), Proc(CDColor.Black, P(0, state: CDState.OK), P(100), P(100, state: CDState.NO), P(200)));
			Assert.True(Green(b.GetPixel(X(50, 200), H / 2)));
			Assert.True(Red(b.GetPixel(X(150, 200), H / 2)));
			// The bar stays at mid-height and leaves the top of the band empty.
			Assert.False(Ink(b.GetPixel(X(50, 200), 10)));
			// an unpaired last point is left out
			Assert.True(Green(Draw(Named("VERIFICA COMPLESSIVA VELOCITA'"), Proc(CDColor.Black, P(0, state: CDState.OK), P(100), P(100))).GetPixel(X(50, 100), H / 2)));
			// with labels, each bar's text is written in the empty band next to it
			ChartProcedure labelled = Named("VERIFICA COMPLESSIVA VELOCITA'");
			// The Desc sub-type turns labels on; a wide text is used so its ink reaches the column
			// of the bar's middle.
			labelled.ChartSubType = CDChartSubType.Desc;
			Bitmap l = Draw(labelled, Proc(CDColor.Black, P(0, desc: "WWWW", state: CDState.OK), P(200)));
			Assert.True(Near(l, X(100, 200), 28, Ink));
		}

		[Fact]
		public void HectometerAlternatesBlackAndWhiteEveryHundred()
		{
			// Across 0..300 the first hundred is dark below the middle and the second is dark
			// above it.
			Bitmap b = Draw(Named("ETTOMETRICHE"), Proc(CDColor.Black, P(0), P(300)));
			Assert.True(Dark(b.GetPixel(X(50, 300), 75)));
			Assert.False(Dark(b.GetPixel(X(50, 300), 25)));
			Assert.True(Dark(b.GetPixel(X(150, 300), 25)));
			Assert.False(Dark(b.GetPixel(X(150, 300), 75)));
		}

		[Fact]
		public void ProgressiveTicksEveryPointAcrossTheBand()
		{
			ChartProcedure prog = Named("PROGRESSIVE");
			prog.ChartSubType = CDChartSubType.Desc;
			Bitmap b = Draw(prog, Proc(CDColor.Black, P(0), P(50), P(100)));
			// Ticks reach both edges of the band, near y = 3 and y = H − 4, at each point's
			// column, with nothing between points.
			Assert.True(Near(b, X(50, 100), 3, Dark));
			Assert.True(Near(b, X(50, 100), H - 4, Dark));
			Assert.False(Near(b, X(25, 100), 3, Dark));
		}

		[Fact]
		public void InfoWritesEachTextAtItsPoint()
		{
			ChartProcedure info = ChartProcedureFactoryClass.GetFactory().GetProcedure(CDChartType.Info, "", "");
			Bitmap b = Draw(info, Proc(CDColor.Black, P(0, desc: "A"), P(100, desc: "WW"), P(200, desc: "C")));
			// The wide middle text is checked just above the middle row; midway between points the
			// band stays empty.
			Assert.True(Near(b, X(100, 200), H / 2 - 4, Ink));
			Assert.False(Near(b, X(50, 200), H / 2 - 4, Ink));
		}

		[Fact]
		public void TangentTransitionDrawsATangentOnTheAxis()
		{
			// The first pair, which starts on a horizontal tangent, is drawn at mid-height;
			// nothing green appears at a fifth of the height.
			Bitmap b = Draw(Named("AND.ALTIMETRICO"), Proc(CDColor.Green, P(0, desc: "r", type: CDElemType.HTangent), P(100), P(100, type: CDElemType.ConvexCirc), P(200)));
			Assert.True(Near(b, X(50, 200), H / 2, Green));
			Assert.False(Near(b, X(50, 200), H / 5, Green));
			// an unpaired last point is left out
			Assert.True(Near(Draw(Named("AND.ALTIMETRICO"), Proc(CDColor.Green, P(0, desc: "r", type: CDElemType.HTangent), P(100), P(100))), X(50, 100), H / 2, Green));
		}

		[Fact]
		public void PieSweepsEachShareClockwiseFromTheRight()
		{
			ChartProcedure pie = ChartProcedureFactoryClass.GetFactory().GetProcedure(CDChartType.Cake, "", "");
			// Values 1 and 3 split the circle into a quarter and three quarters; going clockwise
			// from the right on screen, the red quarter covers the lower right and blue fills the
			// other three.
			Bitmap b = Draw(pie, Proc(CDColor.Black, P(1, color: CDColor.Red), P(3, color: CDColor.Blue)));
			Assert.True(Red(b.GetPixel(W / 2 + 20, H / 2 + 20)));
			Assert.All(new[] { b.GetPixel(W / 2 - 20, H / 2 + 20), b.GetPixel(W / 2 - 20, H / 2 - 20), b.GetPixel(W / 2 + 20, H / 2 - 20) }, c => Assert.True(Blue(c)));
		}

		[Fact]
		public void BandWithoutDataStillPaintsItsFrame()
		{
			// No procedure data is set; X(0, 1) is column 11, the left margin, where the frame is
			// expected.
			IBand band = StyleFactoryClass.GetFactory().GetStyle(GraphViewType.STANDARD, StyleFile).GetBand(0);
			Bitmap b = new Bitmap(W, H);
			using (Graphics g = Graphics.FromImage(b))
			{
				g.Clear(Color.White);
				g.SetClip(new Rectangle(0, 0, W, H));
				band.GDIDraw(g);
			}
			Assert.True(Dark(b.GetPixel(X(0, 1), H / 2)));
		}

		class Chart : Quatania.CDChartControl.CDChartControl
		{
			/// <summary>
			/// Exposes the control's protected paint and mouse-up handlers, so the test can paint
			/// into a bitmap and click without real input.
			/// </summary>
			public void PaintOn(Bitmap b) { using (Graphics g = Graphics.FromImage(b)) OnPaint(new PaintEventArgs(g, ClientRectangle)); }
			public void LeftClick(int x, int y) { OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)); }
		}

		// Column of the peak of the first band's red line: the middle of its topmost red run.
		static int Peak(Bitmap b)
		{
			// Rows are scanned from the top, so the first red row holds the line's highest point;
			// the function returns the middle of that row's red run, or −1 when nothing is red.
			for (int y = 0; y < b.Height; y++)
			{
				int first = -1, last = -1;
				for (int x = 0; x < b.Width; x++)
					if (Red(b.GetPixel(x, y))) { if (first < 0) first = x; last = x; }
				if (first >= 0) return (first + last) / 2;
			}
			return -1;
		}

		[Fact]
		public void ControlMapsPixelsToChainageThroughZoomAndScroll()
		{
			IStyle style = StyleFactoryClass.GetFactory().GetStyle(GraphViewType.STANDARD, StyleFile);
			style.GetBand(0).GetProcedure().IProc = Proc(CDColor.Red, P(0, 0), P(100, 10), P(200, 0));
			style.GetBand(1).GetProcedure().IProc = Proc(CDColor.Blue, P(0, 2), P(80, 0), P(200, 4));
			Chart chart = new Chart { Size = new Size(400, 200) };
			double clicked = -1, ini = -1, end = -1;
			chart.ChartMouseClick += (s, e) => clicked = e.Position;
			chart.LimitsChanged += (s, e) => { ini = e.ProgIni; end = e.ProgEnd; };
			chart.Style = style;
			using (Form form = new Form { ClientSize = new Size(420, 220) })
			{
			form.Controls.Add(chart);
			form.Show();
			Bitmap b = new Bitmap(400, 200);
			chart.PaintOn(b);
			int peak = Peak(b);
			chart.LeftClick(peak, 60);
			Assert.InRange(clicked, 99, 101);
			// Setting the style has already raised LimitsChanged with the full range, ending at
			// 200.
			Assert.Equal(200, end, 0);

			// Scale 2 narrows the visible 200 to 100, so starting at 50 shows 50..150.
			chart.SetChartScale(2);
			chart.SetIniProg(50);
			Assert.Equal(50, ini);
			Assert.Equal(150, end, 0);
			b = new Bitmap(400, 200);
			chart.PaintOn(b);
			int zoomedPeak = Peak(b);
			// Chainage 100 lies halfway along both 0..200 and 50..150, so the peak keeps its
			// column and a click there still gives about 100.
			Assert.InRange(zoomedPeak, peak - 2, peak + 2);
			chart.LeftClick(zoomedPeak, 60);
			Assert.InRange(clicked, 99, 101);
			StringBuilder tip = new StringBuilder();
			// The band's tooltip at that point reports the same chainage as text.
			Assert.True(style.GetBand(0).ToolTipMessage(tip, new Point(zoomedPeak, 60)));
			Assert.InRange(double.Parse(tip.ToString()), 99, 101);
			}
		}
	}
}
