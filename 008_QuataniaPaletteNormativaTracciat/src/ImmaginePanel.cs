/*
 * Shows a norm's image stretched in a picture box. aggiorna asks the norm for code -994 and treats
 * the returned string as an image file path. It returns 1 when the bitmap loads, or 0 after
 * clearing the picture.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd.Norma;

namespace Quatania.PaletteNormativaTracciato
{
    public partial class ImmaginePanel : UserControl
    {
        private INormaMgd norma;

        public ImmaginePanel()
        {
            this.InitializeComponent();
        }

        /*
         * Carica l'immagine della norma della piattaforma (se esiste)
         */
        public int aggiorna(INormaMgd normaPiattaforma)
        {
            this.norma = normaPiattaforma;

            DatoMgd dato = new DatoMgd();
            norma.getDato(-994, dato);
            try
            {
                Bitmap imgNorma = new Bitmap(dato.stringa);
                this.pictureBoxNorma.Image = imgNorma;
                return 1;
            }
            catch (ArgumentException)
            {
                // Reached when the Bitmap constructor rejects the path, for example a missing
                // file, so no picture is shown.
                this.pictureBoxNorma.Image = null;
            }

            return 0;
        }
    }
}
