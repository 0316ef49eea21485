/*
 * Shows and edits the standards data of a tracciato object selected in a CAD drawing, as a
 * dockable property palette. The caller passes the selected object's id to aggiorna(IObjectIdMgd).
 * That method loads the object through the factory and swaps it in. When the object type changes,
 * it rebuilds the collapsible sections. Each section's expanded or collapsed state is restored
 * from an XML settings file after the sections are added, and saved back when the collapsible
 * control is removed. Clicking the apply button raises OnControlChanged, passing the current
 * object and its id to subscribers.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Quatania.CADInterfaceMgd;
using Quatania.CADFactoryMgd;

using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd.PiattforBisMgd;
using Quatania.CDTranslatorMgd;

using Quatania.CDGeomMgd.Tracciato;
using Quatania.CDGeomMgd.Elementi;
using Quatania.CDGeomMgd.Transizioni_0810Mgd;
using Quatania.CDGeomMgd.Normativa;
using Quatania.CDGeomMgd.Normativa.PiattaforInterfaces;

using Quatania.CollapsibleCtrl;
using Quatania.SettingsIO;
using Quatania.ProjectManager;

namespace Quatania.PaletteNormativaTracciato
{
    public partial class PaletteNormativa : NormativaCtrl, ICDPropertyPalette
    {
        #region Variabili di progettazione

        /// <summary>
        /// Translation dictionary obtained in the constructor and used for the palette name and
        /// every section title.
        /// </summary>
        private IDizionarioMgd _diz;

        #endregion
        
        /// <summary>
        /// Holds the sections built by CollapsibleCtrlAddSections; its name "collapsibleControl" is
        /// what OnControlRemoved matches to save state.
        /// </summary>
        private CollapsibleControl _collapsibleControl;
        private bool _sectionsAdded = false;
        /// <summary>
        /// Number of sections currently added, which is also the number of flag characters read
        /// from and written to the settings file.
        /// </summary>
        private int _nSection = 0;


        #region ICDPropertyPalette.OnControlChanged
        /// <summary>
        /// Backing delegate for the explicitly implemented OnControlChanged event; it is null while
        /// there are no subscribers.
        /// </summary>
        private event EventHandler CDPropertyPaletteChangedEvent;

        event EventHandler ICDPropertyPalette.OnControlChanged
        {
            // The first subscriber is assigned directly; later ones are combined while holding a
            // lock on the current delegate instance.
            add
            {
                if (CDPropertyPaletteChangedEvent != null)
                {
                    lock (CDPropertyPaletteChangedEvent)
                    {
                        CDPropertyPaletteChangedEvent += value;
                    }
                }
                else
                    CDPropertyPaletteChangedEvent = value;
            }
            // Removing does nothing when there are no subscribers.
            remove
            {
                if (CDPropertyPaletteChangedEvent != null)
                {
                    lock (CDPropertyPaletteChangedEvent)
                    {
                        CDPropertyPaletteChangedEvent -= value;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Starts at -1 so the first successfully loaded object always counts as a type change and
        /// builds the sections.
        /// </summary>
        private int _tipoTracciato = -1;
        /// <summary>
        /// File name only, appended to the CD path whenever settings are read or written.
        /// </summary>
        private string _paletteSettingsXmlFileName = "paletteSettings.xml";

        public PaletteNormativa()
        {
            // Obtained before InitializeComponent because the palette name just below is
            // translated with it.
            _diz = IDizionarioFactoryMgd.getFactory().getDizionario("paletteNormativa.dll");

            InitializeComponent();
            this.Name = _diz.TrMsg("Piattaforme");
            piattaformeGrid.Anchor |= AnchorStyles.Right;

            // Must run after InitializeComponent, because it positions the new control from
            // piattaformeGrid's location and height.
            creaCollapsibleCtrl();
        }

        private void PaletteNormativa_ControlRemoved(object sender, ControlEventArgs e)
        {
        }

        /// <summary>
        /// Releases the native pointer of the loaded tracciato, if it is still valid, when the
        /// palette is garbage collected.
        /// </summary>
        ~PaletteNormativa()
        {
            if (trac != null)
                if (trac.isValido())
                    trac.liberaPtr();
        }

        /// <summary>
        /// Places the collapsible control just below the grid and sizes it to fill the rest of the
        /// client area. For example, with client height 400, grid Y 50, grid height 100 and margin
        /// vertical 6, the height is 400 - 150 - 6 - 2 = 242.
        /// </summary>
        private void creaCollapsibleCtrl()
        {
            this._collapsibleControl = new CollapsibleControl();

            this.SuspendLayout();
            // 
            // collapsibleControl
            // 
            this._collapsibleControl.Location = new System.Drawing.Point(0, this.piattaformeGrid.Location.Y + this.piattaformeGrid.Height + this.piattaformeGrid.Margin.Bottom);
            this._collapsibleControl.Name = "collapsibleControl";
            this._collapsibleControl.TabIndex = 0;
            this._collapsibleControl.Width = this.ClientSize.Width - 1;
            this._collapsibleControl.Height = this.ClientSize.Height - (this.piattaformeGrid.Location.Y + this.piattaformeGrid.Height) - this._collapsibleControl.Margin.Vertical - 2;
            this._collapsibleControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._collapsibleControl);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// A null id or the id already shown skips loading; aggiorna() at the end still runs in
        /// every case.
        /// </summary>
        public void aggiorna(IObjectIdMgd objId)
        {
            if (!objId.isNull())
            {
                if (tracId == null ||
                    (tracId != null && !tracId.Equals(objId)))
                {
                    //      l'oggetto e' stato cambiato

                    ITracciato_0810 tracNew = (ITracciato_0810)
                        (ITracciatoFactoryMgd.getFactory(0)
                        .getTracciato(0));
                    // The swap happens only when caricaDaId returns 1; on any other result the
                    // previous object and id stay in place.
                    if (tracNew.caricaDaId(objId.asInt64()) == 1)
                    {
                        resetAll();

                        // Frees the old object's native pointer before the reference is
                        // overwritten, since nothing else would release it.
                        if (trac != null)
                            if (trac.isValido())
                                trac.liberaPtr();
                        trac = tracNew;
                        tracId = objId;

                        int tipoTracciatoOld = _tipoTracciato;
                        _tipoTracciato = trac.getTipoTracciato();

                        // Panels and sections are rebuilt only when the object type differs from
                        // the previous one. A new object of the same type reuses the existing
                        // sections and their expanded state.
                        if (tipoTracciatoOld != _tipoTracciato)
                        {
                            _collapsibleControl.Reset();
                            creaPanels(_tipoTracciato);
                            CollapsibleCtrlAddSections();
                        }
                    }
                }
            }
            
            aggiorna();  
        }

        protected override void buttonApplica_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            
            // Copies the delegate to a local, so an unsubscribe between the null check and the
            // call cannot leave a null handler to invoke.
            EventHandler hnd = CDPropertyPaletteChangedEvent;
            if (hnd != null)
            {
                CDPropertyPaletteChangedEventArgs ev =
                    new CDPropertyPaletteChangedEventArgs();
                ev.obj = this.trac;
                ev.objId = this.tracId;
                hnd(this, ev); //scatena l'evento  
                // The button is disabled only when some handler received the event.
                this.buttonApplica.Enabled = false;
            }

            this.Cursor = Cursors.Default;
        }

        protected override void NormativaCtrl_SizeChanged(object sender, EventArgs e)
        {
            // Size changes can arrive before creaCollapsibleCtrl has run, when there is nothing to
            // lay out yet.
            if (_collapsibleControl == null)
                return;

            piattaformeGrid.Width = this.ClientSize.Width - 1;
            labelPiattaformaGrid.Width = this.ClientSize.Width - 1;

            // The combo box takes whatever width remains after its own left offset, the apply
            // button and both margins.
            cb_listaNorme.Width = this.ClientSize.Width
              - cb_listaNorme.Left
              - this.buttonApplica.Width - this.buttonApplica.Margin.Left
              - cb_listaNorme.Margin.Right;

            buttonApplica.Left = cb_listaNorme.Right + cb_listaNorme.Margin.Right + buttonApplica.Margin.Left;


            this._collapsibleControl.Location = new System.Drawing.Point(0, this.piattaformeGrid.Location.Y + this.piattaformeGrid.Height + this.piattaformeGrid.Margin.Bottom);
            this._collapsibleControl.Width = this.ClientSize.Width - 1;
            this._collapsibleControl.Height = this.ClientSize.Height - (this.piattaformeGrid.Location.Y + this.piattaformeGrid.Height) - this._collapsibleControl.Margin.Vertical;
        }

        /// <summary>
        /// Sections are added in a fixed order: Dati Normativa, then for type 2 Corsie and
        /// Piattaforma, then Dati Generali. That gives four sections for type 2 and two otherwise,
        /// and the flag string's characters follow this order.
        /// </summary>
        void CollapsibleCtrlAddSections()
        {
            _nSection = 0;

            CollapsibleControlSection sectionInfoNorma =
                new CollapsibleControlSection(_diz.TrMsg("Dati Normativa"), infoNorma);
            this._collapsibleControl.AddSection(sectionInfoNorma);
            _nSection++;

            if (_tipoTracciato == 2)
            {
                CollapsibleControlSection sectionCorsie =
                    new CollapsibleControlSection(_diz.TrMsg("Corsie (da interno ad esterno)"), corsie);
                this._collapsibleControl.AddSection(sectionCorsie);
                _nSection++;

                CollapsibleControlSection sectionPiattaforma =
                    new CollapsibleControlSection(_diz.TrMsg("Piattaforma Stradale"), piattaforma);
                this._collapsibleControl.AddSection(sectionPiattaforma);
                _nSection++;
            }

            CollapsibleControlSection sectionDatiGenerali =
                new CollapsibleControlSection(_diz.TrMsg("Dati Generali"), datiGenerali);
            this._collapsibleControl.AddSection(sectionDatiGenerali);
            _nSection++;

            // Flags are applied only after every section exists, because Expand addresses sections
            // by index.
            collapsibleFlagsFromXML();
        }

        /// <summary>
        /// With no settings file, every section starts collapsed.
        /// </summary>
        private void collapsibleFlagsFromXML()
        {
            string settingsXmlFileName = CDProjectManager.Utils().GetCDPath() + this._paletteSettingsXmlFileName;

            if (!System.IO.File.Exists(settingsXmlFileName))
            {
                for (int iSec = 0; iSec < _nSection; iSec++)
                    this._collapsibleControl.Expand(iSec, false);

                return;
            }

            ISettingsIO xmlReader = new Xml(settingsXmlFileName);
            String flags = "";
            // Type 2 reads the road key and type 0 the railway key. Any other type leaves flags
            // empty, so the method returns below without changing any section.
            if (_tipoTracciato == 2)
            {
                flags = (String)xmlReader.GetValue(
                            "TRACCIATO_STRADALE_SET",
                            "PALETTE_NORMATIVA_COLLAPSIBLE_FLAGS");
            }
            else if (_tipoTracciato == 0)
            {
                flags = (String)xmlReader.GetValue(
                            "TRACCIATO_FERROVIARIO_SET",
                            "PALETTE_NORMATIVA_COLLAPSIBLE_FLAGS");
            }

            if (flags == null)
                return;
            if (flags == "")
                return;

            // Each character is one section's state, '0' or '1', converted to an int and then to
            // bool. For example, "1011" expands sections 0, 2 and 3 and collapses section 1.
            for (int iSec = 0; iSec < _nSection; iSec++)
            {
                String sec = flags[iSec].ToString();
                bool expanded = Convert.ToBoolean(Convert.ToInt32(sec));

                this._collapsibleControl.Expand(iSec, expanded);
            }
        }

        /// <summary>
        /// Builds one digit per section from the current state. For example, four sections with
        /// only the first and last expanded give "1001". The string is stored under the same
        /// type-specific key that collapsibleFlagsFromXML reads.
        /// </summary>
        private void collapsibleFlagsToXML()
        {
            String collFlagsString = "";
            for (int iSec = 0; iSec < _nSection; iSec++)
            {
                int expanded = Convert.ToInt32(this._collapsibleControl.Expand(iSec));
                collFlagsString += expanded.ToString();
            }

            string settingsXmlFileName = CDProjectManager.Utils().GetCDPath() + this._paletteSettingsXmlFileName;
            ISettingsIO xmlWriter = new Xml(settingsXmlFileName);

            if (_tipoTracciato == 2)
            {
                xmlWriter.SetValue(
                            "TRACCIATO_STRADALE_SET",
                            "PALETTE_NORMATIVA_COLLAPSIBLE_FLAGS",
                            collFlagsString);
            }
            else if (_tipoTracciato == 0)
            {
                xmlWriter.SetValue(
                            "TRACCIATO_FERROVIARIO_SET",
                            "PALETTE_NORMATIVA_COLLAPSIBLE_FLAGS",
                            collFlagsString);
            }
        }

        #region Eventi

        /// <summary>
        /// Lets the user pick a point in the CAD drawing and returns it through pnt.
        /// </summary>
        protected override void OnProgPiattaformaButtonClick(
            string msg, out IPoint3DMgd pnt)
        {
            CADFactoryClass factory =
                CADFactoryClass.GetFactory(CadType.Autocad);
            pnt = factory.GetNewCADPoint3D();

            PropertyPaletteSet paletteSet = CDProjectManager.getPropertyPaletteSet();
            // Focus is released so the drawing can take the pick, and it is restored afterwards.
            paletteSet.KeepFocus = false;

            // A return of 0 from GetPoint sets pnt to null, so the caller gets no point.
            if (factory.GetGeneralUtils().GetPoint(
                null,
                msg,
                pnt) == 0)
                pnt = null;

            paletteSet.KeepFocus = true;
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            // State is saved only when the collapsible control itself is removed, matched by the
            // name set in creaCollapsibleCtrl.
            if (e.Control.Name == "collapsibleControl")
            {
                collapsibleFlagsToXML();
            }
        }
        #endregion
    }
}
