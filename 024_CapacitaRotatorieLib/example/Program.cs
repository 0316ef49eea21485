// Example for the CapacitaRotatorieLib library: shows the flow diagram of a four-approach
// roundabout (flows in vehicles per hour).
using System.Windows.Forms;
using CapacitaRotatorieLib;

static class Program
{
	static FlowDiagram.DiagramData Approach(string name, double inFlow, double outFlow, double ringFlow)
	{
		FlowDiagram.DiagramData d;
		d.approachName = name;
		d.inFlow = inFlow;
		d.outFlow = outFlow;
		d.ringFlow = ringFlow;
		return d;
	}

	static void Main()
	{
		Application.Run(new FormDiagrammaDiFlusso(new FlowDiagram.DiagramData[] {
			Approach("Nord", 450, 380, 220),
			Approach("Ovest", 120, 260, 510),
			Approach("Sud", 620, 540, 90),
			Approach("Est", 60, 70, 930) }));
	}
}
