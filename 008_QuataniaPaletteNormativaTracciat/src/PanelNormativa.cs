/*
 * Lays out a NormativaCtrl page as columns of header labels with a sub-panel under each,
 * translating the header texts through a dictionary. The int constructor creates the sub-panels,
 * adds them and places them, and every later resize places them again. A trace type of 2 adds the
 * platform and lane panels. When the base control asks for a platform point, the request is passed
 * to the ProgPiattaformaButtonClick event and the point the handler leaves is returned.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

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
using Quatania.GenericForms;

namespace Quatania.PaletteNormativaTracciato
{
    public partial class PanelNormativa : NormativaCtrl
    {
        /// <summary>
        /// Set only by the int constructor, after creaPanels has run, so OnSizeChanged doesn't
        /// place panels before they exist.
        /// </summary>
        private bool _inizialized = false;

        #region EVENTI

        #region ProgPiattaformaButtonClick
        public delegate void ProgPiattaformaButtonClickEventHandler(object sender, ProgPiattaformaButtonClickEventArgs e);

        public class ProgPiattaformaButtonClickEventArgs : EventArgs
        {
            private string _msg;
            private IPoint3DMgd _pnt;

            public string Msg { get { return _msg; } set { _msg = value; } }
            public IPoint3DMgd Pnt { get { return _pnt; } set { _pnt = value; } }

            /// <summary>
            /// Pnt starts as the default point; handlers may replace it.
            /// </summary>
            public ProgPiattaformaButtonClickEventArgs(string msg, IPoint3DMgd pnt)
            {
                _msg = msg;
                _pnt = pnt;
            }
        }

        public event ProgPiattaformaButtonClickEventHandler ProgPiattaformaButtonClick;

        #endregion

        #endregion

        /// <summary>
        /// A field initializer runs before the constructor body, so traduciStringhe can already use
        /// this dictionary.
        /// </summary>
        private IDizionarioMgd _diz =
            IDizionarioFactoryMgd.getFactory().getDizionario("paletteNormativa.dll");

        /// <summary>
        /// -1 when no type is given; only the value 2 adds the platform and lane panels.
        /// </summary>
        private int _tipoTracciato = -1;

        public PanelNormativa()
        {
            InitializeComponent();
            traduciStringhe();
        }

        /// <summary>
        /// Must run after InitializeComponent, because it translates the texts that method sets,
        /// and the control Name as well.
        /// </summary>
        private void traduciStringhe()
        {
            this.Name = _diz.TrMsg(this.Name);
            labelCorsie.Text = _diz.TrMsg(labelCorsie.Text);
            labelDatiGenerali.Text = _diz.TrMsg(labelDatiGenerali.Text);
            labelImmagine.Text = _diz.TrMsg(labelImmagine.Text);
            labelInfoNorma.Text = _diz.TrMsg(labelInfoNorma.Text);
            labelPiattaforma.Text = _diz.TrMsg(labelPiattaforma.Text);
        }
 
        /// <summary>
        /// this() builds and translates the labels first; only then are the panels created, added
        /// and laid out.
        /// </summary>
        public PanelNormativa(int tipoTracciato)
            : this()
        {
            _tipoTracciato = tipoTracciato;
            _inizialized = true;

            creaPanels(tipoTracciato);

            this.Controls.Add(datiGenerali);
            this.Controls.Add(infoNorma);

            if (tipoTracciato == 2)
            {
                this.Controls.Add(corsie);
                this.Controls.Add(piattaforma);
            }

            this.Controls.Add(immagine);

            PosizionaControlli();
        }

        /// <summary>
        /// Stores the trace in the inherited field, then refreshes through the parameterless
        /// overload.
        /// </summary>
        public void aggiorna(ITracciato_0810 tracciato)
        {
            trac = tracciato;
            aggiorna();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            if (_inizialized)
                PosizionaControlli();
            base.OnSizeChanged(e);
        }

        /// <summary>
        /// Each panel goes directly under its header, matches its width and reaches down to the
        /// next header. Grid example: 233 - (34 + 20) - a vertical margin of 6 = 173.
        /// </summary>
        private void PosizionaControlli()
        {
            piattaformeGrid.Height = labelImmagine.Location.Y -
              (labelPiattaformaGrid.Location.Y + labelPiattaformaGrid.Height) - piattaformeGrid.Margin.Vertical;

            piattaformeGrid.Width = labelPiattaformaGrid.Width;

            datiGenerali.Location = new Point(labelDatiGenerali.Location.X, labelDatiGenerali.Location.Y + labelDatiGenerali.Height);
            datiGenerali.Height = labelPiattaforma.Location.Y - (labelDatiGenerali.Location.Y + labelDatiGenerali.Height + datiGenerali.Margin.Bottom);
            datiGenerali.Width = labelDatiGenerali.Width;

            infoNorma.Location = new Point(labelInfoNorma.Location.X, labelInfoNorma.Location.Y + labelInfoNorma.Height);
            // Runs down to this.Bottom. With Bottom at 400 and a bottom margin of 3: 400 - (10 +
            // 20 + 3) = 367.
            infoNorma.Height = this.Bottom - (labelInfoNorma.Location.Y + labelInfoNorma.Height + infoNorma.Margin.Bottom);
            infoNorma.Width = labelInfoNorma.Width;

            // The platform and lane panels are added only for type 2, so they are placed only
            // then.
            if (_tipoTracciato == 2)
            {
                piattaforma.Location = new Point(labelPiattaforma.Location.X, labelPiattaforma.Location.Y + labelPiattaforma.Height);
                piattaforma.Height = labelCorsie.Location.Y - (labelPiattaforma.Location.Y + labelPiattaforma.Height + piattaforma.Margin.Bottom);
                piattaforma.Width = labelPiattaforma.Width;

                corsie.Location = new Point(labelCorsie.Location.X, labelCorsie.Location.Y + labelCorsie.Height);
                corsie.Height = this.Bottom - (labelCorsie.Location.Y + labelCorsie.Height + corsie.Margin.Bottom);
                corsie.Width = labelCorsie.Width;
            }

            immagine.Location = new Point(labelImmagine.Location.X, labelImmagine.Location.Y + labelImmagine.Height);
            immagine.Height = this.Bottom - (labelImmagine.Location.Y + labelImmagine.Height + immagine.Margin.Bottom);
            immagine.Width = labelImmagine.Width;
        }
    
        protected override void OnProgPiattaformaButtonClick(string msg, out IPoint3DMgd pnt)
        {
            // A new AutoCAD point is created first, so pnt is assigned even when no handler is
            // attached.
            CADFactoryClass factory =
                CADFactoryClass.GetFactory(CadType.Autocad);
            pnt = factory.GetNewCADPoint3D();

            if (ProgPiattaformaButtonClick != null)
            {
                ProgPiattaformaButtonClickEventArgs e =
                    new ProgPiattaformaButtonClickEventArgs(msg, pnt);
                ProgPiattaformaButtonClick(this, e);
                // The handler's Pnt is read back, so a point it sets reaches the caller.
                pnt = e.Pnt;
            }
            else
                MessageBox.Show(
                    "Gestire l'evento PanelNormativa.ProgPiattaformaButtonClick");
        }

    }
}
