/*
 * Exercises the managed geometry layer against an example road drawing. Carica reads the drawing
 * into the engine host and loads alignment 20, and most facts start from it. PROVATRACCIATO and
 * PROVASEZIONE are commands run inside a separate host process that Host drives through standard
 * input, so their tests check printed text. All tests share one engine.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Text;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Quatania.CADInterfaceMgd;
using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd.DatiTable;
using Quatania.CDGeomMgd.GestOggetto;
using Quatania.CDGeomMgd.Norma;
using Quatania.CDGeomMgd.Profilo;
using Quatania.CDGeomMgd.Serie;
using Quatania.CDGeomMgd.Sezione;
using Quatania.CDGeomMgd.Tracciato;
using Xunit;

namespace Quatania.Tests
{
	/// <summary>
	/// xUnit runs the tests of one collection one after another, so tests that reload the shared
	/// engine never overlap.
	/// </summary>
	[Collection("Engine")]
	public class CDGeomTests
	{
		/// <summary>
		/// CodeBase is a URI, so it goes through Uri.LocalPath before the folder is taken from it.
		/// </summary>
		static readonly string Dir = Path.GetDirectoryName(new Uri(typeof(CDGeomTests).Assembly.CodeBase).LocalPath);
		/// <summary>
		/// The example drawing sits two folders above the test assembly's folder.
		/// </summary>
		static readonly string Esempio = Path.Combine(Dir, "..", "..", "example", "strada.dwg");

		/// <summary>The engine holds the example drawing's objects, read as the host module reads them.</summary>
		static ITracciato_0810 Carica()
		{
			// A database with no default drawing and no document, filled only by ReadDwgFile.
			Database db = new Database(false, true);
			db.ReadDwgFile(Esempio, FileShare.Read, true, "");
			// The engine must hold the drawing before any factory can find objects by id; tests
			// that call Carica only for this ignore its result.
			CDEngineHost.EngineHost.CaricaDisegno(db);
			ITracciato_0810 t = (ITracciato_0810)ITracciatoFactoryMgd.getFactory().getTracciato(0);
			// Id 20 is the example's alignment; a failed load would surface only in later
			// assertions.
			t.caricaDaId(20);
			return t;
		}

		/// <summary>
		/// Reads one coded value through a fresh DatoMgd and returns just its real part.
		/// </summary>
		static double Reale(ICDObjectMgd o, int codice) { DatoMgd d = new DatoMgd(); o.getDato(codice, d); return d.reale; }

		/// <summary>Typed into the host: picks an alignment, lists it, lowers the first cross slope of its rotation table.</summary>
		[CommandMethod("PROVATRACCIATO")]
		public static void ProvaTracciato()
		{
			// Prompts inside the host; the test scripts answer with the entity id on the next
			// input line, 20.
			ITracciato_0810 t = ITracciatoFactoryMgd.getFactory().selezionaTracciato("Seleziona tracciato", 1, 1);
			DatoMgd nome = new DatoMgd((int)DatiTracciato.NOMETRACCIATO);
			t.getDato(nome);
			// With the example alignment this prints "tracciato Asse principale tipo 2".
			Console.WriteLine("tracciato " + nome.stringa + " tipo " + t.getTipoTracciato());
			for (IPiattaformaIterator_8 p = t.getPiattaformaIterator(); p.isValido(); p.next())
			{
				DatoMgd d = new DatoMgd((int)PIAT_DATO.PIAT_STRINGA);
				p.getDato(d);
				Console.WriteLine("piattaforma " + d.stringa);
			}
			// The rotation table of control points; its RecordChanged handler prints the "evento"
			// line that the test looks for.
			IDatiTable tab = t.getDatiTable((int)TIPOPUNTICONTROLLO.CP_ROTAZIONI);
			tab.RecordChanged += (s, e) => Console.WriteLine("evento " + e.Tipo + " " + e.Dato.reale);
			IEnumerator it = tab.GetEnumerator();
			// Only the first record of the table is read and changed.
			it.MoveNext();
			IDatiRecord r = (IDatiRecord)it.Current;
			DatoMgd q = new DatoMgd((int)Piattaforma.PENDENZATRASVERSALESX);
			// q carries both the code, in q.tipo, and the value, so the same DatoMgd can be
			// written back below.
			q.reale = Reale(r, q.tipo);
			// Argument 2 gives two decimals, so a slope of -2.5 prints as "-2.50".
			Console.WriteLine("pendenza " + r.getDescrizioneDato(q.tipo, (int)Desc.STRINGA_VALORE, 2));
			// -2.5 becomes -3.5, and setDato raises RecordChanged, printed as "evento 2 -3.5".
			q.reale -= 1;
			r.setDato(q);
		}

		/// <summary>
		/// Minimal IObjectIdMgd over a plain long: zero is the null id, and the unmanaged pointer
		/// is that same number.
		/// </summary>
		class Id : IObjectIdMgd
		{
			long n;
			public Id(long n) { this.n = n; }
			public long asInt64() { return n; }
			public bool isNull() { return n == 0; }
			public bool isValid() { return n != 0; }
			public void setFromInt64(long v) { n = v; }
			public IntPtr ToUnmanagedPtr() { return new IntPtr(n); }
			public void SetUnmanagedPtr(IntPtr p) { n = p.ToInt64(); }
		}

		/// <summary>Typed into the host: a new typical section takes a picked block as its central element.</summary>
		[CommandMethod("PROVASEZIONE")]
		public static void ProvaSezione()
		{
			ISezioneTipo sez = (ISezioneTipo)ICDFactory.getFactory(0).getObject(ICDObjectMgd.CdInterfaceTypes.OT_ICSEZIONETIPO);
			PromptEntityResult r = Application.DocumentManager.MdiActiveDocument.Editor.GetEntity("Blocco: ");
			// The picked entity's old id pointer is passed as a number. A pick that is not a block
			// makes setBlocco return null, as id 20 does in the test.
			ISezioneTipoBlocco b = sez.setBlocco(ISezioneTipo.TipoBlocco.CE, new Id(r.ObjectId.OldIdPtr.ToInt64()));
			if (b == null) { Console.WriteLine("nessun blocco"); return; }
			// Each vertex prints its name and its X to two decimals, for example "vertice P1
			// -3.75".
			foreach (IDatiRecord v in b.getICVertexGroup())
				Console.WriteLine("vertice " + v.getDescrizioneDato((int)AltriDati.NOME_VERTEX, (int)Desc.STRINGA_VALORE) + " " + v.getDescrizioneDato((int)Geometria.X_PUNTO, (int)Desc.STRINGA_VALORE, 2));
		}

		static string Host(string drawing, string input)
		{
			// The host runs under mono with the drawing as its argument and reads its commands
			// from standard input.
			ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(Dir, "cadhost.exe") + "\" \"" + drawing + "\"")
			{ UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
			using (Process host = Process.Start(psi))
			{
				host.StandardInput.Write(input);
				// Closing standard input marks the end of the script, so the host does not wait
				// for more input.
				host.StandardInput.Close();
				return CadHost.Output(host);
			}
		}

		[Fact]
		public void PickedAlignmentIsListedAndItsChangedValueIsSavedWithTheDrawing()
		{
			// A randomly named copy keeps SAVE from changing the shared example drawing.
			string copia = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".dwg");
			File.Copy(Esempio, copia);
			// The script runs the command, answers the prompt with id 20, saves the drawing and
			// quits.
			string prima = Host(copia, "PROVATRACCIATO\n20\nSAVE\nQUIT\n");
			Assert.Contains("tracciato Asse principale tipo 2", prima);
			// Carriage returns are removed so the two platform names can be matched as consecutive
			// lines.
			Assert.Contains("piattaforma Piattaforma C1\npiattaforma Piattaforma in curva\n", prima.Replace("\r", ""));
			Assert.Contains("pendenza -2.50", prima);
			Assert.Contains("evento 2 -3.5", prima);
			// A second run on the saved copy, this time without SAVE, reads the lowered slope
			// back, which shows the change was written to the drawing.
			Assert.Contains("pendenza -3.50", Host(copia, "PROVATRACCIATO\n20\nQUIT\n"));
			// An unknown id makes the host print "No entity 99."; the blank line ends the prompt
			// before QUIT.
			Assert.Contains("No entity 99.", Host(copia, "PROVATRACCIATO\n99\n\nQUIT\n"));
		}

		[Fact]
		public void SectionBlockGivesTheVerticesOfThePickedBlock()
		{
			// Id 11 is a block and lists its three vertices; id 20 is the alignment, so the second
			// run prints "nessun blocco".
			string output = Host(Esempio, "PROVASEZIONE\n11\nPROVASEZIONE\n20\nQUIT\n").Replace("\r", "");
			Assert.Contains("vertice P1 -3.75\nvertice P2 0.00\nvertice P3 3.75\n", output);
			Assert.Contains("nessun blocco", output);
		}

		[Fact]
		public void DefaultSettingsAreReadFromTheProductFolder()
		{
			string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			// The [ALTRO] section has a PROGETTO key too, so getting "PRG" shows the lookup stays
			// inside the requested section. Section and key also match regardless of case, and the
			// value comes back with its spaces trimmed.
			File.WriteAllText(Path.Combine(dir, "DEFAULTSETTINGS.INI"), "[ALTRO]\nPROGETTO=X\n[Layer]\n progetto = PRG \n");
			Assert.Equal("PRG", ICivilDesignMgd.getDefaultSettings("LAYER", "PROGETTO", dir + Path.DirectorySeparatorChar));
			// A key absent from the section gives an empty string.
			Assert.Equal("", ICivilDesignMgd.getDefaultSettings("LAYER", "TERRENO", dir));
			// A folder without the settings file also gives an empty string.
			Assert.Equal("", ICivilDesignMgd.getDefaultSettings("LAYER", "PROGETTO", Path.Combine(dir, "manca")));
		}

		[Fact]
		public void SectionEnvironmentListsTheCodesOfEachRequester()
		{
			ISezioneTipo sez = (ISezioneTipo)ICDFactory.getFactory(0).getObject(ICDObjectMgd.CdInterfaceTypes.OT_ICSEZIONETIPO);
			ISezioneTipoAmbiente amb = sez.getAmbienteVirtuale();
			ArrayList codici = new ArrayList();
			IParametri par = null;
			// getCodici fills codici and also hands back par. With CODICI_PARAMETRI it gives 4
			// codes, while par's own getAllCodici gives 6.
			amb.getCodici(codici, ref par, (int)ISezioneTipoAmbiente.GetCodici.CODICI_PARAMETRI);
			Assert.Equal(4, codici.Count);
			codici.Clear();
			par.getAllCodici(codici, ref par);
			Assert.Equal(6, codici.Count);
			codici.Clear();
			// The codes for the right slope start with the label "h ciglio dx [m]", while the
			// extended description of HCIGLIO_DX spells the name out with its unit.
			amb.getCodici(codici, ref par, (int)ISezioneTipoAmbiente.GetCodici.CODICI_SCARPATA_DX);
			Assert.Equal("h ciglio dx [m]", ((DatoMgd)codici[0]).stringa);
			Assert.Equal("Altezza del ciglio destro [m]", amb.getDescrizioneDato((int)Piattaforma.HCIGLIO_DX, (int)Desc.ESTESA_U_MISURA));
		}

		[Fact]
		public void SectionVertexLawIsReadIntoItsCodes()
		{
			ISezioneTipo sez = (ISezioneTipo)ICDFactory.getFactory(0).getObject(ICDObjectMgd.CdInterfaceTypes.OT_ICSEZIONETIPO);
			// With a null id setBlocco still returns a central block, and addNew gives a fresh
			// vertex record from its vertex group.
			IDatiRecord v = sez.setBlocco(ISezioneTipo.TipoBlocco.CE, null).getICVertexGroup().addNew();
			DatoMgd legge = new DatoMgd((int)AltriDati.LEGGE_VERTEX);
			// One law string sets several codes at once: XR and YR become flag bits in LEGGE, and
			// "3.5%" becomes YR_VALORE with intero PERC and reale 3.5.
			legge.stringa = "XR(P1;2)YR(P2;3.5%)";
			v.setDato(legge);
			DatoMgd d = new DatoMgd();
			v.getDato((int)LeggeEnum.LEGGE, d);
			Assert.Equal((int)(TipoLegge.LEGGE_XR | TipoLegge.LEGGE_YR), d.intero);
			v.getDato((int)LeggeEnum.YR_VALORE, d);
			// reale is multiplied by 10 and cut to an int, so 3.5 compares as 35 without a
			// floating-point tolerance.
			Assert.Equal(new[] { (int)Res.PERC, 35 }, new[] { d.intero, (int)(d.reale * 10) });
			// A new law replaces the old one. XR_NOME_PT no longer reads (result 0), the empty
			// distance between the semicolons gives VUOTO, and "-RD" gives mRD.
			legge.stringa = "PAD(P3;;-RD)";
			v.setDato(legge);
			Assert.Equal(0, v.getDato((int)LeggeEnum.XR_NOME_PT, d));
			v.getDato((int)LeggeEnum.PAD_DISTANZA, d);
			Assert.Equal((int)Res.VUOTO, d.intero);
			v.getDato((int)LeggeEnum.PAD_PENDENZA, d);
			Assert.Equal((int)Res.mRD, d.intero);
		}

		[Fact]
		public void TableRecordsAreAddedRemovedAndChangedWithTheirEvents()
		{
			IDatiTable tab = Carica().getDatiTable((int)TIPOPUNTICONTROLLO.CP_ROTAZIONI);
			ArrayList colonne = new ArrayList();
			IParametri par = null;
			// Returns 1, fills the column headings (the first is "Progr. [m]") and sets par, whose
			// permissions allow adding records.
			Assert.Equal(1, tab.getCodiciRecord(colonne, ref par, CDCommand.CM_DEFAULT));
			Assert.Equal("Progr. [m]", ((DatoMgd)colonne[0]).stringa);
			Assert.Equal(1, par.isAllowed((int)IParametri.ALLOWED.ADD_RECORD));
			ArrayList eventi = new ArrayList();
			tab.RecordAdded += (s, e) => eventi.Add("add");
			tab.RecordRemoved += (s, e) => eventi.Add("remove");
			tab.RecordChanged += (s, e) => eventi.Add("change " + e.Dato.reale);
			// The new record starts at chainage 420 in the example data, and RecordAdded fires
			// here.
			IDatiRecord nuovo = tab.addNew();
			Assert.Equal(420, Reale(nuovo, (int)Geometria.PROGRESSIVA));
			int n = 0;
			// n++ tests the old value, so the second record (n == 1) gets chainage 240. After the
			// loop n counts all 6 records, the new one included.
			foreach (IDatiRecord r in tab)
				if (n++ == 1)
				{
					DatoMgd d = new DatoMgd((int)Geometria.PROGRESSIVA);
					d.reale = 240;
					Assert.Equal(1, r.setDato(d));
				}
			Assert.Equal(6, n);
			// Removing the same record twice returns 1 and then 0, and only the first removal
			// raises RecordRemoved, as the event list shows.
			Assert.Equal(1, tab.Remove(nuovo));
			Assert.Equal(0, tab.Remove(nuovo));
			Assert.Equal(new[] { "add", "change 240", "remove" }, eventi.ToArray());
		}

		[Fact]
		public void ReadOnlyValueIsRefusedAndPlatformValueIsFoundByChainage()
		{
			ITracciato_0810 t = Carica();
			DatoMgd tipo = new DatoMgd((int)DatiTracciato.DATO_TIPO_TRACCIATO);
			// The alignment type is read-only: setDato returns 0 and getTipoTracciato still gives
			// 2.
			Assert.Equal(0, t.setDato(tipo, 1));
			Assert.Equal(2, t.getTipoTracciato());
			int res = 0;
			// Platform values are looked up by chainage: the slope is 7 at 350 and -2.5 at 100.
			Assert.Equal(7, t.getDato((int)Piattaforma.PENDENZATRASVERSALESX, 350, ref res).reale);
			Assert.Equal(-2.5, t.getDato((int)Piattaforma.PENDENZATRASVERSALESX, 100, ref res).reale);
			Assert.Equal("D.M. 5/11/2001", t.getNormativa(350).getDescrizioneDato((int)GENERALI_DATO.NOMENORMA, (int)Desc.STRINGA_VALORE));
			double prog = 0;
			// The point (1100, 510) gives chainage 100 through prog.
			Assert.Equal(1, t.getDatiSuPunto(new Point3DMgd { x = 1100, y = 510 }, ref prog));
			Assert.Equal(100, prog, 6);
			double vel = 0;
			// The speed at chainage 285 comes back through vel as 92.5.
			Assert.Equal(1, t.calcolaVelDaProg(ref vel, 285));
			Assert.Equal(92.5, vel, 6);
		}

		[Fact]
		public void NormListsTypesAndCopyIsIndependent()
		{
			Assert.Equal(2, INormaFactoryMgd.LeggiElencoNormeStradali().Count);
			Assert.Equal("RFI 1987", ((DatoMgd)INormaFactoryMgd.LeggiElencoNormeFerrovie()[0]).stringa);
			// ITADM2001 has 4 types; setTipo refuses 99 and accepts 7, whose STVELOCITAMINIMA is
			// 40.
			INormaMgd norma = (INormaMgd)INormaFactoryMgd.getFactory(0).getNorma((int)TIPONORMA.ITADM2001);
			Assert.Equal(4, norma.getLISTATIPI().Count);
			Assert.Equal(1, norma.isA((int)COSTANTI_IS_A.IS_POSSIBILE_SORPASSO));
			Assert.Equal(0, norma.setTipo(99));
			Assert.Equal(1, norma.setTipo(7));
			Assert.Equal(40, Reale(norma, (int)STDATO.STVELOCITAMINIMA));
			// A change to the copy raises the copy's DatoChanged once and leaves the original at
			// 40.
			INormaMgd copia = (INormaMgd)norma.getCopia();
			int eventi = 0;
			copia.DatoChanged += (s, e) => eventi++;
			DatoMgd v = new DatoMgd((int)STDATO.STVELOCITAMINIMA);
			v.reale = 50;
			Assert.Equal(1, copia.setDato(v));
			Assert.Equal(1, eventi);
			Assert.Equal(40, Reale(norma, (int)STDATO.STVELOCITAMINIMA));
			// STCODNORMA cannot be set, so setDato returns 0.
			Assert.Equal(0, norma.setDato(new DatoMgd((int)STDATO.STCODNORMA)));
		}

		[Fact]
		public void ProfileVerticesAreWalkedInsertedAndShifted()
		{
			// Only loads the drawing into the engine, so that the profile ids below exist.
			Carica();
			IProfiloMgd prof = (IProfiloMgd)IProfiloFactoryMgd.getFactory(IProfiloFactoryMgd.GENERALE).getProfilo(IProfiloFactoryMgd.RACCORDI);
			// Id 20 is the alignment, not a profile, so loading it fails; id 40 is the profile.
			Assert.Equal(0, prof.caricaDaId(20));
			Assert.Equal(1, prof.caricaDaId(40));
			// getCopia gives a second iterator, so moving secondo to the second vertex leaves v on
			// the first.
			IVerticeMgd v = prof.getPrimoVertice(), secondo = v.getCopia();
			secondo.Next();
			// The vertex goes in before secondo, so 2090 lands between the first vertex (2000) and
			// the next one (2180). Passing null as the position appends 2700 at the end.
			Assert.Equal(1, prof.inserisciVertice(secondo, new Punto3dMgd { X = 2090, Y = 105 }));
			Assert.Equal(1, prof.inserisciVertice(null, new Punto3dMgd { X = 2700, Y = 110 }));
			// Every vertex shifts by 10 in X only, so 2000,102 becomes 2010,102 and the inserted
			// 2090,105 becomes 2100,105; R marks a vertex with a circular curve.
			Assert.Equal(1, prof.trasla(new Punto3dMgd { X = 10 }));
			StringBuilder vertici = new StringBuilder();
			for (; v.IsValido(); v.Next())
			{
				DatoMgd d = new DatoMgd((int)COSTANTI.VERTICE);
				prof.getDato(v, d);
				vertici.Append(d.punto.X + "," + d.punto.Y + (v.hasRaccordo((int)COSTANTI.RACCORDO_CIRCOLARE) ? "R " : " "));
			}
			Assert.Equal("2010,102 2100,105 2190,109.2R 2430,104.4R 2610,108 2710,110 ", vertici.ToString());
			// disegna creates a drawing object with a new id instead of overwriting profile 40.
			long nuovo = prof.disegna("PROGETTO");
			Assert.NotEqual(40, nuovo);
			IProfiloMgd disegnato = (IProfiloMgd)IProfiloFactoryMgd.getFactory(IProfiloFactoryMgd.GENERALE).getProfilo(IProfiloFactoryMgd.RACCORDI), originale = disegnato.getCopia();
			Assert.Equal(1, disegnato.caricaDaId(nuovo));
			// Profile 40, reloaded, still starts at X 2000, so the in-memory edits were not
			// written to it.
			Assert.Equal(1, originale.caricaDaId(40));
			DatoMgd primo = new DatoMgd((int)COSTANTI.VERTICE);
			originale.getDato(originale.getPrimoVertice(), primo);
			Assert.Equal(2000, primo.punto.X);
			Assert.Equal("Norma stradale generale", prof.getNorma().getDescrizioneDato((int)GENERALI_DATO.NOMENORMA, (int)Desc.STRINGA_VALORE));
		}

		[Fact]
		public void CurvesMadeParabolicKeepTheirRadiusUnderTheParabolicCode()
		{
			Carica();
			IProfiloMgd prof = (IProfiloMgd)IProfiloFactoryMgd.getFactory(IProfiloFactoryMgd.GENERALE).getProfilo(IProfiloFactoryMgd.RACCORDI);
			prof.caricaDaId(40);
			// Both curves in the profile change type, so the count is 2. The second vertex's
			// radius of 2500 is then read under RAGGIO_OSCULATORE.
			Assert.Equal(2, prof.cambiaTipoTuttiRaccordi((int)COSTANTI.RACCORDO_PARABOLICO));
			IVerticeMgd v = prof.getPrimoVertice();
			v.Next();
			DatoMgd r = new DatoMgd((int)COSTANTI.RAGGIO_OSCULATORE);
			prof.getDato(v, r);
			Assert.Equal(2500, r.reale);
		}

		[Fact]
		public void TitleBlockIsLoadedWithItsAlignment()
		{
			Carica();
			IGestioneOggettoMgd cart = (IGestioneOggettoMgd)IGestioneOggettoFactoryMgd.getFactory(IGestioneOggettoFactoryMgd.CARTIGLIO).getGestioneOggetto(IGestioneOggettoFactoryMgd.CARTIGLIO);
			// A new title block has no object yet, so it is not valid.
			Assert.False(cart.isValido());
			// Id 40 is a profile and fails the type check; id 30 is the title block.
			Assert.Equal(0, cart.caricaDaId(40));
			Assert.Equal(1, cart.caricaDaId(30));
			Assert.Equal((int)K.CD_RR, cart.getTipoCartiglio());
			Assert.Equal(2000, cart.getOrigine().X);
			Assert.Equal(600, cart.getProgressivaFinale());
			// The linked alignment is loaded by its id and reports type 2, like Carica's
			// alignment.
			Assert.Equal(2, cart.getTracciatoAssociato().getTipoTracciato());
		}

		[Fact]
		public void ChartSeriesGivesItsPointsByIndex()
		{
			ArrayList proc = new ArrayList();
			// The first data item of the speed diagram procedure is a serie of 5 points.
			Assert.Equal(1, Carica().getIProcedures((int)ProcedureCode.DiagramVel, proc, 1, new StringBuilder()));
			ICDObjectMgd serie = (ICDObjectMgd)((IProcedure)proc[0]).getData()[0];
			DatoMgd d = new DatoMgd();
			serie.getDato((int)SERIE_DATA.DATA_COUNT, d);
			Assert.Equal(5, d.intero);
			// The point index goes in through d.intero. Index 2 has Y 85, and index 5, one past
			// the last, makes getDato return 0.
			d.intero = 2;
			serie.getDato((int)SERIE_DATA.DATA_POINT_X, d);
			serie.getDato((int)SERIE_DATA.DATA_POINT_Y, d);
			Assert.Equal(85, d.reale);
			d.intero = 5;
			Assert.Equal(0, serie.getDato((int)SERIE_DATA.DATA_POINT_X, d));
			// A fresh serie holds exactly the one point added to it.
			ISerie nuova = ISerieFactoryMgd.getFactory(0).getSerie();
			nuova.AddDataPoint(IDataPointFactoryMgd.getFactory(0).getDataPoint());
			Assert.Single(nuova.getData());
		}
	}
}
