/*
 * Edits the vertex laws of a parametric cross-section built from a central block and left and
 * right margin blocks picked in the CAD drawing. A picked block is attached to the shared section
 * object, and its vertex table is bound to the grid on the matching tab. The vertex names from all
 * three tables fill every vertex combo of the law editors. Selecting a grid row loads that
 * record's law into the editor of its kind under the _isSetting guard, while edits in an editor or
 * in the law combo write a law string back into the current record. Record and parameter changes
 * recompute and redraw the section in its virtual environment and refresh the message box. The
 * host has to call OnSetFocusToMainWindow for a pending pick to run, and liberaUnmanagedPtr to
 * release the section and the dictionary.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Quatania.CDGeomMgd.Sezione;
using Quatania.CDGeomMgd;
using Quatania.CDTranslatorMgd;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using System.Collections;
using Quatania.CDGeomMgd.DatiTable;
using System.Threading;
using System.Globalization;
using Quatania.ProjectManager;
using Quatania.GenericForms;

namespace Quatania.SezioniParametriche
{
    public partial class LeggiParametricheControl : UserControl
    {
        /// <summary>
        /// Dictionary loaded in the constructor; every visible text, tooltip and message goes
        /// through its TrMsg, and liberaUnmanagedPtr unloads it.
        /// </summary>
        IDizionarioMgd _diz;
        /// <summary>
        /// AutoCAD factory that caricaBloccoSezione uses to get the entity utilities, an empty
        /// object id and a point for the pick.
        /// </summary>
        CADFactoryClass _CADFactory;

        /// <summary>
        /// Shared section object: each picked block is attached through setBlocco, and the object
        /// computes, draws and reports errors for the whole section in its virtual environment.
        /// </summary>
        ISezioneTipo _sezioneTipo;
        ISezioneTipoBlocco _elCentrale = null; //sezioneTipoBlocco su cui sto operando
        /// <summary>
        /// Margin blocks set by caricaBloccoSezione from the elMargSx and elMargDx tabs; each stays
        /// null until it has been picked.
        /// </summary>
        ISezioneTipoBlocco _elMarginaleSx = null;
        ISezioneTipoBlocco _elMarginaleDx = null;
        /// <summary>
        /// Block of the selected section tab, reassigned by changeCurrentTabSezione;
        /// toolStripButtonSalva_Click saves only this block.
        /// </summary>
        ISezioneTipoBlocco _currentBlocco = null;

        /// <summary>
        /// Virtual environment returned by the section, fetched again by caricaTabParametri each
        /// time a block loads or a law changes.
        /// </summary>
        ISezioneTipoAmbiente _ambienteSezioneTipo = null;
        
        /// <summary>
        /// Three dictionary controls that show the same environment object on the Parametri,
        /// Terreno Sx and Terreno Dx tabs.
        /// </summary>
        CDDictionaryControl _ambienteParametriCtrl = null;
        CDDictionaryControl _ambienteTerrSxCtrl = null;
        CDDictionaryControl _ambienteTerrDxCtrl = null;
        /// <summary>
        /// Dictionary control of the selected parameter tab, set by
        /// tabControlParametri_SelectedIndexChanged.
        /// </summary>
        CDDictionaryControl _currentAmbienteCtrl = null;
        
        /// <summary>
        /// Vertex tables of the three blocks from getICVertexGroup; getListaVertici skips any that
        /// are still null.
        /// </summary>
        IDatiTable _elCentraleTable = null;
        IDatiTable _elMarginaleSxTable = null;
        IDatiTable _elMarginaleDxTable = null;
        /// <summary>
        /// Chosen together with _currentBlocco and _currentGridBlocco in changeCurrentTabSezione,
        /// so all three refer to the same tab.
        /// </summary>
        IDatiTable _currentTable = null; //table su cui sto operando

        /// <summary>
        /// Grids created once in the constructor and kept for the control's lifetime; each is the
        /// only child of its tab page.
        /// </summary>
        CDGridControl _elMarginaleSxCtrl = null;
        CDGridControl _elCentraleCtrl = null;
        CDGridControl _elMarginaleDxCtrl = null;
        /// <summary>
        /// Grid of the selected section tab; tabSezione_OnRecordChanged refreshes its current row
        /// after a law change.
        /// </summary>
        CDGridControl _currentGridBlocco;

        /// <summary>
        /// One editor per law kind; toolStripComboBoxLeggi_SelectedIndexChanged places exactly one
        /// of them in panelDisegnoLegge at a time.
        /// </summary>
        XYControl _xyCtrl;
        PADControl _padCtrl;
        PPADControl _ppadCtrl;
        P2PControl _p2pCtrl;
        POPControl _popCtrl;
        ETControl _etCtrl;
        VControl _vCtrl;
        /// <summary>
        /// Record of the selected grid row: setLeggeCtrl reads from it and
        /// tabControlSezione_aggiornaLegge writes to it.
        /// </summary>
        IDatiRecord _currentRecord;

        /// <summary>
        /// True while setLeggeCtrl fills the editors from a record, so the change events raised by
        /// those assignments do not write a law back into the record being read.
        /// </summary>
        private bool _isSetting = false;

        /// <summary>
        /// Raised by OnSetFocusToMainWindow after any pending block pick has run.
        /// </summary>
        public event EventHandler SetFocusToMainWindow;
        /// <summary>
        /// Raised by OnUpdateScreen after the section has been drawn in the virtual environment.
        /// </summary>
        public event EventHandler UpdateScreen;

        /// <summary>
        /// Set by the select button and cleared after the pick; OnSetFocusToMainWindow starts a
        /// pick only while this is true.
        /// </summary>
        private bool _selectButtonPressed;

        public LeggiParametricheControl()
        {
            // The designer controls must exist before traduciStringhe reads their texts and before
            // the grids and dictionary controls are added to the tab pages.
            InitializeComponent();

            //load translation file
            _diz = IDizionarioFactoryMgd.getFactory().getDizionario("SezioniParametriche.dll");
            _CADFactory = CADFactoryClass.GetFactory(Quatania.CADFactoryMgd.CadType.Autocad);

            //traduzione stringhe
            traduciStringhe();
            
            //istanziazione griglie
            _elMarginaleSxCtrl = new CDGridControl();
            _elCentraleCtrl = new CDGridControl();
            _elMarginaleDxCtrl = new CDGridControl();

            //attacco gli eventi
            _elMarginaleSxCtrl.CDGridControlCurrentRowChanged += new DatiTableEventHandler(_elMarginaleSxCtrl_CDGridControlCurrentRowChanged);
            // Each grid's row change stores the new row as _currentRecord and reloads the law
            // editors from it.
            _elCentraleCtrl.CDGridControlCurrentRowChanged += new DatiTableEventHandler(_elCentraleCtrl_CDGridControlCurrentRowChanged);
            _elMarginaleDxCtrl.CDGridControlCurrentRowChanged += new DatiTableEventHandler(_elMarginaleDxCtrl_CDGridControlCurrentRowChanged);

            //istanziazione cdDictionaryControl tabParametri e tabTerrTerrDx e tabTerrTerrSx
            _ambienteParametriCtrl = new CDDictionaryControl();
            _ambienteTerrSxCtrl = new CDDictionaryControl();
            _ambienteTerrDxCtrl = new CDDictionaryControl();

            //istanziazione usercontrol legge
            _xyCtrl = new XYControl();
            _padCtrl = new PADControl();
            _ppadCtrl = new PPADControl();
            _p2pCtrl = new P2PControl();
            _popCtrl = new POPControl();
            _etCtrl = new ETControl();
            _vCtrl = new VControl();

            // No pick is pending at start.
            _selectButtonPressed = false;

            // The law editors have to be built before this line: for index 0,
            // toolStripComboBoxLeggi_SelectedIndexChanged puts _xyCtrl in the panel.
            // _currentRecord is still null at this point, so no law is written.
            toolStripComboBoxLeggi.SelectedIndex = 0; //apre sulla prima legge l'xy



            //dock user control sezioni
            _xyCtrl.Dock = DockStyle.Fill;
            _padCtrl.Dock = DockStyle.Fill;
            _ppadCtrl.Dock = DockStyle.Fill;
            _p2pCtrl.Dock = DockStyle.Fill;
            _popCtrl.Dock = DockStyle.Fill;
            _etCtrl.Dock = DockStyle.Fill;
            _vCtrl.Dock = DockStyle.Fill;

            // All seven editors share leggeChanged, so an edit in whichever editor is visible
            // sends its law string to the current record.
            _xyCtrl.LeggeChanged += new LeggeControlEventHandler(leggeChanged);
            _padCtrl.LeggeChanged += new LeggeControlEventHandler(leggeChanged);
            _ppadCtrl.LeggeChanged += new LeggeControlEventHandler(leggeChanged);
            _p2pCtrl.LeggeChanged += new LeggeControlEventHandler(leggeChanged);
            _popCtrl.LeggeChanged += new LeggeControlEventHandler(leggeChanged);
            _etCtrl.LeggeChanged += new LeggeControlEventHandler(leggeChanged);
            _vCtrl.LeggeChanged += new LeggeControlEventHandler(leggeChanged);

            //inizializzo la sezioneTipo
            _sezioneTipo = (ISezioneTipo)ICDFactory.getFactory(0).getObject(ICDObjectMgd.CdInterfaceTypes.OT_ICSEZIONETIPO);

            //docke le griglie
            _elCentraleCtrl.Dock = DockStyle.Fill;
            _elMarginaleSxCtrl.Dock = DockStyle.Fill;
            _elMarginaleDxCtrl.Dock = DockStyle.Fill;

            //dock CDDictionaryControl _ambienteParametriCtrl e terrDx e Sx
            _ambienteParametriCtrl.Dock = DockStyle.Fill;
            _ambienteTerrSxCtrl.Dock = DockStyle.Fill;
            _ambienteTerrDxCtrl.Dock = DockStyle.Fill;

            //carico le griglie nei tabPages
            tabControlSezione.TabPages["elCent"].Controls.Add(_elCentraleCtrl);
            // Each page gets exactly one child, and caricaBloccoSezione later reads it back as
            // Controls[0].
            tabControlSezione.TabPages["elMargSx"].Controls.Add(_elMarginaleSxCtrl);
            tabControlSezione.TabPages["elMargDx"].Controls.Add(_elMarginaleDxCtrl);
            // The control opens on the central section tab.
            tabControlSezione.SelectedTab = tabControlSezione.TabPages["elCent"];

            //carico i CDDictionaryControl nei tabPages
            tabControlParametri.TabPages["tabPageParametri"].Controls.Add(_ambienteParametriCtrl);
            tabControlParametri.TabPages["tabPageTerrSx"].Controls.Add(_ambienteTerrSxCtrl);
            tabControlParametri.TabPages["tabPageTerrDx"].Controls.Add(_ambienteTerrDxCtrl);
            // The control opens on the Parametri tab; the environment is attached only after a
            // block has been loaded, in caricaTabParametri.
            tabControlParametri.SelectedTab = tabControlParametri.TabPages["tabPageParametri"];
        }

        /// <summary>
        /// Replaces each designer text and tooltip with its translation, using the designer text as
        /// the lookup key. Only the constructor calls it, so texts changed later are not
        /// translated.
        /// </summary>
        private void traduciStringhe()
        {
            elCent.Text = _diz.TrMsg(elCent.Text);
            elMargDx.Text = _diz.TrMsg(elMargDx.Text);
            elMargSx.Text = _diz.TrMsg(elMargSx.Text);
            tabPageParametri.Text = _diz.TrMsg(tabPageParametri.Text);
            tabPageTerrDx.Text = _diz.TrMsg(tabPageTerrDx.Text);
            tabPageTerrSx.Text = _diz.TrMsg(tabPageTerrSx.Text);
            toolStripButtonDisegna.Text = _diz.TrMsg(toolStripButtonDisegna.Text);
            toolStripButtonDisegna.ToolTipText = _diz.TrMsg(toolStripButtonDisegna.ToolTipText);
            toolStripButtonHelp.Text = _diz.TrMsg(toolStripButtonHelp.Text);
            toolStripButtonHelp.ToolTipText = _diz.TrMsg(toolStripButtonHelp.ToolTipText);
            toolStripButtonSalva.Text = _diz.TrMsg(toolStripButtonSalva.Text);
            toolStripButtonSalva.ToolTipText = _diz.TrMsg(toolStripButtonSalva.ToolTipText);
            toolStripButtonSeleziona.Text = _diz.TrMsg(toolStripButtonSeleziona.Text);
            toolStripButtonSeleziona.ToolTipText = _diz.TrMsg(toolStripButtonSeleziona.ToolTipText);
            toolStripLabel1.Text = _diz.TrMsg(toolStripLabel1.Text);
            toolStripLeggi.Text = _diz.TrMsg(toolStripLeggi.Text);
            toolStripMenuItemMax.Text = _diz.TrMsg(toolStripMenuItemMax.Text);
            toolStripMenuItemMin.Text = _diz.TrMsg(toolStripMenuItemMin.Text);
        }

        /// <summary>
        /// The three row-change handlers differ only in which grid raised them; each one reloads
        /// the editors from the new row.
        /// </summary>
        private void _elMarginaleDxCtrl_CDGridControlCurrentRowChanged(object sender, DatiTableEventArgs e)
        {
            _currentRecord = e.Record;
            setLeggeCtrl();
        }

        private void _elCentraleCtrl_CDGridControlCurrentRowChanged(object sender, DatiTableEventArgs e)
        {
            _currentRecord = e.Record;
            setLeggeCtrl();
        }

        private void _elMarginaleSxCtrl_CDGridControlCurrentRowChanged(object sender, DatiTableEventArgs e)
        {
            _currentRecord = e.Record;
            setLeggeCtrl();
        }

        /// <summary>
        /// Switching the section tab first retargets the current block, grid, table and record. The
        /// editors are reloaded only when that grid already has a current row.
        /// </summary>
        private void tabControlSezione_SelectedIndexChanged(object sender, EventArgs e)
        {
            changeCurrentTabSezione();

            if (_currentRecord != null)
                setLeggeCtrl();
        }

        /// <summary>
        /// The cases match the designer tab names. A name that matches none leaves all current
        /// fields as they were.
        /// </summary>
        private void changeCurrentTabSezione()
        {
            switch (tabControlSezione.SelectedTab.Name)
            {
                case "elCent":
                    _currentBlocco = _elCentrale;
                    _currentGridBlocco = _elCentraleCtrl;
                    _currentTable = _elCentraleTable;
                    _currentRecord = _elCentraleCtrl.CurrentRecord;
                    break;
                case "elMargSx":
                    _currentBlocco = _elMarginaleSx;
                    _currentGridBlocco = _elMarginaleSxCtrl;
                    _currentTable = _elMarginaleSxTable;
                    _currentRecord = _elMarginaleSxCtrl.CurrentRecord;
                    break;
                case "elMargDx":
                    _currentBlocco = _elMarginaleDx;
                    _currentGridBlocco = _elMarginaleDxCtrl;
                    _currentTable = _elMarginaleDxTable;
                    _currentRecord = _elMarginaleDxCtrl.CurrentRecord;
                    break;
            }
        }

        /// <summary>
        /// Draws the section in the virtual environment, passing the current record, and then asks
        /// the host to repaint. Returns 0 without drawing when no row is selected and 1 otherwise;
        /// the only caller ignores the value.
        /// </summary>
        private int evidenziaVerticeCorrente()
        {
            if (_currentRecord == null) return 0;

            _sezioneTipo.GrDrawInAmbienteVirtuale(_currentRecord);
            OnUpdateScreen();
            return 1;
        }

        /// <summary>
        /// Loads the law stored in _currentRecord into the matching editor and selects that editor
        /// in the law combo. Field 2750 holds a bit set of law kinds, and the first kind found in
        /// the order XY, V, PAD, PPAD, P2P, POP, ET wins, so a record flagging both V and PAD shows
        /// only V. Every later field read reuses datoLegge and overwrites what it held before.
        /// </summary>
        private void setLeggeCtrl()
        {
            _isSetting = true;
            DatoMgd datoLeggi = new DatoMgd();
            DatoMgd datoLegge = new DatoMgd();
            _currentRecord.getDato(2750, datoLeggi);
            MyBitEnum leggi = new MyBitEnum(datoLeggi.intero);
            // The XY editor covers four bits. X or XR fills its X part and Y or YR fills its Y
            // part, each checked on its own.
            if(leggi.has(TipoLegge.LEGGE_X) || leggi.has(TipoLegge.LEGGE_XR) || leggi.has(TipoLegge.LEGGE_Y) || leggi.has(TipoLegge.LEGGE_YR))
            {
                if(leggi.has(TipoLegge.LEGGE_X))
                {
                    _currentRecord.getDato(2774, datoLegge);
                    _xyCtrl._xControl.comboBoxPolilinea.Text = datoLegge.stringa;
                    // comboBoxX index 1 selects the X editor, 2 selects XR and 0 selects none;
                    // comboBoxY uses the same order.
                    _xyCtrl.comboBoxX.SelectedIndex = 1;
                }
                else if(leggi.has(TipoLegge.LEGGE_XR))
                {
                    _currentRecord.getDato(2770, datoLegge);
                    _xyCtrl._xrControl.comboBoxVertice.Text = datoLegge.stringa;
                    _currentRecord.getDato(2771, datoLegge);
                    _xyCtrl._xrControl.comboBoxValore.SelectedIndex = -1; //serve se ripasso da un vertice inserito nella lista ad uno fisso ("" o un valore numerico)
                    int misura = datoLegge.intero;
                    // The measure code decides what to fill. 2701 and 2702 pick unit index 0 or 1
                    // and write the real value, 2704 to 2707 pick the fixed entries 0 to 3, and
                    // 2700 empties the text. Any other code leaves the value combo unselected. For
                    // example, code 2702 with a real value of 0.5 sets comboBoxMisura to index 1
                    // and passes 0.5 to changeText for comboBoxValore.
                    switch (misura)
                    {
                        case 2700: //IGNOTO
                            _xyCtrl._xrControl.comboBoxValore.Text = "";
                            break;
                        case 2701: //SLORDA                            
                            _xyCtrl._xrControl.comboBoxMisura.SelectedIndex = 0;
                            GestioneComboBox.changeText(_xyCtrl._xrControl.comboBoxValore, datoLegge.reale);                            
                            break;
                        case 2702: //UNITARIA
                            _xyCtrl._xrControl.comboBoxMisura.SelectedIndex = 1;
                            GestioneComboBox.changeText(_xyCtrl._xrControl.comboBoxValore, datoLegge.reale);                            
                            break;
                        case 2704: //ZERO
                            _xyCtrl._xrControl.comboBoxValore.SelectedIndex = 0;
                            break;
                        case 2705: //INTRADOSSO
                            _xyCtrl._xrControl.comboBoxValore.SelectedIndex = 1;
                            break;
                        case 2706: //EXTRADOSSO
                            _xyCtrl._xrControl.comboBoxValore.SelectedIndex = 2;
                            break;
                        case 2707: //EXTRAESTERNO
                            _xyCtrl._xrControl.comboBoxValore.SelectedIndex = 3;
                            break;
                    }
                    _xyCtrl.comboBoxX.SelectedIndex = 2;
                }
                else //nessuna X
                {                        
                    _xyCtrl.comboBoxX.SelectedIndex = 0;
                }
                if(leggi.has(TipoLegge.LEGGE_Y))
                {
                    _currentRecord.getDato(2775, datoLegge);
                    _xyCtrl._yControl.comboBoxQuote.Text = datoLegge.stringa;
                    _currentRecord.getDato(2776, datoLegge);//sopraelevazione enum                    
                    int sopr = datoLegge.intero;
                    // Elevation codes map as 2700 to index 0, 2708 to 1, 2709 to 2, 2710 to 3 and
                    // 2711 to 4; any other code keeps the previous selection.
                    switch (sopr)
                    {
                        case 2700: //IGNOTO
                            _xyCtrl._yControl.comboBoxSopraelevazione.SelectedIndex = 0;
                            break;
                        case 2709: //DISTANZA INTERNA
                            _xyCtrl._yControl.comboBoxSopraelevazione.SelectedIndex = 2;
                            break;
                        case 2708: //DISTANZA
                            _xyCtrl._yControl.comboBoxSopraelevazione.SelectedIndex = 1;
                            break;
                        case 2711: //VERTICALE INTERNA
                            _xyCtrl._yControl.comboBoxSopraelevazione.SelectedIndex = 4;
                            break;
                        case 2710: //VERTICALE
                            _xyCtrl._yControl.comboBoxSopraelevazione.SelectedIndex = 3;
                            break;
                    }
                    _xyCtrl.comboBoxY.SelectedIndex = 1;
                }
                else if(new MyBitEnum(datoLeggi.intero).has(TipoLegge.LEGGE_YR))
                {
                    // Same decoding as the XR branch, applied to the YR editor with fields 2772
                    // and 2773.
                    _currentRecord.getDato(2772, datoLegge); //vertice
                    _xyCtrl._yrControl.comboBoxVertice.Text = datoLegge.stringa;
                    _currentRecord.getDato(2773, datoLegge); //valore
                    _xyCtrl._yrControl.comboBoxValore.SelectedIndex = -1; //serve se ripasso da un vertice inserito nella lista ad uno fisso ("" o un valore numerico)
                    int misura = datoLegge.intero;
                    switch (misura)
                    {
                        case 2700: //IGNOTO
                            _xyCtrl._yrControl.comboBoxValore.Text = "";
                            break;
                        case 2701: //SLORDA                            
                            _xyCtrl._yrControl.comboBoxMisura.SelectedIndex = 0;
                            GestioneComboBox.changeText(_xyCtrl._yrControl.comboBoxValore, datoLegge.reale);                            
                            break;
                        case 2702: //UNITARIA
                            _xyCtrl._yrControl.comboBoxMisura.SelectedIndex = 1;
                            GestioneComboBox.changeText(_xyCtrl._yrControl.comboBoxValore, datoLegge.reale);                            
                            break;
                        case 2704: //ZERO
                            _xyCtrl._yrControl.comboBoxValore.SelectedIndex = 0;
                            break;
                        case 2705: //INTRADOSSO
                            _xyCtrl._yrControl.comboBoxValore.SelectedIndex = 1;
                            break;
                        case 2706: //EXTRADOSSO
                            _xyCtrl._yrControl.comboBoxValore.SelectedIndex = 2;
                            break;
                        case 2707: //EXTRAESTERNO
                            _xyCtrl._yrControl.comboBoxValore.SelectedIndex = 3;
                            break;
                    }
                    _xyCtrl.comboBoxY.SelectedIndex = 2;
                }
                else //nessuna Y
                {                            
                    _xyCtrl.comboBoxY.SelectedIndex = 0;
                }                
                toolStripComboBoxLeggi.SelectedIndex = 0; //forza legge
            }
            else if (leggi.has(TipoLegge.LEGGE_V))
            {
                // The V law carries only a polyline name.
                _currentRecord.getDato(2769, datoLegge);
                _vCtrl.comboBoxPolilinea.Text = datoLegge.stringa;
                toolStripComboBoxLeggi.SelectedIndex = 1;
            }
            else if (leggi.has(TipoLegge.LEGGE_PAD))
            {
                _currentRecord.getDato(2751, datoLegge);
                _padCtrl.comboBoxVertice.Text = datoLegge.stringa;
                _currentRecord.getDato(2752, datoLegge);
                int dist = datoLegge.intero;
                // The distance uses code 2700 for an empty field; any other code is shown through
                // its real value.
                if (dist == 2700)
                    _padCtrl.comboBoxDistanza.Text = "";
                else
                {
                    GestioneComboBox.changeText(_padCtrl.comboBoxDistanza, datoLegge.reale);
                }
                _currentRecord.getDato(2753, datoLegge);
                _padCtrl.comboBoxPendenza.SelectedIndex = -1;
                int pend = datoLegge.intero;
                // The slope codes differ from the XR measure codes. 2703 selects unit index 0 and
                // 2702 selects index 1, both showing the real value; 2704 to 2707 select the fixed
                // entries 0 to 3, and 2700 clears the field.
                switch (pend)
                {
                    case 2700: //IGNOTO
                        _padCtrl.comboBoxPendenza.Text = "";
                        break;
                    case 2703: //RAPPORTO
                        _padCtrl.comboBoxPendenzaUnita.SelectedIndex = 0;
                        GestioneComboBox.changeText(_padCtrl.comboBoxPendenza, datoLegge.reale);
                        break;
                    case 2702: //UNITARIA
                        _padCtrl.comboBoxPendenzaUnita.SelectedIndex = 1;
                        GestioneComboBox.changeText(_padCtrl.comboBoxPendenza, datoLegge.reale);
                        break;
                    case 2704: //ZERO
                        _padCtrl.comboBoxPendenza.SelectedIndex = 0;
                        break;
                    case 2705: //INTRADOSSO
                        _padCtrl.comboBoxPendenza.SelectedIndex = 1;
                        break;
                    case 2706: //EXTRADOSSO
                        _padCtrl.comboBoxPendenza.SelectedIndex = 2;
                        break;
                    case 2707: //EXTRAESTERNO
                        _padCtrl.comboBoxPendenza.SelectedIndex = 3;
                        break;
                }
                toolStripComboBoxLeggi.SelectedIndex = 2;
            }            
            else if (leggi.has(TipoLegge.LEGGE_PPAD))
            {
                // PPAD reads two vertices and then a distance and a slope, decoded by the same
                // rules as PAD.
                _currentRecord.getDato(2754, datoLegge);
                _ppadCtrl.comboBoxVertice1.Text = datoLegge.stringa;
                _currentRecord.getDato(2755, datoLegge);
                _ppadCtrl.comboBoxVertice2.Text = datoLegge.stringa;
                _currentRecord.getDato(2756, datoLegge);
                int dist = datoLegge.intero;
                if (dist == 2700)
                    _ppadCtrl.comboBoxDistanza.Text = "";
                else
                {
                    GestioneComboBox.changeText(_ppadCtrl.comboBoxDistanza, datoLegge.reale);
                }                
                _currentRecord.getDato(2757, datoLegge);
                _ppadCtrl.comboBoxPendenza.SelectedIndex = -1;
                int pend = datoLegge.intero;
                switch (pend)
                {
                    case 2700: //IGNOTO
                        _ppadCtrl.comboBoxPendenza.Text = "";
                        break;
                    case 2703: //RAPPORTO
                        _ppadCtrl.comboBoxPendenzaUnita.SelectedIndex = 0;
                        GestioneComboBox.changeText(_ppadCtrl.comboBoxPendenza, datoLegge.reale);
                        break;
                    case 2702: //UNITARIA
                        _ppadCtrl.comboBoxPendenzaUnita.SelectedIndex = 1;
                        GestioneComboBox.changeText(_ppadCtrl.comboBoxPendenza, datoLegge.reale);
                        break;
                    case 2704: //ZERO
                        _ppadCtrl.comboBoxPendenza.SelectedIndex = 0;
                        break;
                    case 2705: //INTRADOSSO
                        _ppadCtrl.comboBoxPendenza.SelectedIndex = 1;
                        break;
                    case 2706: //EXTRADOSSO
                        _ppadCtrl.comboBoxPendenza.SelectedIndex = 2;
                        break;
                    case 2707: //EXTRAESTERNO
                        _ppadCtrl.comboBoxPendenza.SelectedIndex = 3;
                        break;
                }
                toolStripComboBoxLeggi.SelectedIndex = 3;
            }
            else if (leggi.has(TipoLegge.LEGGE_P2P))
            {
                // P2P has no distance. It decodes two slopes, each with its own unit combo.
                _currentRecord.getDato(2758, datoLegge);
                _p2pCtrl.comboBoxVertice1.Text = datoLegge.stringa;
                _currentRecord.getDato(2759, datoLegge);
                _p2pCtrl.comboBoxVertice2.Text = datoLegge.stringa;
                _currentRecord.getDato(2760, datoLegge);
                _p2pCtrl.comboBoxPendenza1.SelectedIndex = -1;
                int pend = datoLegge.intero;
                switch (pend)
                {
                    case 2700: //IGNOTO
                        _p2pCtrl.comboBoxPendenza1.Text = "";
                        break;
                    case 2703: //RAPPORTO
                        _p2pCtrl.comboBoxPendenzaUnita1.SelectedIndex = 0;
                        GestioneComboBox.changeText(_p2pCtrl.comboBoxPendenza1, datoLegge.reale);
                        break;
                    case 2702: //UNITARIA
                        _p2pCtrl.comboBoxPendenzaUnita1.SelectedIndex = 1;
                        GestioneComboBox.changeText(_p2pCtrl.comboBoxPendenza1, datoLegge.reale);
                        break;
                    case 2704: //ZERO
                        _p2pCtrl.comboBoxPendenza1.SelectedIndex = 0;
                        break;
                    case 2705: //INTRADOSSO
                        _p2pCtrl.comboBoxPendenza1.SelectedIndex = 1;
                        break;
                    case 2706: //EXTRADOSSO
                        _p2pCtrl.comboBoxPendenza1.SelectedIndex = 2;
                        break;
                    case 2707: //EXTRAESTERNO
                        _p2pCtrl.comboBoxPendenza1.SelectedIndex = 3;
                        break;
                }
                // Reset to -1 before decoding, so that a fixed entry left from the previous record
                // does not survive an empty or numeric value.
                _currentRecord.getDato(2761, datoLegge);
                _p2pCtrl.comboBoxPendenza2.SelectedIndex = -1;
                pend = datoLegge.intero;
                switch (pend)
                {
                    case 2700: //IGNOTO
                        _p2pCtrl.comboBoxPendenza2.Text = "";
                        break;
                    case 2703: //RAPPORTO
                        _p2pCtrl.comboBoxPendenzaUnita2.SelectedIndex = 0;
                        GestioneComboBox.changeText(_p2pCtrl.comboBoxPendenza2, datoLegge.reale);
                        break;
                    case 2702: //UNITARIA
                        _p2pCtrl.comboBoxPendenzaUnita2.SelectedIndex = 1;
                        GestioneComboBox.changeText(_p2pCtrl.comboBoxPendenza2, datoLegge.reale);
                        break;
                    case 2704: //ZERO
                        _p2pCtrl.comboBoxPendenza2.SelectedIndex = 0;
                        break;
                    case 2705: //INTRADOSSO
                        _p2pCtrl.comboBoxPendenza2.SelectedIndex = 1;
                        break;
                    case 2706: //EXTRADOSSO
                        _p2pCtrl.comboBoxPendenza2.SelectedIndex = 2;
                        break;
                    case 2707: //EXTRAESTERNO
                        _p2pCtrl.comboBoxPendenza2.SelectedIndex = 3;
                        break;
                }
                toolStripComboBoxLeggi.SelectedIndex = 4;
            }
            else if (leggi.has(TipoLegge.LEGGE_POP))
            {
                // POP reads two vertices, then the distance from 2765, then a third vertex from
                // 2764, then the slope from 2766; each read feeds its own combo.
                _currentRecord.getDato(2762, datoLegge);
                _popCtrl.comboBoxVertice1.Text = datoLegge.stringa;
                _currentRecord.getDato(2763, datoLegge);
                _popCtrl.comboBoxVertice2.Text = datoLegge.stringa;
                _currentRecord.getDato(2765, datoLegge);
                int dist = datoLegge.intero;
                if (dist == 2700)
                    _popCtrl.comboBoxDistanza.Text = "";
                else
                {
                    GestioneComboBox.changeText(_popCtrl.comboBoxDistanza, datoLegge.reale);
                }                
                _currentRecord.getDato(2764, datoLegge);
                _popCtrl.comboBoxVertice3.Text = datoLegge.stringa;
                _currentRecord.getDato(2766, datoLegge);
                _popCtrl.comboBoxPendenza.SelectedIndex = -1;
                int pend = datoLegge.intero;
                switch (pend)
                {
                    case 2700: //IGNOTO
                        _popCtrl.comboBoxPendenza.Text = "";
                        break;
                    case 2703: //RAPPORTO
                        _popCtrl.comboBoxPendenzaUnita.SelectedIndex = 0;
                        GestioneComboBox.changeText(_popCtrl.comboBoxPendenza, datoLegge.reale);
                        break;
                    case 2702: //UNITARIA
                        _popCtrl.comboBoxPendenzaUnita.SelectedIndex = 1;
                        GestioneComboBox.changeText(_popCtrl.comboBoxPendenza, datoLegge.reale);
                        break;
                    case 2704: //ZERO
                        _popCtrl.comboBoxPendenza.SelectedIndex = 0;
                        break;
                    case 2705: //INTRADOSSO
                        _popCtrl.comboBoxPendenza.SelectedIndex = 1;
                        break;
                    case 2706: //EXTRADOSSO
                        _popCtrl.comboBoxPendenza.SelectedIndex = 2;
                        break;
                    case 2707: //EXTRAESTERNO
                        _popCtrl.comboBoxPendenza.SelectedIndex = 3;
                        break;
                }
                toolStripComboBoxLeggi.SelectedIndex = 5;
            }
            else if (leggi.has(TipoLegge.LEGGE_ET))
            {
                // ET has one vertex and one slope, decoded as in PAD.
                _currentRecord.getDato(2767, datoLegge);
                _etCtrl.comboBoxVertice.Text = datoLegge.stringa;
                _currentRecord.getDato(2768, datoLegge);
                _etCtrl.comboBoxPendenza.SelectedIndex = -1;
                int pend = datoLegge.intero;
                switch (pend)
                {
                    case 2700: //IGNOTO
                        _etCtrl.comboBoxPendenza.Text = "";
                        break;
                    case 2703: //RAPPORTO
                        _etCtrl.comboBoxPendenzaUnita.SelectedIndex = 0;
                        GestioneComboBox.changeText(_etCtrl.comboBoxPendenza, datoLegge.reale);
                        break;
                    case 2702: //UNITARIA
                        _etCtrl.comboBoxPendenzaUnita.SelectedIndex = 1;
                        GestioneComboBox.changeText(_etCtrl.comboBoxPendenza, datoLegge.reale);
                        break;
                    case 2704: //ZERO
                        _etCtrl.comboBoxPendenza.SelectedIndex = 0;
                        break;
                    case 2705: //INTRADOSSO
                        _etCtrl.comboBoxPendenza.SelectedIndex = 1;
                        break;
                    case 2706: //EXTRADOSSO
                        _etCtrl.comboBoxPendenza.SelectedIndex = 2;
                        break;
                    case 2707: //EXTRAESTERNO
                        _etCtrl.comboBoxPendenza.SelectedIndex = 3;
                        break;
                }
                toolStripComboBoxLeggi.SelectedIndex = 6;
            }
            else
            {
                //serve per quando ripasso da un vertice ad un altro che non ha leggi (come dopo avere cambiato il segmento da V a P2P perchè non so su quale polilinea si adatterebbe meglio, il valore della legge xy viene messo a "")
                toolStripComboBoxLeggi.SelectedIndex = 0;
                _xyCtrl.comboBoxX.SelectedIndex = 0;
                _xyCtrl.comboBoxY.SelectedIndex = 0;
            }
            // Highlighting runs only after every editor holds the new values, and while _isSetting
            // is still true.
            evidenziaVerticeCorrente();
            // Cleared last, so that later user edits are written back to the record again.
            _isSetting = false;
        }

        /// <summary>
        /// Setta il dct da mostrare nella griglia abilitando le colonne i cui campi possono cambiare
        /// </summary>
        private bool caricaGridSezione(IDatiTable elTable, CDGridControl grid)
        {
            // Binds the table to the grid in the section-type editor mode, then refreshes the
            // vertex combos so the new table's names are offered. Returns the grid's bind result,
            // which caricaBloccoSezione ignores.
            bool rt = grid.setDatiTable(elTable, CDCommand.CM_EDITOR_SEZTIPO);

	        //inserisco tutte le polilinee (e i vertici) già definite nelle varie sezioni nella griglia
            caricaComboVertici();

            return rt;
        }

        /// <summary>
        /// Reacts to edits in any loaded block table. A change to field 22459 (the vertex name)
        /// only reloads the vertex combos. A change to type 22460, the type
        /// tabControlSezione_aggiornaLegge writes, reloads the editors, refreshes the grid row,
        /// reattaches the parameter tabs and recomputes the section. Types 22168 and 22169, and any
        /// other type, do nothing.
        /// </summary>
        private void tabSezione_OnRecordChanged(Object sender, DatiTableEventArgs args)
        {
            // An event without a field has nothing to react to.
            if (args.Dato == null) return;
            switch (args.Dato.tipo)
            {
                case 22459://DS_VERTICE
                    caricaComboVertici();
                    break;
                case 22460:
                    setLeggeCtrl();
				    _currentGridBlocco.updateCurrentRecord();
                    caricaTabParametri();
                    // Recomputation comes last, after caricaTabParametri has fetched and
                    // reattached the environment.
                    calcolaSezione();
                    break;
                case 22168:
                case 22169:
                    break;
            }
        }

        /// <summary>
        /// Restituisce la lista di tutti i nomi di vertici definiti nelle tabelle delle varie sezioni
        /// </summary>
        /// <returns></returns>
        private ArrayList getListaVertici()
        {
            // Names are gathered from the central, then left, then right tables, skipping blank or
            // whitespace-only names. Duplicates are kept: central rows A, blank, B and a
            // left-margin row A give A, B, A. A single DatoMgd is reused for every read.
            ArrayList rt = new ArrayList();
            IEnumerator ii;
            IDatiRecord vRecord;
            DatoMgd datoVertice = new DatoMgd();

            //aggiungo la lista dei nomi della griglia elCentrale
            if (_elCentraleTable != null)
            {
                for (ii = _elCentraleTable.GetEnumerator(); ii.MoveNext();)
                {
                    vRecord = (IDatiRecord)ii.Current;
                    vRecord.getDato(22459, datoVertice);
                    // Trim is used only for the emptiness test; the name is added as stored,
                    // without trimming.
                    if (datoVertice.stringa.Trim() != "")
                        rt.Add(datoVertice.stringa);
                }
            }
            //aggiungo la lista dei nomi della griglia elMarginaleSx
            if (_elMarginaleSxTable != null)
            {
                for (ii = _elMarginaleSxTable.GetEnumerator(); ii.MoveNext();)
                {
                    vRecord = (IDatiRecord)ii.Current;
                    vRecord.getDato(22459, datoVertice);
                    if (datoVertice.stringa.Trim() != "")
                        rt.Add(datoVertice.stringa);
                }
            }
            //aggiungo la lista dei nomi della griglia elMarginaleDx
            if (_elMarginaleDxTable != null)
            {
                for (ii = _elMarginaleDxTable.GetEnumerator(); ii.MoveNext();)
                {
                    vRecord = (IDatiRecord)ii.Current;
                    vRecord.getDato(22459, datoVertice);
                    if (datoVertice.stringa.Trim() != "")
                        rt.Add(datoVertice.stringa);
                }
            }
            
            return rt;
        }

        private void leggeChanged(object sender, LeggeControlEventArgs e)
        {
            // Forwards the law string raised by the visible editor.
            tabControlSezione_aggiornaLegge(e.Legge);
        }

        /// <summary>
        /// Writes the law string into the current record as a field of type 22460. Does nothing
        /// when no row is selected or while setLeggeCtrl is filling the editors.
        /// </summary>
        private void tabControlSezione_aggiornaLegge(String legge)
        {
            if (_currentRecord == null) return;
            // Without this guard, every combo that setLeggeCtrl sets would write back into the
            // record it is still reading.
            if (_isSetting) return;
            DatoMgd datoLegge = new DatoMgd();
            datoLegge.tipo = 22460;
            datoLegge.stringa = legge;
            _currentRecord.setDato(datoLegge);
        }

        /// <summary>
        /// Recomputes the section. Only a result of 1 leads to drawing, a screen update and fresh
        /// messages; on any other result the message box keeps its previous text.
        /// </summary>
        private void calcolaSezione()
        {
            if (_sezioneTipo.CalcolaInAmbienteVirtuale() == 1)
            {
                _sezioneTipo.GrDrawInAmbienteVirtuale(_currentRecord);
                OnUpdateScreen();

                //riempe la linea degli errori con il messaggio del calcolo.
                textBoxMessaggi.Clear();
                ArrayList mess = _sezioneTipo.getMessaggiErrore();                
                // Messages are appended exactly as they are, with no separator added between them.
                foreach (String s in mess)
                {
                    textBoxMessaggi.AppendText(s);
                }
            }
        }

        /// <summary>
        /// Rebuilds the item lists of the eleven vertex combos from one array. Each list is cleared
        /// first, so repeated calls do not pile up duplicate names.
        /// </summary>
        private void caricaComboVertici()
        {
            Object[] lv = getListaVertici().ToArray();
            _xyCtrl._xrControl.comboBoxVertice.Items.Clear();
            _xyCtrl._xrControl.comboBoxVertice.Items.AddRange(lv);
            _xyCtrl._yrControl.comboBoxVertice.Items.Clear();
            _xyCtrl._yrControl.comboBoxVertice.Items.AddRange(lv);
            _padCtrl.comboBoxVertice.Items.Clear();
            _padCtrl.comboBoxVertice.Items.AddRange(lv);
            _ppadCtrl.comboBoxVertice1.Items.Clear();
            _ppadCtrl.comboBoxVertice1.Items.AddRange(lv);
            _ppadCtrl.comboBoxVertice2.Items.Clear();
            _ppadCtrl.comboBoxVertice2.Items.AddRange(lv);
            _p2pCtrl.comboBoxVertice1.Items.Clear();
            _p2pCtrl.comboBoxVertice1.Items.AddRange(lv);
            _p2pCtrl.comboBoxVertice2.Items.Clear();
            _p2pCtrl.comboBoxVertice2.Items.AddRange(lv);
            _popCtrl.comboBoxVertice1.Items.Clear();
            _popCtrl.comboBoxVertice1.Items.AddRange(lv);
            _popCtrl.comboBoxVertice2.Items.Clear();
            _popCtrl.comboBoxVertice2.Items.AddRange(lv);
            _popCtrl.comboBoxVertice3.Items.Clear();
            _popCtrl.comboBoxVertice3.Items.AddRange(lv);
            _etCtrl.comboBoxVertice.Items.Clear();
            _etCtrl.comboBoxVertice.Items.AddRange(lv);
        }

        /// <summary>
        /// Shows the editor for the chosen index and sends that editor's current string to the
        /// record. The indices follow the designer list XY, V, PAD, PPAD, P2P, POP, ET, which
        /// setLeggeCtrl relies on when it selects 0 to 6. Clearing the panel first keeps a single
        /// editor in it, and index -1 leaves the panel empty.
        /// </summary>
        private void toolStripComboBoxLeggi_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.panelDisegnoLegge.Controls.Clear();
            switch (toolStripComboBoxLeggi.SelectedIndex)
            {
                case 0:
                    this.panelDisegnoLegge.Controls.Add(_xyCtrl);
                    // Only the XY editor is refreshed before its string is read.
                    _xyCtrl.Refresh();
                    tabControlSezione_aggiornaLegge(_xyCtrl.getStringa());
                    break;
                case 1:
                    this.panelDisegnoLegge.Controls.Add(_vCtrl);
                    tabControlSezione_aggiornaLegge(_vCtrl.getStringa());
                    break;
                case 2:
                    this.panelDisegnoLegge.Controls.Add(_padCtrl);
                    tabControlSezione_aggiornaLegge(_padCtrl.getStringa());
                    break;
                case 3:
                    this.panelDisegnoLegge.Controls.Add(_ppadCtrl);
                    tabControlSezione_aggiornaLegge(_ppadCtrl.getStringa());
                    break;
                case 4:
                    this.panelDisegnoLegge.Controls.Add(_p2pCtrl);
                    tabControlSezione_aggiornaLegge(_p2pCtrl.getStringa());
                    break;
                case 5:
                    this.panelDisegnoLegge.Controls.Add(_popCtrl);
                    tabControlSezione_aggiornaLegge(_popCtrl.getStringa());
                    break;
                case 6:
                    this.panelDisegnoLegge.Controls.Add(_etCtrl);
                    tabControlSezione_aggiornaLegge(_etCtrl.getStringa());
                    break;
            }
        }

        /// <summary>
        /// Chiede all'utente di selezionare un blocco
        /// </summary>
        private void toolStripButtonSeleziona_Click(object sender, EventArgs e)
        {
            
            // Forces '.' as the decimal separator on this thread's culture before the pick. The
            // culture is cloned because the current one may be read-only, and the change stays in
            // effect on the thread afterwards.
            if (Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator != ".")
            {
                CultureInfo ci = (CultureInfo)System.Threading.Thread.CurrentThread.CurrentCulture.Clone();
                ci.NumberFormat.NumberDecimalSeparator = ".";
                Thread.CurrentThread.CurrentCulture = ci;
            }
            
            // The pick does not start here. The flag and the started hook prepare it, and
            // OnSetFocusToMainWindow later runs caricaBloccoSezione.
            _selectButtonPressed = true;
            toolStripButtonSeleziona.Checked = true;
		    SezioniParametricheClass._mouseHook.Start(true, false );//End click
        }

        bool _isWaitingForSelection=false;

        /// <summary>
        /// Seleziona un blocco dal disegno
        /// </summary>
        public void caricaBloccoSezione()
        {
            // Returns at once if a pick is already in progress, so a second call during selectEnt
            // does nothing.
            if (_isWaitingForSelection)
                return;

            _isWaitingForSelection = true;

            

            IEntMgd entities = _CADFactory.GetEntityUtils();
            String msg = _diz.TrMsg("Selezionare il blocco elemento sezione:");
            IObjectIdMgd idEntita = _CADFactory.GetNewCADObjectId();
            IPoint3DMgd puntoGrafico = _CADFactory.GetNewCADPoint3D();

            Cursor.Current = Cursors.WaitCursor;
		    Cursor.Show();
            // The id object passed in is tested afterwards. The hook, the flags and the select
            // button are reset whether or not anything was picked.
            entities.selectEnt( msg, idEntita, puntoGrafico );
		    SezioniParametricheClass._mouseHook.Stop();
            _isWaitingForSelection = false;
            toolStripButtonSeleziona.Checked = false;
            _selectButtonPressed = false;
            // An invalid id leaves every block, table and grid unchanged.
            if (idEntita.isValid())
            {
                //switch sulla tabPage selezionata
                switch (tabControlSezione.SelectedTab.Name)
                {
                    // The picked block goes into the slot of the selected tab. A non-null block
                    // has its vertex table hooked to tabSezione_OnRecordChanged and bound to that
                    // tab's grid.
                    case "elCent":
                        _elCentrale = _sezioneTipo.setBlocco(ISezioneTipo.TipoBlocco.CE, idEntita);
                        if (_elCentrale != null)
                        {
                            _elCentraleTable = _elCentrale.getICVertexGroup();
                            _elCentraleTable.RecordChanged += new DatiTableEventHandler(tabSezione_OnRecordChanged);
                            // Controls[0] is the grid added to this page in the constructor, so
                            // this resolves to the same instance.
                            _elCentraleCtrl = (CDGridControl)tabControlSezione.TabPages["elCent"].Controls[0];
                            caricaGridSezione(_elCentraleTable, _elCentraleCtrl);
                        }
                        break;

                    case "elMargSx":
                        _elMarginaleSx = _sezioneTipo.setBlocco(ISezioneTipo.TipoBlocco.EM_SX, idEntita);
                        if (_elMarginaleSx != null)
                        {
                            _elMarginaleSxTable = _elMarginaleSx.getICVertexGroup();
                            _elMarginaleSxTable.RecordChanged += new DatiTableEventHandler(tabSezione_OnRecordChanged);
                            _elMarginaleSxCtrl = (CDGridControl)tabControlSezione.TabPages["elMargSx"].Controls[0];
                            caricaGridSezione(_elMarginaleSxTable, _elMarginaleSxCtrl);
                        }
                        break;

                    case "elMargDx":
                        _elMarginaleDx = _sezioneTipo.setBlocco(ISezioneTipo.TipoBlocco.EM_DX, idEntita);
                        if (_elMarginaleDx != null)
                        {
                            _elMarginaleDxTable = _elMarginaleDx.getICVertexGroup();
                            _elMarginaleDxTable.RecordChanged += new DatiTableEventHandler(tabSezione_OnRecordChanged);
                            _elMarginaleDxCtrl = (CDGridControl)tabControlSezione.TabPages["elMargDx"].Controls[0];
                            caricaGridSezione(_elMarginaleDxTable, _elMarginaleDxCtrl);
                        }
                        break;                    
                }

                // Retargets the current fields, because the selected tab's block and table have
                // just been replaced; then the environment is attached and the section is
                // recomputed.
                changeCurrentTabSezione();
                caricaTabParametri();
                calcolaSezione();
            }
        }

        /// <summary>
        /// Pushes each loaded block's definition back into the drawing. When no block is loaded, rt
        /// stays 0 and the error message is shown.
        /// </summary>
        private void toolStripButtonDisegna_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            int rt = 0;
            if (_elCentrale != null)
                rt = _elCentrale.UpdateDefinizioneBloccoInDrawing();
            if (_elMarginaleSx != null)
                rt = _elMarginaleSx.UpdateDefinizioneBloccoInDrawing();
            if (_elMarginaleDx != null)
                rt = _elMarginaleDx.UpdateDefinizioneBloccoInDrawing();
            
            textBoxMessaggi.Clear();
            if (rt == 0)
                textBoxMessaggi.AppendText(_diz.TrMsg("Errore nell'aggiornamento dei blocchi selezionati."));
            else
                textBoxMessaggi.AppendText(_diz.TrMsg("I blocchi selezionati sono stati aggiornati correttamente."));
        }

        /// <summary>
        /// Salva i blocchi sezione come Dwg
        /// </summary>
        private void toolStripButtonSalva_Click(object sender, EventArgs e)
        {
            // Saves only the block of the selected tab. The dialog is pre-filled with the block's
            // field 22462 text, lists only CD-T*.dwg files under Section_templates in the program
            // folder, and rejects other names through saveDwgDialog_FileOk. The block is first
            // updated in the drawing and is saved only if that update returns 1.
            Cursor.Current = Cursors.WaitCursor;
            // The wait cursor is set before this early return.
            if (_currentBlocco == null) return;
            DatoMgd datoDwgName=new DatoMgd();
            _currentBlocco.getDato(22462, datoDwgName);

            SaveFileDialog saveDwgDialog = new SaveFileDialog();
            saveDwgDialog.FileName = datoDwgName.stringa;
            saveDwgDialog.Filter = "DWG files (*.dwg)|CD-T*.dwg";
            saveDwgDialog.RestoreDirectory = true;
            // The folder is concatenated with no separator, so the value from GetCDPath must
            // already end with one.
            saveDwgDialog.InitialDirectory = CDProjectManager.Utils().GetCDPath() + "Section_templates";
            saveDwgDialog.FileOk += new System.ComponentModel.CancelEventHandler(saveDwgDialog_FileOk);
            saveDwgDialog.ValidateNames = true;
            if (saveDwgDialog.ShowDialog() == DialogResult.OK)
            {
                int rt;
                rt = _currentBlocco.UpdateDefinizioneBloccoInDrawing();
                if (rt == 1)
                {
                    rt = _currentBlocco.SaveDwg(saveDwgDialog.FileName);
                }
                
            }
            
        }

        private void saveDwgDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Only the file name is tested, so any folder is accepted. CD-T01.dwg passes, while
            // T01.dwg or cd-t01.dwg shows the warning, because StartsWith is case-sensitive here.
            // Setting Cancel keeps the dialog open for another name.
            String nomeBlocco = (sender as System.Windows.Forms.SaveFileDialog).FileName;
            String name = System.IO.Path.GetFileName(nomeBlocco);
            if (!name.StartsWith("CD-T"))
            {
                MessageBox.Show(_diz.TrMsg("Il nome del blocco deve iniziare con CD-T"), _diz.TrMsg("Attenzione"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Attacca i CDDictionaryControl all'ambiente di sezioneTipo
        /// </summary>
        private int caricaTabParametri()
        {
            // Fetches the environment and hands it to the three dictionary controls: 2 for
            // Parametri, 1 for Terreno Sx and 3 for Terreno Dx. Returns 1 without checking
            // anything.
            _ambienteSezioneTipo = _sezioneTipo.getAmbienteVirtuale();   

            //attacco gli oggetti
            _ambienteParametriCtrl.setCDObjectMgd(_ambienteSezioneTipo, 2);
            _ambienteTerrSxCtrl.setCDObjectMgd(_ambienteSezioneTipo, 1);
            _ambienteTerrDxCtrl.setCDObjectMgd(_ambienteSezioneTipo, 3);

            // Any change to an environment value recomputes the section through calcolaSezione.
            _ambienteSezioneTipo.DatoChanged += new DatoEventHandler(_ambienteSezioneTipo_DatoChanged);

            return 1;
        }

        void _ambienteSezioneTipo_DatoChanged(object sender, DatoEventArgs e)
        {
            calcolaSezione();
        }

        /// <summary>
        /// switch per cambiare il puntatore del control corrente. Serve per poi ottenere il dato modificabile per l'undo.
        /// </summary>
        private void tabControlParametri_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The cases match the designer names of the parameter tabs; an unmatched name keeps
            // the previous control.
            String name = tabControlParametri.SelectedTab.Name;
            switch (name)
            {
                case "tabPageParametri":
                    _currentAmbienteCtrl = _ambienteParametriCtrl;
                    break;
                case "tabPageTerrSx":
                    _currentAmbienteCtrl = _ambienteTerrSxCtrl;
                    break;
                case "tabPageTerrDx":
                    _currentAmbienteCtrl = _ambienteTerrDxCtrl;
                    break;
            }
        }

        /// <summary>
        /// Public entry point for when focus goes back to the main window. If the select button was
        /// pressed, the block pick runs first and SetFocusToMainWindow is raised after it.
        /// </summary>
        public void OnSetFocusToMainWindow()
        {
            if (_selectButtonPressed)
                caricaBloccoSezione();

            if (SetFocusToMainWindow != null)
                SetFocusToMainWindow(this, new EventArgs());
        }

        public void OnUpdateScreen()
        {
            // With no subscribers the call does nothing.
            if (UpdateScreen != null)
                UpdateScreen(this, new EventArgs());
        }

        /// <summary>
        /// Releases the section object once and nulls the field, so a second call skips it; the
        /// dictionary is unloaded on every call.
        /// </summary>
        public void liberaUnmanagedPtr()
        {
            if (_sezioneTipo != null)
            {
                _sezioneTipo.liberaPtr();
                _sezioneTipo = null;
            }
            _diz.scarica();
        }

        private void toolStripLeggi_MouseEnter(object sender, EventArgs e)
        {
            //serve per fare perdere il focus della message box quando il mouse passa nella toolstrip.
            this.Focus();
        }

        private void toolStripButtonHelp_Click(object sender, EventArgs e)
        {
            // Opens the compiled help file under the program folder at this editor's topic; as in
            // toolStripButtonSalva_Click, the folder path is joined with no separator.
            String helpFile = CDProjectManager.Utils().GetCDPath();
            helpFile += @"Help\CDHelp.chm";
            Help.ShowHelp(this, helpFile, "Comando_Disegno_Materiali_e_Manufatti_gt_Edita_Blocco_Sezione_Tipo_cdsezpedit_.htm");
        }
    }
}
