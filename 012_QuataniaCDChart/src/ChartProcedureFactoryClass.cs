using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd.Serie;

namespace Quatania.CDChart
{
    /// <summary>
    /// Rappresenta la classe che si occupa di fornire la ChartProcedure (oggetto per disegnare un
    /// grafico) corretta in base alla semantica della serie cui la procedura verrà affiancata.
    /// </summary>
    public class ChartProcedureFactoryClass
    {
        /// <summary>
        /// This returns a new instance on each call, and the factory holds no state.
        /// </summary>
        public static ChartProcedureFactoryClass GetFactory()
        {
            return new ChartProcedureFactoryClass();
        }


        /// <summary>
        /// Restituisce la procedura corrispondente alla Serie di tipo
        /// type specificato.
        /// </summary>
        /// <param name="type">Tipo della serie di cui le procedure da creare.</param>
        /// <param name="name">Nome della serie di cui le procedura da creare.</param>
        /// <param name="description">Descrizione della sserie di cui la procedura da creare.</param>
        /// <returns>ChartProcedure con le caratteristiche adatte ai dati e agli oggetti da disegnare.</returns>
        public ChartProcedure GetProcedure(CDChartType type, string name, string description)
        {
            // CHART_TYPE_SPECIAL and CHART_TYPE_MULTIFUNCTION return null, so callers must handle
            // null. Any unlisted type gets a polyline with the generic code.
            ChartProcedure chartProcedure = null;
            switch (type)
            {
                case CDChartType.Polyline:
                    chartProcedure = new PolylineChartProcedure();

                    break;
                case CDChartType.Bar:
                    chartProcedure = new BarChartProcedure();

                    break;
                // PROGRESSIVE maps to a polyline, while PROGRRESSIVEBAR maps to the progressive
                // tick chart.
                case CDChartType.CHART_TYPE_PROGRESSIVE:
                    chartProcedure = new PolylineChartProcedure();

                    break;
                case CDChartType.Chainage:
                    chartProcedure = new ProgressiveChartProcedure();

                    break;
                case CDChartType.CHART_TYPE_DIFFVELOCITY:
                    chartProcedure = new PolylineChartProcedure();
                    chartProcedure.ProcedureCode = ProcedureCode.DiagramVel;
                    break;
                case CDChartType.Info:
                    chartProcedure = new InfoChartProcedure();
                    break;
                case CDChartType.Tangent_transition:
                    chartProcedure = new TangentTransChartProcedure();
                    break;
                case CDChartType.Cake:
                    chartProcedure = new CakeChartProcedure();
                    break;
                case CDChartType.CHART_TYPE_SPECIAL:
                    break;
                case CDChartType.CHART_TYPE_MULTIFUNCTION:
                    break;
                default:
                    chartProcedure = new PolylineChartProcedure();
                    chartProcedure.ProcedureCode = ProcedureCode.GenericProcedure;
                    break;
            }
            return chartProcedure;
        }

        /// <summary>
        /// Restituisce la procedure corrispondente alla Serie di con il nome specificato
        /// </summary>
        /// <param name="name">Nome della serie di cui le procedure da creare.</param>
        /// <param name="description">Descrizione della sserie di cui la procedura da creare.</param>
        /// <returns>ChartProcedure con le caratteristiche adatte ai dati e agli oggetti da disegnare.</returns>
        public ChartProcedure GetProcedure(string name, string description)
        {
            // The name must match exactly, with case and punctuation taken as written. Unknown
            // names get a generic polyline.
            ChartProcedure chartProcedure = null;

            switch (name)
            {
                case "AND.PLANIMETRICO":
                    chartProcedure = new PolylineChartProcedure();
                    ((PolylineChartProcedure)chartProcedure).HasVerticalTooltipPosition = false;
                    chartProcedure.ProcedureCode = ProcedureCode.AndPlan;
                    break;
                case "AND.ALTIMETRICO":
                    chartProcedure = new TangentTransChartProcedure();
                    chartProcedure.ProcedureCode = ProcedureCode.AndAlt;
                    break;
                case "AND.CIGLI PEND":
                    chartProcedure = new PolylineChartProcedure(true, true);
                    chartProcedure.ProcedureCode = ProcedureCode.AndamentoCigliSlope;
                    break;
                case "AND.CIGLI QUOTE":
                    chartProcedure = new PolylineChartProcedure(true, false);
                    chartProcedure.ProcedureCode = ProcedureCode.AndamentoCigliElev;
                    break;
                case "DIAGR.VELOCITA'":
                    chartProcedure = new PolylineChartProcedure();
                    chartProcedure.ProcedureCode = ProcedureCode.DiagramVel;
                    break;
                case "PROGRESSIVE":
                    chartProcedure = new ProgressiveChartProcedure();
                    chartProcedure.ProcedureCode = ProcedureCode.DiagramChainage;
                    break;
                case "ETTOMETRICHE":
                    chartProcedure = new HectometerChartProcedure();
                    chartProcedure.ProcedureCode = ProcedureCode.DiagramHectometer;
                    break;
                case "VERIFICA COMPLESSIVA VELOCITA'":
                    chartProcedure = new BarChartProcedure();
                    chartProcedure.ProcedureCode = ProcedureCode.VerificaComplessiva1;
                    break;
                case "Diagrammi VP":
                    chartProcedure = new PolylineChartProcedure();
                    chartProcedure.ProcedureCode = ProcedureCode.DiagramVel;
                    break;
                case "Verifica rapporto velocità":
                    chartProcedure = new BarChartProcedure();
                    chartProcedure.ProcedureCode = ProcedureCode.GenericProcedure;
                    break;
                // all'interno del grafico presente al punto S.6 dell'all.C al DM 05/11/2001
                // al momento:
                // - nessuna serie considerata
                case "DV tra curve":
                    break;
                case "DV tra rettifilo e curva":
                    break;
                case "Dt<Dr":
                    break;
                default:
                    chartProcedure = new PolylineChartProcedure();
                    chartProcedure.ProcedureCode = ProcedureCode.GenericProcedure;
                    break;
            }
            return chartProcedure;
        }
    }

}
