/*
 * Shows a caller-filled panel1, which fills the dialog and scrolls, above a 36-pixel button strip.
 * OK and Annulla close the dialog with DialogResult OK or Cancel, and Enter and Esc press them.
 */
using System.Windows.Forms;
using Quatania.CDTranslatorMgd;

namespace Quatania.raccordiProfiloForm
{
	/// <summary>
	/// Dialog that hosts the alignment's norm panel (008 PanelNormativa) in panel1; OK keeps the
	/// edited copy of the alignment, Annulla drops it.
	/// </summary>
	public class NormativaTracciatoForm : System.Windows.Forms.Form
	{
		public System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panelPulsanti;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonAnnulla;

		public IDizionarioMgd diz = IDizionarioFactoryMgd.getFactory().getDizionario("raccordiProfiloForm.dll");

		public NormativaTracciatoForm()
		{
			InitializeComponent();
			// Only Annulla's caption goes through the dictionary; OK stays as written.
			buttonAnnulla.Text = diz.TrMsg(buttonAnnulla.Text);
		}

		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.panelPulsanti = new System.Windows.Forms.Panel();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonAnnulla = new System.Windows.Forms.Button();
			this.panelPulsanti.SuspendLayout();
			this.SuspendLayout();
			this.panel1.AutoScroll = true;
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Name = "panel1";
			this.panelPulsanti.Controls.Add(this.buttonOk);
			this.panelPulsanti.Controls.Add(this.buttonAnnulla);
			this.panelPulsanti.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelPulsanti.Size = new System.Drawing.Size(1044, 36);
			this.buttonOk.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk.Location = new System.Drawing.Point(876, 6);
			this.buttonOk.Size = new System.Drawing.Size(75, 23);
			this.buttonOk.Text = "OK";
			this.buttonAnnulla.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.buttonAnnulla.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonAnnulla.Location = new System.Drawing.Point(960, 6);
			this.buttonAnnulla.Size = new System.Drawing.Size(75, 23);
			this.buttonAnnulla.Text = "Annulla";
			this.AcceptButton = this.buttonOk;
			this.CancelButton = this.buttonAnnulla;
			this.ClientSize = new System.Drawing.Size(1044, 472);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panelPulsanti);
			this.Name = "NormativaTracciatoForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.panelPulsanti.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
