/*
 * Builds an "XR(vertex;value+symbol)" string from three combo boxes and raises LeggeChanged with
 * it whenever an input changes. comboBoxMisura picks metres (index 0) or percent (index 1), and
 * the picture shows the matching bitmap. Picking one of the listed values (RS, RD, -RS, -RD)
 * forces percent mode, while switching to metres clears such a value.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using Quatania.CDTranslatorMgd;

namespace Quatania.SezioniParametriche
{
    [ExcludeFromCodeCoverage]
    public partial class XRControl : UserControl, ILeggeControl
    {
        public XRControl()
        {
            InitializeComponent();
            // This fires both SelectedIndexChanged handlers wired in the designer, but
            // LeggeChanged has no subscribers yet.
            comboBoxMisura.SelectedIndex = 0;
            traduciStringhe();
        }

        private void traduciStringhe()
        {
            IDizionarioMgd dizionario = IDizionarioFactoryMgd.getFactory().getDizionario("SezioniParametriche.dll");
            label1.Text = dizionario.TrMsg(label1.Text);
        }

        #region Events

        private void comboBoxValore_TextChanged(object sender, EventArgs e)
        {
            // Choosing, say, "RD" sets percent mode, which swaps the bitmap and raises
            // LeggeChanged once before the slope check below may raise it again.
            if (comboBoxValore.Items.Contains(comboBoxValore.Text))
                comboBoxMisura.SelectedIndex = 1;
            switch (comboBoxMisura.SelectedIndex)
            {
                case 0: if (GestioneComboBox.distanzaChanged(comboBoxValore))
                        OnLeggeChanged();
                    break;
                case 1: if (GestioneComboBox.pendenzaChanged(comboBoxValore))
                        OnLeggeChanged();
                    break;
            }
        }

        private void comboBoxMisura_TextChanged(object sender, EventArgs e)
        {
            // Clearing the text re-enters comboBoxValore_TextChanged, which runs the metres check
            // on an empty value.
            if (comboBoxMisura.SelectedIndex == 0 && comboBoxValore.Items.Contains(comboBoxValore.Text))
                comboBoxValore.Text = "";

            OnLeggeChanged();
        }

        private void comboBoxVertice_TextChanged(object sender, EventArgs e)
        {
            // When trimming changes the text, the assignment re-enters this handler with the text
            // already trimmed, so LeggeChanged can fire twice for one edit.
            comboBoxVertice.Text = comboBoxVertice.Text.Trim();
            OnLeggeChanged();
        }

        private void comboBoxMisura_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (comboBoxMisura.SelectedIndex)
            {
                case 0:
                    pictureBoxXR.Image = Properties.Resources.XRdBitmap;
                    break;
                case 1:
                    pictureBoxXR.Image = Properties.Resources.XRpBitmap;
                    break;
            }
        }

        #endregion

        #region ILeggeControl Members

        public event LeggeControlEventHandler LeggeChanged;

        void OnLeggeChanged()
        {
            LeggeControlEventArgs e = new LeggeControlEventArgs(getStringa());
            if (LeggeChanged != null)
                LeggeChanged(this, e);
        }

        public string getStringa()
        {
            string simbolo = GestioneComboBox.percSimbol(comboBoxMisura, comboBoxValore);
            // For example, vertex "P1", value "5" and an empty symbol give "XR(P1;5)".
            return "XR(" + comboBoxVertice.Text + ";" + comboBoxValore.Text + simbolo + ")";
        }

        #endregion
    }
}
