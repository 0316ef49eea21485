using System.Collections;
using System.Windows.Forms;
using Quatania.CDGeomMgd;
using Quatania.CDTranslatorMgd;
using Quatania.CDGeomMgd.Norma;
using Quatania.GenericForms;

namespace Quatania.PaletteNormativaTracciato
{
	/**
	 * Pannello che gestisce la lista dei dati della norma di una piattaforma
	 */
	public partial class InfoNormaPanel : UserControl
	{
	    // Must be a public delegate because it’s an exported member
        public delegate void DatoChangedEventHandler(object sender, DatoEventArgs args);

        // Must be a public event because it's an exported member
        public event DatoChangedEventHandler OnNormaChanged;

        /// <summary>
        /// Created only by the constructor that takes datiReadOnly; with the parameterless
        /// constructor it stays null and aggiornaDatiGriglia cannot be used.
        /// </summary>
        private CDDictionaryControl _infoNormaCtrl;
        private INormaMgd norma;
        private int datoMinStr;
        private int datoMaxStr;
        private int datoMinInt;
        private int datoMaxInt;
        private int datoMinReale;
        private int datoMaxReale;

        private bool isInAggiornamento;
        private bool isChanged;
        private IDizionarioMgd _diz = IDizionarioFactoryMgd.getFactory().getDizionario("paletteNormativa.dll");
        private ArrayList tipiDato = new ArrayList();

        public InfoNormaPanel()
        {
            this.InitializeComponent();
        }

        public InfoNormaPanel(bool datiReadOnly)
        {
            this.InitializeComponent();

            // The dictionary control fills the whole panel and shows the norm's data.
            _infoNormaCtrl = new CDDictionaryControl();
            _infoNormaCtrl.Dock = DockStyle.Fill;
            this.Controls.Add(_infoNormaCtrl);
            traduciStringhe();
        }

        private void traduciStringhe()
        {

        }

        /**
         * Aggiorna le informazioni della norma e la griglia associata
         */
        public int aggiorna(INormaMgd normaPiattaforma, int readOnlyDato)
        {
            if (norma != null)
                norma.DatoChanged -= new DatoEventHandler(norma_DatoChanged);
            norma = normaPiattaforma;
            // The handler is removed from the previous norm before being added to the current one,
            // so every DatoChanged is forwarded once.
            norma.DatoChanged +=new DatoEventHandler(norma_DatoChanged);

            return aggiorna(readOnlyDato);
        }

        /**
         * Aggiorna le informazioni della norma e la griglia associata
         */
        private int aggiorna(int readOnlyDato)
        {
            //Aggiorna dati griglia
            aggiornaDatiGriglia();

            return 1;
        }

        public void aggiornaDatiGriglia()
        {
            // The norm is handed to the dictionary control, which shows its data.
            _infoNormaCtrl.setCDObjectMgd(norma, 0);
        }

        void norma_DatoChanged(object sender, DatoEventArgs e)
        {
            // Forwards the norm's change to this panel's listeners, if any have subscribed.
            DatoChangedEventHandler handler = OnNormaChanged;
            if (handler != null)
                handler(this, e);
        }
	}
}
