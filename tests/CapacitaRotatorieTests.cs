/*
 * Checks the forms of CapacitaRotatorieLib. The flow diagram form is shown, drawn to a bitmap and
 * scanned for the four pen colours. The pen width rule is probed by reflection on an internal
 * class. The about form's labels are read after it is shown.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CapacitaRotatorieLib;
using Xunit;

namespace Quatania.Tests
{
	public class CapacitaRotatorieTests
	{
		static FlowDiagram.DiagramData Approach(string name, double inFlow, double outFlow, double ringFlow)
		{
			return new FlowDiagram.DiagramData { approachName = name, inFlow = inFlow, outFlow = outFlow, ringFlow = ringFlow };
		}

		// The colours painted by the diagram of the given form (DiagramPens: red in, blue out, greens ring/sector).
		static Color[] PaintedColours(FormDiagrammaDiFlusso form)
		{
			// Showing the form and pumping messages creates and lays out its controls, so the
			// diagram has its final size when it is drawn.
			form.Show();
			Application.DoEvents();
			Control diagram = form.Controls["flowDiagramOverview"];
			using (Bitmap bmp = new Bitmap(diagram.Width, diagram.Height))
			{
				diagram.DrawToBitmap(bmp, new Rectangle(Point.Empty, diagram.Size));
				form.Close();
				Color[] wanted = { Color.Red, Color.Blue, Color.DarkSeaGreen, Color.ForestGreen };
				// A colour counts as painted when any pixel matches it exactly by ARGB. The result
				// keeps the order of wanted and holds at most four colours.
				return wanted.Where(c => Enumerable.Range(0, bmp.Width).Any(x => Enumerable.Range(0, bmp.Height)
					.Any(y => bmp.GetPixel(x, y).ToArgb() == c.ToArgb()))).ToArray();
			}
		}

		[Fact]
		public void FlowDiagramFormPaintsEveryFlowOfTheApproaches()
		{
			FormDiagrammaDiFlusso form = new FormDiagrammaDiFlusso(new[] {
				Approach("Nord", 450, 380, 220), Approach("Ovest", 120, 260, 510), Approach("Sud", 620, 540, 90) });
			Assert.Equal("Diagramma di flusso", form.Text);
			// Three approaches, each with nonzero in, out and ring flows, are expected to bring
			// out all four pens.
			Assert.Equal(4, PaintedColours(form).Length);
		}

		[Fact]
		public void FlowDiagramWithoutDataPaintsNothing()
		{
			// Neither the parameterless form nor an empty array of approaches paints any of the
			// four colours.
			Assert.Empty(PaintedColours(new FormDiagrammaDiFlusso()));
			Assert.Empty(PaintedColours(new FormDiagrammaDiFlusso(new FlowDiagram.DiagramData[0])));
		}

		[Theory]
		[InlineData(0, -50.0, 1f)]
		[InlineData(0, 99.9, 1f)]
		[InlineData(1, 100.0, 2f)]
		[InlineData(2, 250.0, 3f)]
		[InlineData(3, 899.0, 9f)]
		[InlineData(3, 900.0, 10f)]
		[InlineData(1, 5000.0, 10f)]
		public void GetPenAddsOnePixelPerHundredUpToTen(int flowType, double flow, float width)
		{
			// DiagramPens is internal to the library.
			Type pens = typeof(FlowDiagram).Assembly.GetType("CapacitaRotatorieLib.DiagramPens");
			// FlowType is an internal nested enum, so the value is built from its int with
			// Enum.ToObject and passed to GetPen on a fresh instance.
			object ft = Enum.ToObject(pens.GetNestedType("FlowType"), flowType);
			Pen pen = (Pen)pens.GetMethod("GetPen").Invoke(Activator.CreateInstance(pens), new[] { ft, flow });
			Color[] colours = { Color.Red, Color.Blue, Color.DarkSeaGreen, Color.ForestGreen };
			// The width is one plus one per full hundred, kept between 1 and 10. For example, 250
			// gives 1 + 2 = 3, 899 gives 9, 900 gives 10, 5000 stops at 10, and -50 stays at 1.
			Assert.Equal(width, pen.Width);
			// The colour depends on the flow type only, indexed in the same order as colours.
			Assert.Equal(colours[flowType], pen.Color);
		}

		[Fact]
		public void AboutFormOpensWithTheSerial()
		{
			using (FormAbout form = new FormAbout("ABC-123"))
			{
				form.Show();
				Application.DoEvents();
				Assert.Equal("Numero di serie ABC-123", form.Controls["labelSerial"].Text);
				Assert.StartsWith("Versione ", form.Controls["labelVersion"].Text);
				form.Close();
			}
		}
	}
}
