using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd.Serie;
using System.Drawing;
using System.Drawing.Drawing2D;


namespace Quatania.CDChart
{
    /// <summary>
    /// Rapprsenta il grafico planimetrico "cigli e asse" generato da un oggetto
    /// di tipo PlanSerie
    /// </summary>
    class PlanChartProcedure : ChartProcedure
    {
        public PlanChartProcedure()
        {

        }

        public override void CADDraw()
        {
        }

        /// <summary>
        /// This only sets up the drawing area with a bottom origin and draws no series data.
        /// </summary>
        public override void GDIDraw(Graphics graph)
        {
            this.ModifyDrawArea(graph, VerticalOrigin.Bottom);
        }
    }
}
