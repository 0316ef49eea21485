/*
 * Lets the user pick an alignment and, for road alignments only, shows a modal dialog of
 * parameter, regulation and table tabs with a two-band chart. Table, grid and panel events are
 * forwarded to the alignment's gestisciEvento, and add, change and remove events also redraw the
 * chart. Each redraw first releases the procedure objects held by the previous draw. When a point
 * must be picked in the drawing, the dialog is hidden and the main window enabled, then both are
 * restored. After the dialog closes, the drawing is refreshed only on OK, and the alignment and
 * both procedure lists are released.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Text;
using Quatania.CD.CAD;
using Quatania.CDOC;
using Quatania.CDTranslatorMgd;
using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd.DatiTable;
using Quatania.CDGeomMgd.Tracciato;
using Quatania.CADInterfaceMgd;
using Quatania.CADFactoryMgd;
using Quatania.CDChart;
using Quatania.CDChartControl;
using Quatania.GenericForms;
using Quatania.PaletteNormativaTracciato;
using Quatania.CDGeomMgd.Serie;


namespace Quatania.calcRot
{	
	public class calcRotCommand 
	{
		/// <summary>
		/// Only set by the constructor; the event handlers test it for null before forwarding
		/// anything.
		/// </summary>
		private ITracciato_0810 tracciato = null;
		private CalcRotForm cdForm = null;

		/// <summary>
		/// Used with EnableWindow to hand input back to the process main window while the dialog is
		/// hidden for a point pick.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll")]
		static extern IntPtr SetActiveWindow(IntPtr hwnd);

		[System.Runtime.InteropServices.DllImport("user32.dll")]
		public static extern bool EnableWindow(IntPtr HWnd, bool Enabled);

		/// <summary>
		/// The whole command runs inside the constructor, so creating the instance runs it to
		/// completion; the instance is not kept.
		/// </summary>
		public static void Start()
		{
			calcRotCommand calcrotCmd = new calcRotCommand();
		}

		/// <summary>
		/// Filled by drawChart through getIProcedures; delProcs releases every entry and clears the
		/// list before each redraw and after the dialog closes.
		/// </summary>
		private ArrayList calcRotProcsAndPlan = new ArrayList();
		private ArrayList calcRotProcsCigli = new ArrayList();
		private IDizionarioMgd _diz = IDizionarioFactoryMgd.getFactory().getDizionario("calcrot.dll");

		public calcRotCommand()
		{
			// On a null result the constructor falls through to the else branch and returns
			// without building a form.
			tracciato = ITracciatoFactoryMgd.getFactory( ).selezionaTracciato(_diz.TrMsg("Seleziona tracciato: "), 1, 1);

			if( tracciato != null )
			{
				// Any other alignment type shows a message and returns before the form exists, so
				// no tab or chart is built.
				if (tracciato.getTipoTracciato () != (int)TipoTracciato.TIPO_TRACCIATO_STRADALE)
				{
					MessageBox.Show(_diz.TrMsg("Il tracciato non e' di tipo stradale"));
					return;
				}
				
				cdForm = new CalcRotForm(tracciato, this);

				IDatiTable         ptrTable = null;
				TabPage            Tp;
				int                iSoffice = 0;
				bool               bTabAdd;
				CDGridControl      cdGrigliaTabella = null;
               	
				CalcRotParameters CalcrotParams = null;
				PanelNormativa NormativaControl = null;

				// Twelve tab slots: slot 0 is the general parameters, slot 2 the regulation panel
				// and the rest data tables; the first switch fetches content, the second sets the
				// title, the third adds controls and hooks events.
				for( iSoffice = 0; iSoffice < 12 ; iSoffice++ ) 
				{
					Tp = new TabPage();
					bTabAdd = true;
					switch( iSoffice ) 
					{ 
						case 0: 
							CalcrotParams = new CalcRotParameters(tracciato);
							CalcrotParams.Dock = (DockStyle.Fill);
							break;
						case 1: 
							ptrTable = tracciato.getDatiTable(cdCalcRotTypes.ROTABAND);
							break;
						case 2:					
							NormativaControl = new PanelNormativa(tracciato.getTipoTracciato());
							break;
						case 3:
							ptrTable = tracciato.getDatiTable( cdCalcRotTypes.CALCROT );
							break;
						case 4:
							ptrTable = tracciato.getDatiTable( cdCalcRotTypes.CALCROT_FASI );
							break;
						case 5:
							ptrTable = tracciato.getDatiTable( cdCalcRotTypes.ROTAPLAT );
							break;
						case 6:
							ptrTable = tracciato.getDatiTable( cdCalcRotTypes.CALCROT_PEND );
							break;
						case 7:
							ptrTable = tracciato.getDatiTable( cdCalcRotTypes.CALCROT_PROFILO );
							break;
						case 8:
							ptrTable = tracciato.getDatiTable( cdCalcRotTypes.CALCROT_COEFF );
							break;
						case 9:
							ptrTable = tracciato.getDatiTable( cdCalcRotTypes.CALCROT_TRANSITORIA_EST );
							break;
						case 10:
							ptrTable = tracciato.getDatiTable( cdCalcRotTypes.CALCROT_TRANSITORIA_DEP_EST );
							break;
						case 11:
							ptrTable = tracciato.getDatiTable( cdCalcRotTypes.CALCROT_TRANSITORIA_UTILIZZATA );
							break;
					}

					switch( iSoffice ) 
					{
						case 0: 
							Tp.Text = this._diz.TrMsg("DATI GENERALI");
							break;
						case 2: 
							Tp.Text = (NormativaControl.Name);
							break;
						case 1: 
						case 3: 
						case 4: 
						case 5: 
						case 6: 
						case 7: 
						case 8: 
						case 9: 
						case 10: 
						case 11: 
							// Tabs 1 and 3 to 11 take their title from the table; a null table
							// leaves the title empty.
							Tp.Text = (ptrTable != null ? ptrTable.getDescrizioneTipo() : "");
							break;
					}
		
					switch( iSoffice ) 
					{ 
						case 0: 
							Tp.Controls.Add(CalcrotParams);
							break;
						case 2:
							NormativaControl.aggiorna(tracciato);
							NormativaControl.PiattaformaAdded += new NormativaCtrl.PiattaformaEventHandler(tracciato_data_Added);
							NormativaControl.PiattaformaChanged += new NormativaCtrl.PiattaformaEventHandler(tracciato_data_Changed);
							NormativaControl.PiattaformaRemoved += new NormativaCtrl.PiattaformaEventHandler(tracciato_data_Removed);
							NormativaControl.NormaChanged += new EventHandler(this.normativa_NormaChanged);
							NormativaControl.ProgPiattaformaButtonClick += new PanelNormativa.ProgPiattaformaButtonClickEventHandler(this.normativa_ProgPiattaformaButtonClick);
							Tp.Controls.Add( NormativaControl );
							NormativaControl.Dock   = (DockStyle.Fill);
							NormativaControl.Anchor = AnchorStyles.Top | AnchorStyles.Left;
							break;
						case 1: 
						case 3: 
						case 4:
						case 5: 
						case 6: 
						case 7: 
						case 8:
						case 9:
						case 10:
						case 11:
							if( ptrTable != null ) 
							{
								// Slots 1 and 3 to 6 always get a grid; slots 7 to 11 get one only
								// when isEmpty returns 0, otherwise the tab is dropped, e.g. slot
								// 9 with isEmpty 1 sets bTabAdd false. A null table keeps bTabAdd
								// true, so an empty tab with an empty title is still added.
								if( (ptrTable.isEmpty() == 0 && iSoffice > 6) || iSoffice < 7 )
								{
									cdGrigliaTabella  = new CDGridControl(ptrTable, cdCmd.cdTopoCmdAsCmd.TRACCIATO_SELECT_POL);
									cdGrigliaTabella.Dock   = (DockStyle.Fill);
									// Record events go to the alignment and redraw the chart,
									// while the grid's start and end edit events are only
									// forwarded.
									ptrTable.RecordRemoved += new DatiTableEventHandler(tracciato_data_Removed);
									ptrTable.RecordChanged += new DatiTableEventHandler(tracciato_data_Changed);
									ptrTable.RecordAdded   += new DatiTableEventHandler(tracciato_data_Added);
									cdGrigliaTabella.CDGridControlInitChange    += new DatiTableEventHandler(gridControl_CDGridControlInitChange);
									cdGrigliaTabella.CDGridControlEndChange     += new DatiTableEventHandler(gridControl_CDGridControlEndChange);
									cdGrigliaTabella.CDGridControlCurrentRowChanged += new DatiTableEventHandler(gridControl_CDGridControlCurrentRowChanged);
									cdGrigliaTabella.CDGridControlCurrentProgToChange    += new DatiTableEventHandler(gridControl_CDGridControlCurrentProgToChange);
									Tp.Controls.Add( cdGrigliaTabella );
								}
								else
								{
									bTabAdd = false;
								}
							}
							break;
					}
					
					if(bTabAdd)
					{
						cdForm.addTab( Tp );
					}
				}

				// The chart is drawn once before the dialog opens so it already shows data on
				// first display.
				cdForm.cdChartControl1.ChartMouseClick += new CDChartControl.CDChartControl.ChartMouseClickHandler( cdChartControl1_ChartMouseClick );
				drawChart( );

				// Blocks until the dialog closes; all interaction in between happens through the
				// handlers hooked above.
				DialogResult dr = cdForm.ShowDialog();
               	
				if (dr == DialogResult.OK)
				{
					tracciato.aggiornaDisegno();
					tracciato.aggiornaDisegnoAltro((long)cdTopoTypes.ACTIVESECTION , CDDatiTable.TRACCIATO.ENTI.GEOMETRIA ,
						cdCmd.cdTopoCmdAsInt.TRACCIATO_SELECT_POL);
				}

				// Runs on every close, OK or not, releasing the alignment and both procedure
				// lists.
				tracciato.liberaPtr();
				this.delProcs(this.calcRotProcsAndPlan);
				this.delProcs(this.calcRotProcsCigli);
			}
			else
			{
				return ;
			}

		}
		
		/// <summary>
		/// Hides the dialog and enables the main window so the user can pick in the drawing; e.Pnt
		/// receives the point when GetPoint returns nonzero and null otherwise. This factory uses
		/// the default CadType.
		/// </summary>
		private void normativa_ProgPiattaformaButtonClick(object sender, PanelNormativa.ProgPiattaformaButtonClickEventArgs e)
		{
			//restituisce la progiva di un nuovo punto
			this._EnableMainWindow(true);
			this._SetActiveMainWindow();
			this.cdForm.Visible = (false);
		
			CADFactoryClass p = CADFactoryClass.GetFactory(default(CadType));
			IPoint3DMgd p1 = p.GetNewCADPoint3D();
		
			int r = p.GetGeneralUtils().GetPoint(null, e.Msg, p1);
			e.Pnt = (r != 0) ? p1 : null;
		
			this.cdForm.Visible = (true);
			// Disables the main window again so only the dialog takes input.
			this._EnableMainWindow(false);
		}
        
		/// <summary>
		/// Each non-null entry is released through ICDObjectMgd; the list is then cleared, so
		/// calling again on the same list does nothing.
		/// </summary>
		public void delProcs(ArrayList procedures) 
		{
			foreach( IProcedure IProc in procedures)
			{
				if(IProc != null)
					((ICDObjectMgd)IProc).liberaPtr();
			}
			procedures.Clear();
		}

		/// <summary>
		/// Selects the grid row whose chain interval holds the clicked position: row i matches when
		/// the start chain of row i-1 is at most the position and that of row i at least it. With
		/// starts 0, 100 and 250 and a click at 180, i=1 fails and i=2 matches, so row 2 is
		/// selected. A click before the second row's start or after the last row's start selects
		/// nothing.
		/// </summary>
		private void cdChartControl1_ChartMouseClick(object sender, CDChartEventArgs e)
		{
			TabPage Tp = cdForm.TabControl1.TabPages[cdForm.TabControl1.SelectedIndex ];
			foreach( Control ctrl in Tp.Controls ) 
			{
				if (ctrl.GetType() == typeof(CDGridControl))
				{
					bool Found = false;
					// Starts at 1 because each test pairs a row with the one before it.
					int i = 1;
					while(!Found && i < ((CDGridControl)ctrl).ArrayRows.Count)
					{
						DatoMgd  iniprog = new DatoMgd();
						DatoMgd  finprog = new DatoMgd();

						// The low bit of getDato's result is tested before each value is used; a
						// pair that fails is skipped and the search moves on.
						if((((IDatiRecord)((CDGridControl)ctrl).ArrayRows[i]).getDato(CDDatiTable.TRACCIATO.CALCOLO_ROTAZIONE.PROGRESSIVA_INIZIO,iniprog) & 1) == 1 &&
							(((IDatiRecord)((CDGridControl)ctrl).ArrayRows[i-1]).getDato(CDDatiTable.TRACCIATO.CALCOLO_ROTAZIONE.PROGRESSIVA_INIZIO, finprog) & 1) == 1 &&
							e.Position >= finprog.reale && e.Position <= iniprog.reale)
						{
							Found = true;
							((CDGridControl)ctrl).setCurrentRecord(((IDatiRecord)((CDGridControl)ctrl).ArrayRows[i]));
						}

						if(!Found)
							i++;

					}
				}
			}
			return;
		}

		/// <summary>
		/// Forwards a regulation change with OP_OTHER; unlike the record handlers it does not
		/// redraw the chart.
		/// </summary>
		private void normativa_NormaChanged(object sender, System.EventArgs e)
		{	
			if( tracciato == null ) return ;
			tracciato.gestisciEvento(cdCmd.cdTopoCmdAsInt.TRACCIATO_SELECT_POL,DatiTableEventTypes.OP_OTHER,e);
		}

		/// <summary>
		/// The three record handlers differ only in the operation code passed to gestisciEvento,
		/// and each then redraws the chart.
		/// </summary>
		private void tracciato_data_Removed(object sender, DatiTableEventArgs args)
		{
			if( tracciato == null ) return ;
			tracciato.gestisciEvento(cdCmd.cdTopoCmdAsInt.TRACCIATO_SELECT_POL,DatiTableEventTypes.OP_DELETE,args);
			this.drawChart();
		}
		
		private void tracciato_data_Changed(object sender, DatiTableEventArgs args)
		{
			if( tracciato == null ) return ;
			tracciato.gestisciEvento(cdCmd.cdTopoCmdAsInt.TRACCIATO_SELECT_POL,DatiTableEventTypes.OP_CHANGE,args);
			this.drawChart();
		}
		
		private void tracciato_data_Added(object sender, DatiTableEventArgs args)
		{
			if( tracciato == null ) return ;
			tracciato.gestisciEvento(cdCmd.cdTopoCmdAsInt.TRACCIATO_SELECT_POL,DatiTableEventTypes.OP_NEW,args);
			this.drawChart();

		}

		/// <summary>
		/// Start and end of an edit are forwarded without a redraw; the redraw comes from the
		/// record events.
		/// </summary>
		private void gridControl_CDGridControlInitChange(object sender, DatiTableEventArgs args)
		{
			if( tracciato == null ) return ;
			tracciato.gestisciEvento(cdCmd.cdTopoCmdAsInt.TRACCIATO_SELECT_POL,DatiTableEventTypes.OP_STARTCHANGE ,args);
		}

		private void gridControl_CDGridControlEndChange(object sender, DatiTableEventArgs args)
		{
			if( tracciato == null ) return ;
			tracciato.gestisciEvento(cdCmd.cdTopoCmdAsInt.TRACCIATO_SELECT_POL, DatiTableEventTypes.OP_ENDCHANGE, args);
		}

		/// <summary>
		/// Returns the record's start chain, or -9999 when the record is null or the low bit of
		/// getDato's result is clear; callers test for -9999 to skip.
		/// </summary>
		private double getProgressiva(IDatiRecord CurrentRecord)
		{
			if (CurrentRecord != null)
			{
				DatoMgd dato = new DatoMgd();
				int Ret = CurrentRecord.getDato(CDDatiTable.TRACCIATO.CALCOLO_ROTAZIONE.PROGRESSIVA_INIZIO, dato);

				if ((Ret & 1) == 1)
					return(dato.reale);
				else
					return(-9999);
			}
			else
				return(-9999);
			
		}

		/// <summary>
		/// Sets the chart's reference chain and, when prog falls outside the visible window, moves
		/// only the near edge one window width past it, clamped to the alignment's start or end.
		/// With a window 200 to 500 (dist 300) and prog 150, the start becomes -150 and, if the
		/// alignment starts at 0, is clamped to 0, leaving 0 to 500.
		/// </summary>
		public void setCdChartControl1Prog(double prog)
		{
			cdForm.cdChartControl1.SetRefProg(prog);
			double dist = cdForm.cdChartControl1.GetEndProg() - cdForm.cdChartControl1.GetIniProg();
			DatoMgd dato = new DatoMgd();
			dato.tipo = cdTopoDataTypes.CD_INIZIO_PROGRESSIVE;
			// If either limit of the alignment cannot be read, the method returns after SetRefProg
			// but without Refresh.
			if((tracciato.getDato(dato) & 1) != 1)
				return;
			double progin = dato.reale;
			dato.tipo = cdTopoDataTypes.CD_FINE_PROGRESSIVE;
			if((tracciato.getDato(dato) & 1) != 1)
				return;
			double progfin = dato.reale;
			if(prog < cdForm.cdChartControl1.GetIniProg())
			{
				cdForm.cdChartControl1.SetIniProg(prog - dist);
				if(cdForm.cdChartControl1.GetIniProg() <= progin)
					cdForm.cdChartControl1.SetIniProg(progin);
			}
			else if(prog > cdForm.cdChartControl1.GetEndProg())
			{
				cdForm.cdChartControl1.SetEndProg(prog + dist);
				if(cdForm.cdChartControl1.GetEndProg() >= progfin)
					cdForm.cdChartControl1.SetEndProg(progfin);
			}
			cdForm.cdChartControl1.Refresh();
		}

		private void gridControl_CDGridControlCurrentRowChanged(object sender, DatiTableEventArgs args)
		{
			// Rows without a readable start chain leave the chart as it is.
			double prog = getProgressiva(args.Record);
			if(prog != -9999)
				setCdChartControl1Prog(prog);
		}

		/// <summary>
		/// Picks a point in the drawing and writes its chain on the alignment into the edited
		/// value. The value is written only when GetPoint reports a picked point.
		/// </summary>
		private void gridControl_CDGridControlCurrentProgToChange(object sender, DatiTableEventArgs _args)
		{
			// Enabling and activating the main window before hiding the dialog lets the pick take
			// input in the drawing.
			this._EnableMainWindow(true);
			this._SetActiveMainWindow();
			this.cdForm.Visible = (false);
		
			// Here the CAD factory type is read from the dictionary state, not taken as the
			// default.
			CADFactoryClass p = CADFactoryClass.GetFactory((CadType)_diz.getStateInfo(CDMSG.CDCADTYPE));
			IPoint3DMgd p1 = p.GetNewCADPoint3D();
		
			int r = p.GetGeneralUtils().GetPoint(null, _diz.TrMsg("Seleziona punto: "), p1);
		
			if (r != 0)
			{
				double _prog = 0;

				// _prog starts at 0 and is filled by reference from the picked point.
				tracciato.getDatiSuPunto(p1, ref _prog);
		
				_args.Dato.reale = _prog;
			}
			this.cdForm.Visible = (true);
			this._EnableMainWindow(false);
		}

		public void drawChart()
		{
		    // Releases and clears the procedures held by the last draw before the lists are filled
		    // again.
		    this.delProcs(this.calcRotProcsAndPlan);
		    this.delProcs(this.calcRotProcsCigli);
		       	
		    cdForm.cdChartControl1.ToolTip = (true);
		    cdForm.cdChartControl1.DrawLegend = (true);
		    ChartDataType cdData = new ChartDataType();
		    Quatania.CDChart.StyleFactoryClass cdStyleFactory = Quatania.CDChart.StyleFactoryClass.GetFactory();
		    IStyle cdStyle = cdStyleFactory.GetStyle();
		    BandFactoryClass cdBandFactory = new BandFactoryClass();
		               	
		    // The same cdData is reset before each SetDato call and shared by the style and both
		    // bands.
		    cdData.Type = 2;
		    cdData.RealVal = 10;
		    cdStyle.SetDato(cdData);

		               	System.Text.StringBuilder o = new StringBuilder();

		    // First band, at position 1 with depth 50, shows the first procedure of the plan list.
		    IBand pBand = cdBandFactory.GetBand();
		    cdData.Type = (int)ChartDataTypeConst.BAND_DEPTH;
		    cdData.RealVal = 50;
		    pBand.SetDato(cdData);

		    cdData.Type = (int)ChartDataTypeConst.BAND_POSITION;
		    cdData.IntVal = 1;
		    pBand.SetDato(cdData);

		    cdData.Type = (int)ChartDataTypeConst.BAND_TITLE;
		    cdData.Text = (_diz.TrMsg("And.plan"));
		    pBand.SetDato(cdData);

		    Quatania.CDChart.ChartProcedureFactoryClass cdPFactory = new ChartProcedureFactoryClass();

		    ChartProcedure pProc = cdPFactory.GetProcedure("AND.PLANIMETRICO", "");
		               	
		    pBand.SetProcedure(pProc);
		                     	
		    Quatania.CDChart.Legend pCDLegend_1 = new Quatania.CDChart.Legend(_diz.TrMsg("And.plan"));
		               	
		    pBand.SetLegend(pCDLegend_1);

		    // The form's labels flag picks between the described and undescribed subtype; the same
		    // choice is made for the second band.
		    if(cdForm.cdChartControlLabels == true)
		        pProc.ChartSubType = CDChartSubType.Desc;
		    else
		        pProc.ChartSubType = CDChartSubType.No_desc;

		    tracciato.getIProcedures(CDDatiTable.TRACCIATO.ENTI.ROTAZIONE_CALCOLO_PLANIMETRICO, this.calcRotProcsAndPlan, 1, o);

		    // With an empty list the band keeps a procedure without an IProc.
		    if(calcRotProcsAndPlan.Count > 0)
		        pProc.IProc = ((IProcedure) (calcRotProcsAndPlan[0]));
		    cdStyle.SetBand(pBand);

		    // Second band, at position 2 with the same depth, is built the same way from the edge
		    // list.
		    IBand pBand1 = cdBandFactory.GetBand();
		    cdData.Type = (int)ChartDataTypeConst.BAND_DEPTH;
		    cdData.RealVal = 50;
		    pBand1.SetDato(cdData);
		               	
		    cdData.Type = (int)ChartDataTypeConst.BAND_POSITION;
		    cdData.IntVal = 2;
		    pBand1.SetDato(cdData);

		    cdData.Type = (int)ChartDataTypeConst.BAND_TITLE;
		    cdData.Text = (_diz.TrMsg("Cigli"));
		    pBand1.SetDato(cdData);

		    ChartProcedure pProc1 = cdPFactory.GetProcedure("AND.CIGLI PEND", "");
		               	
		    pBand1.SetProcedure(pProc1);

		    Quatania.CDChart.Legend pCDLegend2 = new Quatania.CDChart.Legend(_diz.TrMsg("Cigli"));

		    pBand1.SetLegend(pCDLegend2);

		    if(cdForm.cdChartControlLabels == true)
		        pProc1.ChartSubType = CDChartSubType.Desc;
		    else
		        pProc1.ChartSubType = CDChartSubType.No_desc;

		    tracciato.getIProcedures( CDDatiTable.TRACCIATO.ENTI.ROTAZIONE_CALCOLO_PENDENZE_CIGLI ,
		        this.calcRotProcsCigli, 1, o);

		    if(calcRotProcsCigli.Count > 0)
		        pProc1.IProc = ((IProcedure) (calcRotProcsCigli[0]));

		    cdStyle.SetBand(pBand1);

		    // The chart shows the new bands only once the finished style is assigned.
		    cdForm.cdChartControl1.Style = (cdStyle);

		    cdForm.cdChartControl1.SetChartScale(1);
		}
		
		/// <summary>
		/// Both helpers act on the main window handle of the current process.
		/// </summary>
		private void _SetActiveMainWindow()
		{
			IntPtr mainHandle = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;
			SetActiveWindow( mainHandle );
		}

		private void _EnableMainWindow(bool enable)
		{
			IntPtr mainHandle = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;
			EnableWindow( mainHandle, enable );
		}
	}
}
