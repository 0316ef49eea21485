/*
 * Shows a grid of lanes read from a norma object and writes edited lane values back to it.
 * aggiorna must run first: it stores the norma and builds one row per lane index, pairing a Sx
 * entry (data codes from 20000, count from data 103) with a Dx entry (codes from 10000, count from
 * data 104). Each cell keeps its data code in Tag. After an edit, CellValueChanged sets isChanged,
 * CellValidating drops text that is not a number, and CellEndEdit sends the value through setDato
 * and raises CorsieChanged if it succeeds.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;

using GenericForms;
using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd.Norma;
using Quatania.CDTranslatorMgd;

namespace Quatania.PaletteNormativaTracciato
{
  public partial class CorsiePanel : UserControl
  {
    /// <summary>
    /// Caps each side at 10 rows, whatever count the norma reports.
    /// </summary>
    private const int MAX_CORSIE = 10;
    private IDizionarioMgd _diz = IDizionarioFactoryMgd.getFactory().getDizionario("paletteNormativa.dll");
    private INormaMgd norma = null;
    /// <summary>
    /// Lets CellEndEdit write only after a real change; aggiorna clears it once the rows are
    /// filled.
    /// </summary>
    private bool isChanged = false;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    public event DatoChangedEventHandler CorsieChanged;
    public delegate void DatoChangedEventHandler(object sender, DatoEventArgs args);

    /// <summary>
    /// datiReadOnly locks the whole grid; aggiorna may also lock single cells.
    /// </summary>
    public CorsiePanel(bool datiReadOnly)
    {
      InitializeComponent();
      dataGridViewCorsie.ReadOnly = datiReadOnly;
      traduciStringhe();
    }

    private void traduciStringhe()
    {
      Descrizione.HeaderText = _diz.TrMsg(Descrizione.HeaderText);
      Dx.HeaderText = _diz.TrMsg(Dx.HeaderText);
      Sx.HeaderText = _diz.TrMsg(Sx.HeaderText);
    }

    /// <summary>
    /// readOnlyDato is a bit mask tested against each cell's getDato result. The grid is emptied
    /// and rebuilt on every call, and the method returns 1 on every call.
    /// </summary>
    public int aggiorna(INormaMgd normaPiattaforma, int readOnlyDato)
    {
      norma = normaPiattaforma;
      dataGridViewCorsie.Rows.Clear();
      DatoMgd dato = new DatoMgd();
      DatoMgd.RES resSx;
      DatoMgd.RES resDx;
      // The same dato object is reused, so intero must be read before the next getDato call
      // overwrites it.
      resSx = (DatoMgd.RES)norma.getDato(103, dato);
      int numCorsieRull = dato.intero;
      int CorsiaPartenzaIndexRull = 20000;
      int CorsiaIndexTracciatoRull = CorsiaPartenzaIndexRull;
      resDx = (DatoMgd.RES)norma.getDato(104, dato);
      int numCorsieTrac = dato.intero;
      int CorsiaPartenzaIndexTrac = 10000;
      int CorsiaIndexTracciatoTrac = CorsiaPartenzaIndexTrac;
      int CorsiaDisplayRowIndex = -1;
      // Runs while either side has lanes left. Example: 103 gives 3 and 104 gives 5, so 5 rows are
      // built and rows 3 and 4 have an empty Sx cell; a count of 12 stops at 10.
      while ((CorsiaIndexTracciatoRull < CorsiaPartenzaIndexRull + numCorsieRull && CorsiaIndexTracciatoRull < CorsiaPartenzaIndexRull + MAX_CORSIE) ||
             (CorsiaIndexTracciatoTrac < CorsiaPartenzaIndexTrac + numCorsieTrac && CorsiaIndexTracciatoTrac < CorsiaPartenzaIndexTrac + MAX_CORSIE))
      {
        resSx = 0;
        resDx = 0;

        // Starts from -1, so the first label is "Corsia 0"; it is then set to the index that
        // Rows.Add returns.
        CorsiaDisplayRowIndex++;
        string normaName = _diz.TrMsg("Corsia ") + CorsiaDisplayRowIndex;
        string descrizioneSx = "";
        string descrizioneSx2 = "";
        string descrizioneDx = "";
        string descrizioneDx2 = "";
        if (CorsiaIndexTracciatoRull < CorsiaPartenzaIndexRull + numCorsieRull &&
            CorsiaIndexTracciatoRull < CorsiaPartenzaIndexRull + MAX_CORSIE)
        {
          descrizioneSx = norma.getDescrizioneDato(CorsiaIndexTracciatoRull, INormaMgd.NORMA_DESCRIZIONE_INDIRIZZO_MGD.descrizione);
          descrizioneSx2 = norma.getDescrizioneDato(CorsiaIndexTracciatoRull, INormaMgd.NORMA_DESCRIZIONE_INDIRIZZO_MGD.barcode);
          resSx = (DatoMgd.RES)norma.getDato(CorsiaIndexTracciatoRull, dato);
        }
        if (CorsiaIndexTracciatoTrac < CorsiaPartenzaIndexTrac + numCorsieTrac &&
            CorsiaIndexTracciatoTrac < CorsiaPartenzaIndexTrac + MAX_CORSIE)
        {
          descrizioneDx = norma.getDescrizioneDato(CorsiaIndexTracciatoTrac, INormaMgd.NORMA_DESCRIZIONE_INDIRIZZO_MGD.descrizione);
          descrizioneDx2 = norma.getDescrizioneDato(CorsiaIndexTracciatoTrac, INormaMgd.NORMA_DESCRIZIONE_INDIRIZZO_MGD.barcode);
          resDx = (DatoMgd.RES)norma.getDato(CorsiaIndexTracciatoTrac, dato);
        }
        // The grid shows the barcode text, and the full description goes into the tooltip.
        string[] newData = new string[] {normaName, descrizioneSx2, descrizioneDx2 };
        CorsiaDisplayRowIndex = dataGridViewCorsie.Rows.Add(newData);
        DataGridViewCell corsiaSx = dataGridViewCorsie["Sx", CorsiaDisplayRowIndex];
        DataGridViewCell corsiaDx = dataGridViewCorsie["Dx", CorsiaDisplayRowIndex];
        corsiaSx.ToolTipText = descrizioneSx;
        corsiaDx.ToolTipText = descrizioneDx;
        // The data code is stored even when that side has no lane; CellEndEdit reads it back.
        corsiaSx.Tag = CorsiaIndexTracciatoRull;
        corsiaDx.Tag = CorsiaIndexTracciatoTrac;
        // A result of 0 means no data on that side, so the cell is read-only with a grey
        // background; otherwise, any bit shared with readOnlyDato locks it and greys the text.
        if (resSx == 0)
        {
          corsiaSx.ReadOnly = true;
          corsiaSx.Style.BackColor = System.Drawing.Color.WhiteSmoke;
        }
        else if (((int)resSx & readOnlyDato) > 0)
        {
          corsiaSx.ReadOnly = true;
          corsiaSx.Style.ForeColor = System.Drawing.Color.Gray;
        }
        if (resDx == 0)
        {
          corsiaDx.ReadOnly = true;
          corsiaDx.Style.BackColor = System.Drawing.Color.WhiteSmoke;
        }
        else if (((int)resDx & readOnlyDato) > 0)
        {
          corsiaDx.ReadOnly = true;
          corsiaDx.Style.ForeColor = System.Drawing.Color.Gray;
        }

        CorsiaIndexTracciatoRull++;
        CorsiaIndexTracciatoTrac++;
      }

      isChanged = false;
      return 1;
    }

    void dataGridViewCorsie_CellEndEdit(object sender, DataGridViewCellEventArgs e)
    {
      if (!isChanged) return;
      isChanged = false;
      // E' necessario impostare il Number Decimal Separator perchè perchè nel Controllo è settato sempre .
      if (Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator != ".")
      {
        // The culture is cloned so its NumberFormat can be changed; the new culture stays on the
        // thread after this handler returns.
        CultureInfo ci = (CultureInfo)System.Threading.Thread.CurrentThread.CurrentCulture.Clone();
        ci.NumberFormat.NumberDecimalSeparator = ".";
        Thread.CurrentThread.CurrentCulture = ci;
      }
      DatoMgd datoMsg = new DatoMgd();
      DataGridViewCell colCorsia = dataGridViewCorsie[e.ColumnIndex, e.RowIndex];
      // Tag holds the boxed int code that aggiorna stored.
      datoMsg.tipo = (int)colCorsia.Tag;
      string value = (string)colCorsia.Value;
      datoMsg.reale = Convert.ToDouble(value);
      int retval = norma.setDato(datoMsg, 1);
      // Bit 0 of the setDato result signals success, and only then are listeners told.
      if ((retval & 1) == 1)
      {
        DatoEventArgs datoEventArgs = new DatoEventArgs(datoMsg);
        if (this.CorsieChanged != null) this.CorsieChanged(this, datoEventArgs);
      }
    }

    void dataGridViewCorsie_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
    {
      double tmp = 0;
      string value = (string)e.FormattedValue;
      // Read with the dot, as CellEndEdit converts it.
      CultureInfo ci = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
      ci.NumberFormat.NumberDecimalSeparator = ".";
      // The dot is used here to match the conversion in CellEndEdit; for example "1,234.5" passes
      // with AllowThousands, while "abc" fails and the typed edit is discarded.
      if (!double.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, ci, out tmp))
      {
        dataGridViewCorsie.CancelEdit();
      }
    }

    void dataGridViewCorsie_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
      // Marks a real change so the next CellEndEdit writes to the norma.
      isChanged = true; 
    }
  }
}
