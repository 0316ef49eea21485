using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;

namespace Quatania.CDChart
{
	#region Enumerativi
	/// <summary>
	/// Tipo dato per classe Band
	/// </summary>
	public enum BAND_DATA
	{
        /// <summary>
        /// Numeric keys for Band.GetDato/SetDato. The values travel as plain ints in
        /// ChartDataType.Type, so renumbering breaks callers.
        /// </summary>
        CHART_TYPE = 0,
        BAND_HEIGHT = 1,
        DESCRIPTION = 2,
        IS_ACTIVE = 3,
        POSITION = 4,
        TEXT_HEIGHT = 5,
        NAME = 6,
        DECIMALS = 7
	}

	/// <summary>
	/// Tipo dato per classe Style
	/// </summary>
	public enum STYLE_DATA
	{
		/// <summary>
		/// Numeric keys for Style.GetDato/SetDato. VERSION is not handled by either method, and
		/// BAND_COUNT is read-only.
		/// </summary>
		VERSION = 0,
		COLOR = 1,
		TITLE_HEIGHT = 2,
		END_PROG = 3,
		INIT_PROG = 4,
		TITLE = 5,
		NAME_TEXT_STYLE = 6,
		LAYER_NAME = 7,
		BAND_TEXT_STYLE = 8,
		BAND_TEXT_LAYER = 9,
		SCALE = 10,
		BAND_COUNT = 11,
        HAS_LEGEND = 12,
	}
	#endregion

	#region Interfaces
    /// <summary>
    /// Elemento Drawable
    /// </summary>
    public interface IDrawableObject
    {
		
		/// <summary>
		/// Disegna usando una CAD
		/// </summary>
		void CADDraw();

		/// <summary>
		/// Disegna l'elemento
		/// </summary>
		/// <param name="graph">Il Graphics su cui disegnare</param>
        void GDIDraw(Graphics graph);

		/// <summary>
		/// Trasforma la matrice delprocedimento
		/// </summary>
		/// <param name="m">La matrice per la trasformazione</param>
        void MultiplyMatrix(Matrix m);

		/// <summary>
		/// Trasla il valore di val
		/// </summary>
		/// <param name="val">Il valore di traslazione</param>
		/// <returns></returns>
        bool TranslateX(double val);

		/// <summary>
		/// Imposta il valore di partenza
		/// </summary>
		/// <param name="val">Il valore da traslare</param>
		/// <returns></returns>
        bool OriginX(double val);

		/// <summary>
		/// Trasla il valore dell'ulti punto di val
		/// </summary>
		/// <param name="val">Il valore di traslazione</param>
		/// <returns></returns>
        bool LastProg(double val);

		/// <summary>
		/// Ritorna i valori dei punti di disegno
		/// </summary>
		/// <param name="message">Il messaggio</param>
		/// <param name="mouseLocation">La postazione del mouse</param>
		/// <returns></returns>
        bool ToolTipMessage(StringBuilder message, Point mouseLocation);
		
		/// <summary>
		/// Ritorna la posizione
		/// </summary>
		/// <param name="position">La posizione</param>
		/// <param name="mouseLocation">La posizione del mouse</param>
		/// <returns></returns>
        bool MousePosition(out double position, Point mouseLocation);
	}
		
	/// <summary>
	/// Interfaccia Cband
	/// </summary>
    public interface IBand : IDrawableObject, System.IComparable
    {

		/// <summary>
		/// Il metodo GetDato
		/// </summary>
		/// <param name="dato">Il dato di ritorno</param>
        /// <returns></returns>
        bool GetDato(ChartDataType dato);

		/// <summary>
		/// Il metodo SetDato
		/// </summary>
		/// <param name="dato">Il dato da impostare</param>
        /// <returns></returns>
        bool SetDato(ChartDataType dato);

		/// <summary>
		/// Il metodo GetProcedure
		/// </summary>
        /// <returns>La procedura</returns>
        ChartProcedure GetProcedure();

		/// <summary>
		/// Il metodo SetProcedure
		/// </summary>
		/// <param name="procedure">La procedura da impostare</param>
        void SetProcedure(ChartProcedure procedure);

		/// <summary>
		/// Il metodo SetLegend
		/// </summary>
		/// <param name="legend">La lengenda da impostare</param>
        void SetLegend(Legend legend);

		/// <summary>
		/// Il metodo LegendDraw
		/// </summary>
		/// <param name="graph">Il Graphics su cui disegnare</param>
        void LegendDraw(Graphics graph);

		/// <summary>
		/// Il metodo SetGridColor
		/// </summary>
		/// <param name="col">Il colore in cui disegnare</param>
        void SetGridColor(Color col);

		/// <summary>
		/// Il metodo SetTextColor
		/// </summary>
		/// <param name="col">Il colore in cui disegnare</param>
        void SetTextColor(Color col);

		/// <summary>
		/// Il metodo SetRefColor
		/// </summary>
		/// <param name="col">Il colore in cui disegnare</param>
        void SetRefColor(Color col);

		/// <summary>
		/// Il metodo SetLegendColor
		/// </summary>
		/// <param name="col">Il colore in cui disegnare</param>
        void SetLegendColor(Color col);

		/// <summary>
		/// Il metodo SetProgLineColor
		/// </summary>
		/// <param name="col">Il colore in cui disegnare</param>
        void SetProgLineColor(Color col);

		/// <summary>
		/// Ritorna la progressiva iniziale
		/// </summary>
		/// <returns></returns>
		float GetIniProg();

		/// <summary>
		/// Ritorna la progressva finale
		/// </summary>
		/// <returns></returns>
        float GetEndProg();
    }

	/// <summary>
	/// Interfaccia Cstyle
	/// </summary>
	public interface IStyle
	{
		/// <summary>
		/// Il metodo GetDato
		/// </summary>
		/// <param name="dato">Il dato da ritornare</param>
        /// <returns></returns>
        bool GetDato(ChartDataType dato);

		/// <summary>
		/// Il metodo SetDato
		/// </summary>
		/// <param name="dato">Il dato da impostare</param>
        /// <returns></returns>
        bool SetDato(ChartDataType dato);

		/// <summary>
		/// Il metodo GetBand
		/// </summary>
		/// <param name="index">L'indice della banda</param>
        /// <returns></returns>
        IBand GetBand(int index);

		/// <summary>
		/// Il metodo SetBand
		/// </summary>
		/// <param name="band">Il nome della banda</param>
        /// <returns></returns>
        int SetBand(IBand band);
	}
	#endregion
}
