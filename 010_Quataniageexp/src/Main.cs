/*
 * Exports the entities selected in the active AutoCAD drawing to a KML file. Start creates a Main
 * and runs kmlGenerate, which first picks the UI language. It then asks native code for the
 * selection (getSelectionEntity) and for a local coordinate system code (requestSystemCoord). The
 * getArrayOf* builders batch-convert each category's vertices from that system to WGS84 through a
 * native library and wrap them as point, line or polygon entities. The builders share state
 * through fields, so getSelectionEntity must run first and sistemaIn/sistemaOut must be set before
 * any builder runs. The combined entity array goes to KmlConverter, which writes the file chosen
 * in a save dialog.
 */
using System;
using System.Globalization;
using System.Text;
using System.ComponentModel;
using System.IO;
using System.IO.Ports;
using System.Resources;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;

using KmlConverter;

namespace Quatania.ge_exp
{
/// <summary>
/// State of one export run: the native selection, its managed copies and the conversion system
/// names live in fields that kmlGenerate's steps fill and then read in sequence.
/// </summary>
public class Main 
{
	/// <summary>
	/// Converts one point in place: the three ref values go in as coordinates in sistemaIn and come
	/// back in sistemaOut. The native signature names the slots Lon, Lat and Quota, and callers
	/// pass X, Y and Z into them in that order.
	/// </summary>
	[DllImport("TestDll2005.dll", CharSet=CharSet.Unicode )]
	private static extern void Trasforma ( 
		[MarshalAs(UnmanagedType.LPWStr)] StringBuilder sistemaIn, 
		[MarshalAs(UnmanagedType.LPWStr)] StringBuilder sistemaOut, 
		[In, Out, MarshalAs(UnmanagedType.R8)] ref double Lon, 
		[In, Out, MarshalAs(UnmanagedType.R8)] ref double Lat, 
		[In, Out, MarshalAs(UnmanagedType.R8)] ref double Quota );

	/// <summary>
	/// Batch form of Trasforma that converts the first arraylen PtMgd entries in place. [In, Out]
	/// makes the marshaller copy the converted values back into the managed array, and every caller
	/// here passes the array's own length.
	/// </summary>
	[DllImport("TestDll2005.dll", CharSet=CharSet.Unicode )]
	private static extern void TrasformaPtArray ( 
		[MarshalAs(UnmanagedType.LPWStr)] StringBuilder sistemaIn, 
		[MarshalAs(UnmanagedType.LPWStr)] StringBuilder sistemaOut, 
		[MarshalAs(UnmanagedType.I4)] int arraylen,
		[In, Out] PtMgd[] ptArray );


	/// <summary>
	/// Returns true and a pointer to a native EntitaMgd block describing the current selection. The
	/// block and each vertex array it points to are later released with Marshal.FreeCoTaskMem in
	/// kmlGenerate.
	/// </summary>
	[DllImport("GestioneDbAcad.arx", EntryPoint="SelezionaEntita", ExactSpelling=true, CharSet=CharSet.Auto)]
	public extern static bool SelEnt(	out IntPtr structPtr );
	
	/// <summary>
	/// Fills the three caller-sized buffers with a coordinate system's code, description and
	/// projection code. requestSystemCoord treats a zero return as failure.
	/// </summary>
	[DllImport("GestSistCoordinate.dll", CharSet=CharSet.Unicode )]
	public static extern int InizializzaDesc (
		[MarshalAs(UnmanagedType.LPWStr)] StringBuilder Codice, 
		[MarshalAs(UnmanagedType.LPWStr)] StringBuilder Descrizione, 
		[MarshalAs(UnmanagedType.LPWStr)] StringBuilder cod_proj);	

	/// <summary>
	/// Coordinate system code returned by requestSystemCoord; kmlGenerate copies it into sistemaIn.
	/// </summary>
	protected string codice;
	/// <summary>
	/// Managed copy of the native selection header: per-category vertex counts plus pointers to the
	/// native vertex arrays, which stay allocated until kmlGenerate frees them.
	/// </summary>
	protected EntitaMgd m_acadEnt;
	/// <summary>
	/// Managed copies of each category's native vertex records, filled by getSelectionEntity. The
	/// polyline and face builders treat these as flattened: nVertPoly is a vertex's index within
	/// its entity and restarts at 0 for each new entity.
	/// </summary>
	protected PuntoMgd[] acadEntPunto;
	protected PuntoMgd[] acadEntLinee;
	protected PuntoMgd[] acadEntP2d;
	protected PuntoMgd[] acadEntPLw;
	protected PuntoMgd[] acadEntP3d;
	protected PuntoMgd[] acadEnt3dFace;
	protected PuntoMgd[] acadEntText;
	protected PuntoMgd[] acadEntMText;
	protected PuntoMgd[] acadEntBlockRef;
	/// <summary>
	/// Native pointer to the selection header; freed together with the vertex arrays at the end of
	/// kmlGenerate.
	/// </summary>
	protected IntPtr structPt;
	/// <summary>
	/// Source system (the selected code) and target system ("WGS84") passed to every conversion
	/// call; both are set in kmlGenerate before the builders run.
	/// </summary>
	protected StringBuilder sistemaIn;
	protected StringBuilder sistemaOut;


	

	
    /// <summary>
    /// Reads the whole content of Language.set in the executing assembly's folder and maps "ITA" or
    /// "ENG", compared in upper case, to a Language. A read failure or any other content yields
    /// Italian; a trailing newline after the code counts as other content.
    /// </summary>
    protected Language SelectLanguage        ( )
    {
        StringBuilder fileName = new StringBuilder ( "Language.set" );
        string str;

        
        //Assembly resources
        try
        {
            string strFile = fileName.ToString();
            Assembly currAssembly = Assembly.GetExecutingAssembly();
            string resourceName = currAssembly.Location;
            int index = resourceName.LastIndexOf("\\");
            // Keeps everything up to and including the last backslash, leaving the assembly's
            // directory path with its separator.
            resourceName = resourceName.Remove(index+1);
            StreamReader reader = new StreamReader(resourceName + strFile); 
            str =reader.ReadToEnd();
        }
        catch ( Exception )
        {
            return Language.Italian;
        }

        Language lan = Language.Italian;
        
        if ( str.ToUpper() == "ITA" )
            lan = Language.Italian;
        else if ( str.ToUpper() == "ENG" )
            lan = Language.English;
        
        return lan;
    }

    /// <summary>
    /// Each call uses a fresh instance, so no selection state carries over between runs.
    /// </summary>
    public static void Start()
    {
        Main main = new Main();
        main.kmlGenerate();
    }


  	public void kmlGenerate()
	{
        // The culture set here decides which localized MainText strings the ResourceManager
        // returns, since GetString uses the current UI culture.
        Language lan = SelectLanguage();
        
        //set thread culture
        if (lan == Language.English)
        {
			System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
			System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
		}
        else if (lan == Language.Italian)
		{
			System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("it-IT");
			System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("it-IT");
		}

		// Reset before the builders run; getMulty3dFace sets it to 1 only when faces were
		// selected, and the array sizing below depends on it.
		this.isInMulty3dFace = 0;

		Autodesk.AutoCAD.EditorInput.Editor acdEd = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor;
		try
		{
      		// No selection was returned, so there is no native memory to free yet.
      		if ( !getSelectionEntity() )
				return;

			ResourceManager rm = new ResourceManager("Main.MainText", System.Reflection.Assembly.GetExecutingAssembly());
			if (rm == null)
				MessageBox.Show("not found text resources!!!");

		
			// Reports the vertex count of each category, not the entity count, read from the
			// native header.
			acdEd.WriteMessage(rm.GetString("ptNum") + m_acadEnt.nPuntiPunti + rm.GetString("lineNum") + m_acadEnt.nPuntiLinee +
			rm.GetString("polyNum") + m_acadEnt.nPuntiPoli2d + rm.GetString("lwpoly") + m_acadEnt.nPuntiPoliLw + 
			rm.GetString("3dpoly") + m_acadEnt.nPuntiPoli3d + rm.GetString("3dface") + m_acadEnt.nPuntiFacce + 
			rm.GetString("text") + m_acadEnt.nPuntiText + rm.GetString("mtext") + m_acadEnt.nPuntiMText + 
			rm.GetString("blockref") + m_acadEnt.nPuntiBlockRef + "\n");

		    // Without a coordinate system no conversion is possible, so the native selection
		    // memory is released before leaving.
		    if ( !requestSystemCoord())
		    {
                Marshal.FreeCoTaskMem(m_acadEnt.puntiPunto);
			    Marshal.FreeCoTaskMem(m_acadEnt.puntiLinee);
			    Marshal.FreeCoTaskMem(m_acadEnt.puntiPolilinee2d);
			    Marshal.FreeCoTaskMem(m_acadEnt.puntiPolilineeLw);
			    Marshal.FreeCoTaskMem(m_acadEnt.puntiPolilinee3d);
			    Marshal.FreeCoTaskMem(m_acadEnt.puntiFacce);
			    Marshal.FreeCoTaskMem(m_acadEnt.puntiText);
			    Marshal.FreeCoTaskMem(m_acadEnt.puntiMText);
			    Marshal.FreeCoTaskMem(m_acadEnt.puntiBlockRef);
			    Marshal.FreeCoTaskMem(this.structPt);
				return;
		    }
		    else
		    {	
			    acdEd.WriteMessage("You selected " + codice + " as your local coordinate system\n");
        		
			    Cursor oldCursor = Cursor.Current;
			    Cursor.Current = Cursors.WaitCursor;

			    sistemaIn =  new StringBuilder(codice, 64);
			    sistemaOut =  new StringBuilder("WGS84", 64);
			    
			    //saving local culture thread
			    CultureInfo cultureInfoUI = System.Threading.Thread.CurrentThread.CurrentUICulture;
			    // Saved so that the language culture, which the resource messages below rely on,
			    // can be restored once all coordinates are formatted.
			    CultureInfo cultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;
			    //Proviamo a settare Inglese in modo da avere i numeri separati per punto
			    System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
			    System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

			    // All builders must run while en-US is active, because each formats converted
			    // doubles into coordinate strings with the current culture.
			    baseEntity [] arrayOfPoints = getArrayOfPoint();
			    baseEntity [] arrayOfLines = getArrayOfLine();
			    baseEntity [] arrayOfPoly2d = getArrayOfPoly2d();
			    baseEntity [] arrayOfPolyLw = getArrayOfPolyLw();
			    baseEntity [] arrayOfPoly3d = getArrayOfPoly3d();
			    baseEntity    multy3dFace = getMulty3dFace();
			    baseEntity [] arrayOfTexts = getArrayOfText();
			    baseEntity [] arrayOfMTexts = getArrayOfMText();
			    baseEntity [] arrayOfBlockRefs = getArrayOfBlockRef();

			    // The builders have finished with the native data, so the header and its arrays
			    // are freed here. After this point the pointers in m_acadEnt must not be read.
			    Marshal.FreeCoTaskMem(m_acadEnt.puntiPunto);
			    Marshal.FreeCoTaskMem(m_acadEnt.puntiLinee);
			    Marshal.FreeCoTaskMem(m_acadEnt.puntiPolilinee2d);
			    Marshal.FreeCoTaskMem(m_acadEnt.puntiPolilineeLw);
			    Marshal.FreeCoTaskMem(m_acadEnt.puntiPolilinee3d);
			    Marshal.FreeCoTaskMem(m_acadEnt.puntiFacce);
			    Marshal.FreeCoTaskMem(m_acadEnt.puntiText);
			    Marshal.FreeCoTaskMem(m_acadEnt.puntiMText);
			    Marshal.FreeCoTaskMem(m_acadEnt.puntiBlockRef);
			    Marshal.FreeCoTaskMem(this.structPt);
			    //reset thread culture
			    System.Threading.Thread.CurrentThread.CurrentUICulture = cultureInfoUI;
			    System.Threading.Thread.CurrentThread.CurrentCulture = cultureInfo;

			    // The face group adds at most one slot, counted by isInMulty3dFace. Example: 2
			    // points, 1 line and some faces give 2 + 1 + 1 = 4 slots.
			    baseEntity [] arrayOfEntity  = new baseEntity[arrayOfLines.Length + arrayOfPoints.Length + arrayOfPoly2d.Length + arrayOfPolyLw.Length
				    + arrayOfPoly3d.Length + isInMulty3dFace + arrayOfTexts.Length + arrayOfMTexts.Length + arrayOfBlockRefs.Length];

			    // Concatenates the categories in a fixed order: points, lines, 2D, lightweight and
			    // 3D polylines, texts, multiline texts, block references. Each branch subtracts
			    // the lengths of the earlier categories to index its own array, and the slot after
			    // them all takes the face group. With the example above, i = 0 and 1 take points,
			    // i = 2 the line, and i = 3 falls to the final else.
			    for ( int i=0; i < arrayOfEntity.Length; i++ )
			    {
				    if ( i < arrayOfPoints.Length )
					    arrayOfEntity[i] = arrayOfPoints[i];
				    else if ( (i - arrayOfPoints.Length) < arrayOfLines.Length )
					    arrayOfEntity[i] = arrayOfLines[i-arrayOfPoints.Length];
				    else if ( (i - (arrayOfPoints.Length + arrayOfLines.Length)) < arrayOfPoly2d.Length )
					    arrayOfEntity[i] = arrayOfPoly2d[i-(arrayOfPoints.Length + arrayOfLines.Length)];
				    else if ( (i - (arrayOfPoints.Length + arrayOfLines.Length + arrayOfPoly2d.Length)) < arrayOfPolyLw.Length )
					    arrayOfEntity[i] = arrayOfPolyLw[i-(arrayOfPoints.Length + arrayOfLines.Length + arrayOfPoly2d.Length)];
				    else if ( (i - (arrayOfPoints.Length + arrayOfLines.Length + arrayOfPoly2d.Length + arrayOfPolyLw.Length)) < arrayOfPoly3d.Length )
					    arrayOfEntity[i] = arrayOfPoly3d[i-(arrayOfPoints.Length + arrayOfLines.Length + arrayOfPoly2d.Length + arrayOfPolyLw.Length)];
				    else if ( (i - (arrayOfPoints.Length + arrayOfLines.Length + arrayOfPoly2d.Length + arrayOfPolyLw.Length + arrayOfPoly3d.Length)) < arrayOfTexts.Length )
					    arrayOfEntity[i] = arrayOfTexts[i-(arrayOfPoints.Length + arrayOfLines.Length + arrayOfPoly2d.Length + arrayOfPolyLw.Length + arrayOfPoly3d.Length)];																							
				    else if ( (i - (arrayOfPoints.Length + arrayOfLines.Length + arrayOfPoly2d.Length + arrayOfPolyLw.Length + arrayOfPoly3d.Length + arrayOfTexts.Length)) < arrayOfMTexts.Length )
					    arrayOfEntity[i] = arrayOfMTexts[i-(arrayOfPoints.Length + arrayOfLines.Length + arrayOfPoly2d.Length + arrayOfPolyLw.Length + arrayOfPoly3d.Length + arrayOfTexts.Length)];																							
				    else if ( (i - (arrayOfPoints.Length + arrayOfLines.Length + arrayOfPoly2d.Length + arrayOfPolyLw.Length + arrayOfPoly3d.Length + arrayOfTexts.Length + arrayOfMTexts.Length)) < arrayOfBlockRefs.Length )
					    arrayOfEntity[i] = arrayOfBlockRefs[i-(arrayOfPoints.Length + arrayOfLines.Length + arrayOfPoly2d.Length + arrayOfPolyLw.Length + arrayOfPoly3d.Length + arrayOfTexts.Length + arrayOfMTexts.Length)];																							
				    else
					    arrayOfEntity[i] = multy3dFace;

			    }

			    Cursor.Current = oldCursor;
			    // When nothing convertible was selected, the "select" message is shown instead of
			    // the dialog.
			    if ( arrayOfEntity.Length > 0 )
			    {
				    formsave = new SaveFileDialog();
				    formsave.AddExtension = true;
				    formsave.DefaultExt=".kml";
				    formsave.Filter = rm.GetString("filter");
				    // Cancelling the dialog writes no file and prints no message.
				    if(formsave.ShowDialog()==DialogResult.OK)
				    {
					    string filePath = formsave.FileName;
					    KmlConverter.KmlConverter myKmlConv = new KmlConverter.KmlConverter(arrayOfEntity);
					    myKmlConv.createFileKml(filePath);
					    acdEd.WriteMessage(rm.GetString("filedlg1") + filePath + rm.GetString("filedlg2"));
				    }
			    }
			    else
				    acdEd.WriteMessage(rm.GetString("select"));
		    }			
	    }	
	    catch ( Exception exc )
	    {
		    // Any exception raised during selection, conversion or writing ends up only as its
		    // message on the command line.
		    acdEd.WriteMessage(exc.Message);
	    }
	}

    /// <summary>
    /// Formats the integer part and the fractional remainder separately, then drops the remainder's
    /// leading "0" and separator ("-0" and separator for negatives) so the result always uses a
    /// dot. Example: 12.5 gives "12" and "0.5", hence "12.5"; -12.5 gives "-12" and "-0.5", and
    /// Substring(3) keeps "5", hence "-12.5". A whole 12 leaves remainder "0", too short to trim,
    /// giving "12.0".
    /// </summary>
    public string convertString ( double number )
    {
	    string str1 = Convert.ToString(System.Math.Sign(number) * System.Math.Floor(System.Math.Abs(number)));
	    string str2 = Convert.ToString(number - System.Math.Sign(number) * System.Math.Floor(System.Math.Abs(number)));
	    if ( System.Math.Sign(number) == System.Math.Sign(-1) )
	    {
		    if ( str2.Length > 3 )
			    return str1 + "." + str2.Substring(3);
		    else
			    return str1 + "." + str2;
	    }
	    else
	    {
		    if ( str2.Length > 2 )
			    return str1 + "." + str2.Substring(2);
		    else
			    return str1 + "." + str2;
	    }
    }

    /// <summary>
    /// Counts entries whose nVertPoly is 0, which is the number of entities starting in a flattened
    /// vertex array. Example: indices 0,1,2,0,1 give 2. An empty array gives 0, and the polyline
    /// and face builders then return nothing.
    /// </summary>
    public int numEntity ( PuntoMgd[] entity )
    {
	    int c=0;
	    for ( int i=0; i < entity.Length; i++ )
	    {
		    if ( entity[i].nVertPoly == 0 )
			    c++;
	    }
	    return c;
    }

    /// <summary>
    /// Any nonzero return counts as success. Only the code buffer is kept; the description and
    /// projection code are discarded.
    /// </summary>
    public bool requestSystemCoord()
    {
        StringBuilder Cod = new StringBuilder("", 20);
        StringBuilder Descrizione = new StringBuilder("", 500);
        StringBuilder cod_proj = new StringBuilder("", 10);
        int result;
        result = InizializzaDesc(Cod, Descrizione, cod_proj);
        if (result == 0)
            return false;
        this.codice = Cod.ToString();
        return true;
    }

    /// <summary>
    /// On success, copies the native header, then reads count consecutive PuntoMgd records from
    /// each of the nine category pointers, stepping by the marshalled record size. PtrToStructure
    /// copies each record into a managed value. On failure the fields keep their previous values
    /// and false is returned.
    /// </summary>
    public bool getSelectionEntity()
    {
        bool res=SelEnt(out this.structPt);
        if ( res )
        {
            this.m_acadEnt = (EntitaMgd)Marshal.PtrToStructure (this.structPt, typeof(EntitaMgd));
            acadEntPunto = new PuntoMgd[this.m_acadEnt.nPuntiPunti];
            IntPtr intPointVPunto = m_acadEnt.puntiPunto;
            int i ;
            for ( i=0; i < (this.m_acadEnt.nPuntiPunti); i++ )
            {
                acadEntPunto[i] = new PuntoMgd();
                acadEntPunto[i] = (PuntoMgd)Marshal.PtrToStructure(intPointVPunto, typeof(PuntoMgd));
                // Pointer arithmetic through long works for both 32- and 64-bit pointers. The step
                // equals Marshal.SizeOf of PuntoMgd, so that layout has to match the native record
                // for the walk to stay aligned.
                intPointVPunto = (IntPtr)(((long)intPointVPunto) + Marshal.SizeOf(acadEntPunto[i]));
            } 
            acadEntLinee = new PuntoMgd[this.m_acadEnt.nPuntiLinee];
            IntPtr intPointVLinea = m_acadEnt.puntiLinee;
            for ( i=0; i < (this.m_acadEnt.nPuntiLinee); i++ )
            {
                acadEntLinee[i] = new PuntoMgd();
                acadEntLinee[i] = (PuntoMgd)Marshal.PtrToStructure(intPointVLinea, typeof(PuntoMgd));
                intPointVLinea = (IntPtr)(((long)intPointVLinea) + Marshal.SizeOf(acadEntLinee[i]));
            }
            acadEntP2d = new PuntoMgd[this.m_acadEnt.nPuntiPoli2d];
            IntPtr ptrPoint2d = m_acadEnt.puntiPolilinee2d;
            for ( i=0; i < (this.m_acadEnt.nPuntiPoli2d); i++ )
            {
                acadEntP2d[i] = new PuntoMgd();
                acadEntP2d[i] = (PuntoMgd)Marshal.PtrToStructure (ptrPoint2d, typeof(PuntoMgd));
                ptrPoint2d = (IntPtr)(((long)ptrPoint2d) + Marshal.SizeOf(acadEntP2d[i]));
            }

            acadEntPLw = new PuntoMgd[this.m_acadEnt.nPuntiPoliLw];
            IntPtr ptrPointLw = m_acadEnt.puntiPolilineeLw;
            for ( i=0; i < (this.m_acadEnt.nPuntiPoliLw); i++ )
            {
                acadEntPLw[i] = new PuntoMgd();
                acadEntPLw[i] = (PuntoMgd)Marshal.PtrToStructure (ptrPointLw, typeof(PuntoMgd));
                ptrPointLw = (IntPtr)(((long)ptrPointLw) + Marshal.SizeOf(acadEntPLw[i]));
            }
            acadEntP3d = new PuntoMgd[this.m_acadEnt.nPuntiPoli3d];
            IntPtr ptrPoint3d = m_acadEnt.puntiPolilinee3d;
            for (i=0; i < (this.m_acadEnt.nPuntiPoli3d); i++)
            {
                acadEntP3d[i] = new PuntoMgd();
                acadEntP3d[i] = (PuntoMgd)Marshal.PtrToStructure (ptrPoint3d, typeof(PuntoMgd));
                ptrPoint3d = (IntPtr)(((long)ptrPoint3d) + Marshal.SizeOf(acadEntP3d[i]));
            }
            acadEnt3dFace = new PuntoMgd[this.m_acadEnt.nPuntiFacce];
            IntPtr ptrPointFace = m_acadEnt.puntiFacce;
            for ( i=0; i < (this.m_acadEnt.nPuntiFacce); i++ )
            {
                acadEnt3dFace[i] = new PuntoMgd();
                acadEnt3dFace[i] = (PuntoMgd)Marshal.PtrToStructure (ptrPointFace ,typeof(PuntoMgd));
                ptrPointFace = (IntPtr)(((long)ptrPointFace) + Marshal.SizeOf(acadEnt3dFace[i]));
            }
            acadEntText = new PuntoMgd[this.m_acadEnt.nPuntiText];
            IntPtr ptrPointText = m_acadEnt.puntiText;
            for ( i=0; i < (this.m_acadEnt.nPuntiText); i++ )
            {
                acadEntText[i] = new PuntoMgd();
                acadEntText[i] = (PuntoMgd)Marshal.PtrToStructure (ptrPointText ,typeof(PuntoMgd));
                ptrPointText = (IntPtr)(((long)ptrPointText) + Marshal.SizeOf(acadEntText[i]));
            }
            acadEntMText = new PuntoMgd[this.m_acadEnt.nPuntiMText];
            IntPtr ptrPointMText = m_acadEnt.puntiMText;
            for ( i=0; i < (this.m_acadEnt.nPuntiMText); i++ )
            {
                acadEntMText[i] = new PuntoMgd();
                acadEntMText[i] = (PuntoMgd)Marshal.PtrToStructure (ptrPointMText ,typeof(PuntoMgd));
                ptrPointMText = (IntPtr)(((long)ptrPointMText) + Marshal.SizeOf(acadEntMText[i]));
            }
            acadEntBlockRef = new PuntoMgd[this.m_acadEnt.nPuntiBlockRef];
            IntPtr ptrPointBlockRef = m_acadEnt.puntiBlockRef;
            for ( i=0; i < (this.m_acadEnt.nPuntiBlockRef); i++ )
            {
                acadEntBlockRef[i] = new PuntoMgd();
                acadEntBlockRef[i] = (PuntoMgd)Marshal.PtrToStructure (ptrPointBlockRef ,typeof(PuntoMgd));
                ptrPointBlockRef = (IntPtr)(((long)ptrPointBlockRef) + Marshal.SizeOf(acadEntBlockRef[i]));
            }
        }		
        return res;
    }

    /// <summary>
    /// Converts all points in one batch, then wraps each as a single-coordinate pointEntity with
    /// its layer. The array is created as pointEntity[] behind the baseEntity[] type, so array
    /// covariance lets it hold only pointEntity instances.
    /// </summary>
    public baseEntity[] getArrayOfPoint()
    {
	    baseEntity[] arrayOfPoints = new pointEntity[m_acadEnt.nPuntiPunti];
	    if ( m_acadEnt.nPuntiPunti > 0 )
	    {
		    coord [] arrayOfCoord;
		    PtMgd [] arrayPuntiPunto = new PtMgd[m_acadEnt.nPuntiPunti];
		    for ( int i=0; i < m_acadEnt.nPuntiPunti; i++ )
		    {
			    arrayPuntiPunto[i].val_X = acadEntPunto[i].val_1_X;
			    arrayPuntiPunto[i].val_Y = acadEntPunto[i].val_2_Y;
			    arrayPuntiPunto[i].val_Z = acadEntPunto[i].val_3_Z;
		    }
		    // After the call, the X, Y and Z slots hold the values converted into sistemaOut.
		    TrasformaPtArray(sistemaIn, sistemaOut, m_acadEnt.nPuntiPunti, arrayPuntiPunto);

		    for ( int i=0; i < m_acadEnt.nPuntiPunti; i++ )
		    {
			    arrayOfCoord = new coord[1];
			    arrayOfCoord[0] = new coord(arrayPuntiPunto[i].val_X.ToString(),arrayPuntiPunto[i].val_Y.ToString(),arrayPuntiPunto[i].val_Z.ToString());
			    arrayOfPoints[i] = new pointEntity(arrayOfCoord);
			    arrayOfPoints[i].setLayer(acadEntPunto[i].layer);
		    }
	    }
	    return arrayOfPoints;
    }

    public baseEntity[] getArrayOfLine()
    {
	    double valor1=0, valor2=0, valor3=0;
	    coord[] lineCoord;
	    baseEntity[] lineEntities = new lineEntity[m_acadEnt.nPuntiLinee/2];
	    for ( int i=0; i < (m_acadEnt.nPuntiLinee/2); i++ )
	    {
		    lineCoord = new coord[2];
		    for ( int l=0; l < 2; l++ )
		    {
			    valor1 = acadEntLinee[l + 2 * i].val_1_X;
			    valor2 = acadEntLinee[l + 2 * i].val_2_Y;
			    valor3 = acadEntLinee[l + 2 * i].val_3_Z;

				//passo le coordinate attuali ad una dll di Conversione
				Trasforma(sistemaIn, sistemaOut, ref valor1, ref valor2, ref valor3);

			    lineCoord[l] = new coord(valor1.ToString(), valor2.ToString(), valor3.ToString());
		    }
		    //passo l'array di coordinate alla classe lineEntity che crea la linea
		    lineEntities[i] = new lineEntity(lineCoord);

			if ( m_acadEnt.nPuntiLinee > 0 )
				lineEntities[i].setLineColor(makeArrayOfColor(acadEntLinee[i*2].color_transparency, acadEntLinee[i*2].color_blue, 
					acadEntLinee[i*2].color_green, acadEntLinee[i*2].color_red ) );	
			lineEntities[i].setLayer( acadEntLinee[i*2].layer );
	    }

	    return lineEntities;
    }

    /// <summary>
    /// Rebuilds each 2D polyline from the flattened array by walking it backwards and closing a
    /// polyline whenever a vertex with index 0 is reached. Example with indices 0,1,2,0,1: slot 1
    /// gets vertices 3 and 4 when the walk meets vertex 3, and slot 0 gets vertices 0 to 2 after
    /// the loop.
    /// </summary>
    public baseEntity[] getArrayOfPoly2d()
    {
        int j=0;
        coord[] poly2dCoord = new coord[0];
	    baseEntity[] poly2dEntities = new lineEntity[0];
	    int numPoly = numEntity(acadEntP2d);
	    if ( numPoly > 0 )
	    {
		    poly2dEntities = new lineEntity[numPoly];	//array di Entità Linea [Polilinea]
		    numPoly--;
		    // The last vertex's index plus one is the vertex count of the last polyline, so its
		    // coordinate array can be sized before the walk reaches that polyline's start.
		    poly2dCoord = new coord[acadEntP2d[m_acadEnt.nPuntiPoli2d-1].nVertPoly + 1]; //array di coordinate di ogni Entità Linea [ogni Polilinea]
		    PtMgd[] arrayPP2d = new PtMgd[m_acadEnt.nPuntiPoli2d];
		    for ( j=m_acadEnt.nPuntiPoli2d-1; j >= 0; j-- )
		    {
			    arrayPP2d[j].val_X = acadEntP2d[j].val_1_X;
			    arrayPP2d[j].val_Y = acadEntP2d[j].val_2_Y;
			    arrayPP2d[j].val_Z = acadEntP2d[j].val_3_Z;
		    }
		    TrasformaPtArray(sistemaIn, sistemaOut, m_acadEnt.nPuntiPoli2d, arrayPP2d);
		    for ( j=m_acadEnt.nPuntiPoli2d-1; j >= 0; j-- )
		    {
			    // Each vertex is stored at its own index, so the backward walk still fills the
			    // array in forward vertex order.
			    poly2dCoord[acadEntP2d[j].nVertPoly] = new coord(arrayPP2d[j].val_X.ToString(), arrayPP2d[j].val_Y.ToString(), arrayPP2d[j].val_Z.ToString());

			    // Index 0 means the current polyline is complete, so it goes into slot numPoly.
			    // The next array is sized from vertex j-1, which is the last vertex of the
			    // preceding polyline. The j > 0 guard leaves the first polyline for after the
			    // loop, so j-1 never reaches -1.
			    if ( j > 0 && acadEntP2d[j].nVertPoly == 0 )
			    {
				    poly2dEntities[numPoly] = new lineEntity(poly2dCoord);
                    poly2dEntities[numPoly].setLineColor(this.makeArrayOfColor(acadEntP2d[j].color_transparency, acadEntP2d[j].color_blue, 
					    acadEntP2d[j].color_green, acadEntP2d[j].color_red ) );	
				    poly2dEntities[numPoly].setLayer( acadEntP2d[j].layer );
				    numPoly--;
				    poly2dCoord = new coord[acadEntP2d[j-1].nVertPoly + 1];
			    }
		    }
		    // The loop ends with j at -1, so j+1 is vertex 0. When vertex 0 starts a polyline,
		    // numPoly is also 0 here, so the layer is read from that same first vertex.
		    poly2dEntities[numPoly] = new lineEntity(poly2dCoord);
            poly2dEntities[numPoly].setLineColor(this.makeArrayOfColor(acadEntP2d[j+1].color_transparency, acadEntP2d[j+1].color_blue, 
				    acadEntP2d[j+1].color_green, acadEntP2d[j+1].color_red ) );	
            poly2dEntities[numPoly].setLayer( acadEntP2d[numPoly].layer );
	    }

	    return poly2dEntities;
    }

    /// <summary>
    /// Uses the same backward grouping as getArrayOfPoly2d, applied to lightweight polylines; slots
    /// are filled from the last polyline down to slot 0.
    /// </summary>
    public baseEntity[] getArrayOfPolyLw()
    {
        int i=0;
	    int numPoly = numEntity(acadEntPLw);
	    coord[] polyLwCoord;
	    baseEntity[] polyLwEntities = new lineEntity[0];
	    if ( numPoly > 0 )
	    {
		    // creo l'array di entità polilinea in modo da sapere quante polyLw ho trovato
		    polyLwEntities = new lineEntity[numPoly];	
		    numPoly--;
		    //creo l'array di coordinate della polilinea in modo da riempirlo
		    polyLwCoord = new coord[acadEntPLw[m_acadEnt.nPuntiPoliLw-1].nVertPoly + 1];
		    PtMgd[] arrayPPLw = new PtMgd[m_acadEnt.nPuntiPoliLw];
		    // riempio il mio array di punti con le coordinate della struttura PuntoMgd
		    for ( i=m_acadEnt.nPuntiPoliLw-1; i >= 0; i-- )
		    {
			    arrayPPLw[i].val_X = acadEntPLw[i].val_1_X;
			    arrayPPLw[i].val_Y = acadEntPLw[i].val_2_Y;
			    arrayPPLw[i].val_Z = acadEntPLw[i].val_3_Z;
		    }
		    //converto la polilinea nel sistema giusto
		    TrasformaPtArray(sistemaIn, sistemaOut, m_acadEnt.nPuntiPoliLw, arrayPPLw);

		    // riscorro i miei punti appena convertiti riempiendoi miei array
		    for ( i=m_acadEnt.nPuntiPoliLw-1; i >= 0; i-- )
		    {
			    polyLwCoord[acadEntPLw[i].nVertPoly] = new coord(arrayPPLw[i].val_X.ToString(), arrayPPLw[i].val_Y.ToString(), arrayPPLw[i].val_Z.ToString());

			    if ( i > 0 && acadEntPLw[i].nVertPoly == 0 )
			    {
				    polyLwEntities[numPoly] = new lineEntity(polyLwCoord);
					polyLwEntities[numPoly].setLineColor(this.makeArrayOfColor(acadEntPLw[i].color_transparency, acadEntPLw[i].color_blue, 
						acadEntPLw[i].color_green, acadEntPLw[i].color_red ) );	
					polyLwEntities[numPoly].setLayer( acadEntPLw[i].layer );
				    numPoly--;
				    polyLwCoord = new coord[acadEntPLw[i-1].nVertPoly + 1];
			    }
		    }
            polyLwEntities[numPoly] = new lineEntity(polyLwCoord);
            polyLwEntities[numPoly].setLineColor(this.makeArrayOfColor(acadEntPLw[i+1].color_transparency, acadEntPLw[i+1].color_blue, 
				    acadEntPLw[i+1].color_green, acadEntPLw[i+1].color_red ) );	
            polyLwEntities[numPoly].setLayer( acadEntPLw[numPoly].layer );
	    }
	    return polyLwEntities;
    }

    /// <summary>
    /// Uses the same backward grouping as getArrayOfPoly2d, applied to 3D polylines.
    /// </summary>
    public baseEntity[] getArrayOfPoly3d()
    {
        int i=0;
	    int numPoly = numEntity(acadEntP3d);
	    coord[] poly3dCoord;
	    baseEntity[] poly3dEntities = new lineEntity[0];
	    if ( numPoly > 0 )
	    {
		    // creo l'array di entità polilinea in modo da sapere quante poly3d ho trovato
		    poly3dEntities = new lineEntity[numPoly];	
		    numPoly--;
		    //creo l'array di coordinate della polilinea in modo da riempirlo
		    poly3dCoord = new coord[acadEntP3d[m_acadEnt.nPuntiPoli3d-1].nVertPoly + 1];
		    PtMgd[] arrayPP3d = new PtMgd[m_acadEnt.nPuntiPoli3d];
		    // riempio il mio array di punti con le coordinate della struttura PuntoMgd
		    for ( i=m_acadEnt.nPuntiPoli3d-1; i >= 0; i-- )
		    {
			    arrayPP3d[i].val_X = acadEntP3d[i].val_1_X;
			    arrayPP3d[i].val_Y = acadEntP3d[i].val_2_Y;
			    arrayPP3d[i].val_Z = acadEntP3d[i].val_3_Z;
		    }
		    //converto la polilinea nel sistema giusto
		    TrasformaPtArray(sistemaIn, sistemaOut, m_acadEnt.nPuntiPoli3d, arrayPP3d);

		    // riscorro i miei punti appena convertiti riempiendoi miei array
		    for ( i=m_acadEnt.nPuntiPoli3d-1; i >= 0; i-- )
		    {
			    // Convert.ToString formats with the current culture, exactly as ToString does in
			    // the other builders.
			    poly3dCoord[acadEntP3d[i].nVertPoly] = new coord(System.Convert.ToString(arrayPP3d[i].val_X), 
				    System.Convert.ToString(arrayPP3d[i].val_Y), System.Convert.ToString(arrayPP3d[i].val_Z));

			    if ( i > 0 && acadEntP3d[i].nVertPoly == 0 )
			    {
				    poly3dEntities[numPoly] = new lineEntity(poly3dCoord);
					poly3dEntities[numPoly].setLineColor(this.makeArrayOfColor(acadEntP3d[i].color_transparency, acadEntP3d[i].color_blue, 
						acadEntP3d[i].color_green, acadEntP3d[i].color_red ) );	
					poly3dEntities[numPoly].setLayer( acadEntP3d[i].layer );
				    numPoly--;
				    poly3dCoord = new coord[acadEntP3d[i-1].nVertPoly + 1];
			    }
		    }
            poly3dEntities[numPoly] = new lineEntity(poly3dCoord);
            poly3dEntities[numPoly].setLineColor(this.makeArrayOfColor(acadEntP3d[i+1].color_transparency, acadEntP3d[i+1].color_blue, 
				    acadEntP3d[i+1].color_green, acadEntP3d[i+1].color_red ) );	
            poly3dEntities[numPoly].setLayer( acadEntP3d[numPoly].layer );
	    }
	    return poly3dEntities;
    }

    /// <summary>
    /// Merges all selected 3D faces into one polygonEntity: all face vertices share one coordinate
    /// array, and indexFacce records where each face starts. Filling indexFacce from its end during
    /// the backward walk keeps the start positions ascending. Example: indices 0,1,2,3,0,1,2,3 give
    /// {0, 4}. With no faces, an empty polygon is returned and isInMulty3dFace is left unchanged,
    /// so no slot is reserved.
    /// </summary>
    public baseEntity getMulty3dFace()
    {
        int i=0;
	    coord[] multy3dCoord;
	    baseEntity multy3dEntity = new polygonEntity(new coord[0]);
	    int numFacce = numEntity(acadEnt3dFace);
	    int[] indexFacce = new int[numFacce];
	    if ( numFacce > 0 )
	    {
		    numFacce--;
		    multy3dCoord = new coord[m_acadEnt.nPuntiFacce];
		    PtMgd[] arrayFF = new PtMgd[m_acadEnt.nPuntiFacce];
		    for ( i=0; i < m_acadEnt.nPuntiFacce; i++ )
		    {
			    arrayFF[i].val_X = acadEnt3dFace[i].val_1_X;
			    arrayFF[i].val_Y = acadEnt3dFace[i].val_2_Y; 
			    arrayFF[i].val_Z = acadEnt3dFace[i].val_3_Z;
		    }
		    TrasformaPtArray(sistemaIn, sistemaOut, m_acadEnt.nPuntiFacce, arrayFF);
		    for ( i=(m_acadEnt.nPuntiFacce-1); i >= 0; i-- )
		    {
			    multy3dCoord[i] = new coord(arrayFF[i].val_X.ToString(), arrayFF[i].val_Y.ToString(), arrayFF[i].val_Z.ToString());
			    if ( acadEnt3dFace[i].nVertPoly == 0 )
			    {
				    indexFacce[numFacce] = i;
				    numFacce--;
			    }
		    }
		    multy3dEntity = new polygonEntity(multy3dCoord, indexFacce);
			multy3dEntity.setLineColor(this.makeArrayOfColor(acadEnt3dFace[0].color_transparency, acadEnt3dFace[0].color_blue, 
				acadEnt3dFace[0].color_green, acadEnt3dFace[0].color_red ) );
            // The outline uses the first vertex's color as is, while the fill reuses its blue,
            // green and red with a fixed alpha of 125.
            multy3dEntity.setPolyColor(this.makeArrayOfColor(125, acadEnt3dFace[0].color_blue, 
				acadEnt3dFace[0].color_green, acadEnt3dFace[0].color_red ) );
			multy3dEntity.setLayer( acadEnt3dFace[0].layer );
		    // Tells kmlGenerate to reserve one slot for this entity.
		    this.isInMulty3dFace = 1;

	    }
	    return multy3dEntity;
    }

    /// <summary>
    /// Texts become single-coordinate point entities. A nonempty text gets the k_txtIdf marker in
    /// front; an empty one stays empty.
    /// </summary>
    public baseEntity[] getArrayOfText()
    {
	    baseEntity[] arrayOfText = new pointEntity[m_acadEnt.nPuntiText];
	    coord [] arrayOfTextCoords;

	    if ( m_acadEnt.nPuntiText > 0 )
	    {
		    PtMgd [] arrayPuntiText = new PtMgd[m_acadEnt.nPuntiText];
		    for ( int i=0; i < m_acadEnt.nPuntiText; i++ )
		    {
			    arrayPuntiText[i].val_X = acadEntText[i].val_1_X;
			    arrayPuntiText[i].val_Y = acadEntText[i].val_2_Y;
			    arrayPuntiText[i].val_Z = acadEntText[i].val_3_Z;
		    }
		    TrasformaPtArray(sistemaIn, sistemaOut, m_acadEnt.nPuntiText, arrayPuntiText);

		    for ( int i=0; i < m_acadEnt.nPuntiText; i++ )
		    {
			    arrayOfTextCoords = new coord[1];
			    arrayOfTextCoords[0] = new coord(arrayPuntiText[i].val_X.ToString(),arrayPuntiText[i].val_Y.ToString(),arrayPuntiText[i].val_Z.ToString());
			    arrayOfText[i] = new pointEntity(arrayOfTextCoords);
				arrayOfText[i].setLayer(acadEntText[i].layer);
				if ( acadEntText[i].desc.Length > 0 )
					arrayOfText[i].setDesc( k_txtIdf + acadEntText[i].desc );
				else	
					arrayOfText[i].setDesc( acadEntText[i].desc );
		    }
	    }
	
	    return arrayOfText;
    }

    /// <summary>
    /// Multiline texts become point entities the same way, with each description passed through
    /// formatDesc.
    /// </summary>
    public baseEntity[] getArrayOfMText()
    {
	    baseEntity[] arrayOfMText = new pointEntity[m_acadEnt.nPuntiMText];
	    coord [] arrayOfMTextCoords;

	    if ( m_acadEnt.nPuntiMText > 0 )
	    {
            PtMgd [] arrayPuntiMText = new PtMgd[m_acadEnt.nPuntiMText];
		    for ( int i=0; i < m_acadEnt.nPuntiMText; i++ )
		    {
			    arrayPuntiMText[i].val_X = acadEntMText[i].val_1_X;
			    arrayPuntiMText[i].val_Y = acadEntMText[i].val_2_Y;
			    arrayPuntiMText[i].val_Z = acadEntMText[i].val_3_Z;
		    }
		    TrasformaPtArray(sistemaIn, sistemaOut, m_acadEnt.nPuntiMText, arrayPuntiMText);

		    for ( int i=0; i < m_acadEnt.nPuntiMText; i++ )
		    {
			    arrayOfMTextCoords = new coord[1];
			    arrayOfMTextCoords[0] = new coord(arrayPuntiMText[i].val_X.ToString(),arrayPuntiMText[i].val_Y.ToString(),arrayPuntiMText[i].val_Z.ToString());
			    arrayOfMText[i] = new pointEntity(arrayOfMTextCoords);
				arrayOfMText[i].setLayer(acadEntMText[i].layer);
				string desc=formatDesc( acadEntMText[i].desc );
				arrayOfMText[i].setDesc( desc );
		    }
	    }

	    return arrayOfMText;
    }

    /// <summary>
    /// Block references become point entities whose description is reformatted by formatBlockDesc.
    /// </summary>
    public baseEntity[] getArrayOfBlockRef()
    {
	    baseEntity[] arrayOfBlockRef = new pointEntity[m_acadEnt.nPuntiBlockRef];
	    coord [] arrayOfBlockRefCoords;

	    if ( m_acadEnt.nPuntiBlockRef > 0 )
	    {
            PtMgd [] arrayPuntiBlockRef = new PtMgd[m_acadEnt.nPuntiBlockRef];
		    for ( int i=0; i < m_acadEnt.nPuntiBlockRef; i++ )
		    {
			    arrayPuntiBlockRef[i].val_X = acadEntBlockRef[i].val_1_X;
			    arrayPuntiBlockRef[i].val_Y = acadEntBlockRef[i].val_2_Y;
			    arrayPuntiBlockRef[i].val_Z = acadEntBlockRef[i].val_3_Z;
		    }
		    TrasformaPtArray(sistemaIn, sistemaOut, m_acadEnt.nPuntiBlockRef, arrayPuntiBlockRef);

		    for ( int i=0; i < m_acadEnt.nPuntiBlockRef; i++ )
		    {
			    arrayOfBlockRefCoords = new coord[1];
			    arrayOfBlockRefCoords[0] = new coord(arrayPuntiBlockRef[i].val_X.ToString(),arrayPuntiBlockRef[i].val_Y.ToString(),arrayPuntiBlockRef[i].val_Z.ToString());
			    arrayOfBlockRef[i] = new pointEntity(arrayOfBlockRefCoords);
				arrayOfBlockRef[i].setLayer(acadEntBlockRef[i].layer);
				string desc=formatBlockDesc( acadEntBlockRef[i].desc );
				arrayOfBlockRef[i].setDesc( desc );
		    }
	    }

	    return arrayOfBlockRef;
    }

    /// <summary>
    /// Replaces every backslash-P pair, MText's paragraph break code, with "&lt;br/&gt;" and
    /// prefixes k_txtIdf to a nonempty result. Example: "A\PB" becomes "&lt;txt&gt;A&lt;br/&gt;B".
    /// Descriptions of two characters or fewer skip the loop and return an empty string.
    /// </summary>
    public string formatDesc( string desc )
    {
	    string newDesc = "";
	    int j=0;
	    while ( desc.Length > 2 && j < desc.Length )
	    {
		    // The j < Length - 1 check keeps Substring(j, 2) inside the string when j is at the
		    // last character.
		    if ( j < desc.Length-1 && desc.Substring(j, 2) == "\\P" )
		    {
			    newDesc = newDesc + "<br/>";	
			    j+=2;
		    }
		    else
		    {
			    newDesc = newDesc + desc.Substring(j, 1);
			    j++;
		    }
	    }
	    if ( newDesc.Length > 0 )
		    newDesc = k_txtIdf + newDesc;
	    return newDesc;
    }

    /// <summary>
    /// Turns a block description into labelled parts: "Nome: " first, "Codice: " after the first
    /// paragraph break, and "Note: " after each later break, with every break written as
    /// "&lt;br/&gt;". Example: "A\PB\PC" becomes "Nome: A&lt;br/&gt;Codice: B&lt;br/&gt;Note: C". A
    /// description starting with k_blockrefIdf gets that marker before the first label. One of two
    /// characters or fewer returns only the label prefix.
    /// </summary>
    public string formatBlockDesc( string desc )
    {
	    string newDesc;
	    if ( desc.Length >= k_blockrefIdf.Length && desc.Substring(0, k_blockrefIdf.Length) == k_blockrefIdf )
		    newDesc = k_blockrefIdf + "Nome: ";
	    else
		    newDesc = "Nome: ";
	    int j=0;
	    int cont=0;
	    while ( desc.Length > 2 && j < desc.Length )
	    {
		    if ( j < desc.Length-1 && desc.Substring(j, 2) == "\\P" )
		    {
			    newDesc = newDesc + "<br/>";	
			    j+=2;
			    if ( cont == 0 )
			    {
				    newDesc = newDesc + "Codice: ";	
				    cont++;
			    }
			    else
				    newDesc = newDesc + "Note: ";	
		    }
		    else
		    {
			    newDesc = newDesc + desc.Substring(j, 1);
			    j++;
		    }
	    }
	    return newDesc;
    }

    /// <summary>
    /// Packs the components into bytes in the order transparency, blue, green, red, the same order
    /// as KML's aabbggrr color. byte.Parse throws OverflowException for values outside 0 to 255,
    /// such as 300, and that exception reaches the catch in kmlGenerate.
    /// </summary>
    public byte[] makeArrayOfColor( int trasparency, int blu, int green, int red )
    {
	    byte[] arrayRet = new byte[4];
	    arrayRet[0] = byte.Parse(trasparency.ToString());
	    arrayRet[1] = byte.Parse(blu.ToString());
	    arrayRet[2] = byte.Parse(green.ToString());
	    arrayRet[3] = byte.Parse(red.ToString());
        
	    return arrayRet;
    }

    /// <summary>
    /// Either 0 or 1: the number of slots kmlGenerate reserves for the merged face entity.
    /// </summary>
    protected int isInMulty3dFace=0;
    protected SaveFileDialog formsave;
    
    /// <summary>
    /// Marker placed before the "Nome: " label when a block description already starts with it.
    /// Both markers are public and mutable, so changing one affects every later description.
    /// </summary>
    public static string k_blockrefIdf	=	"<abr>";
    /// <summary>
    /// Marker prefixed to nonempty text and multiline text descriptions.
    /// </summary>
    public static string k_txtIdf	=	"<txt>";

}

}
