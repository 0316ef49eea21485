/*
 * Exposes each control of a small fixed dialog as a property. The caller sets the current values,
 * shows the form and, on DialogResult OK, reads them back; nothing is validated or applied here.
 * The constructor builds the controls and then translates their captions.
 */
using System.Windows.Forms;
using Quatania.CDTranslatorMgd;

namespace Quatania.raccordiProfiloForm
{
	/// <summary>
	/// Mini-form "Imposta Raccordi": curve type (3111 circular, 3112 parabolic) and design speed
	/// applied to every vertical curve of the profile; the caller fills it and reads it back on OK.
	/// </summary>
	public class impostaRaccordiForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBoxTipo;
		private System.Windows.Forms.RadioButton radioButtonCircolare;
		private System.Windows.Forms.RadioButton radioButtonParabolico;
		private System.Windows.Forms.CheckBox checkBoxVpDiag;
		private System.Windows.Forms.Label labelVpCost;
		/// <summary>
		/// Not tied to checkBoxVpDiag: both stay editable whatever the check box says.
		/// </summary>
		private System.Windows.Forms.NumericUpDown numericVpCost;
		private System.Windows.Forms.Label labelIntervallo;
		private System.Windows.Forms.CheckBox checkBoxSorpasso;
		private System.Windows.Forms.CheckBox checkBoxCambiamentoCorsia;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonAnnulla;

		public IDizionarioMgd diz = IDizionarioFactoryMgd.getFactory().getDizionario("raccordiProfiloForm.dll");

		public impostaRaccordiForm()
		{
			InitializeComponent();
			trForm();
		}

		public int tipoRaccordo
		{
			// Any code other than 3112 selects circular, so setting 3000 reads back as 3111.
			get { return radioButtonParabolico.Checked ? 3112 : 3111; }
			set { radioButtonParabolico.Checked = value == 3112; radioButtonCircolare.Checked = value != 3112; }
		}

		public bool vpDiag
		{
			get { return checkBoxVpDiag.Checked; }
			set { checkBoxVpDiag.Checked = value; }
		}

		public double vpCost
		{
			get { return (double)numericVpCost.Value; }
			// NumericUpDown throws ArgumentOutOfRangeException for values outside 0..1000, since
			// Minimum keeps its default and Maximum is 1000; the value shows with two decimals.
			set { numericVpCost.Value = (decimal)value; }
		}

		public string intervalloVelocita
		{
			// Shown exactly as given, without translation.
			get { return labelIntervallo.Text; }
			set { labelIntervallo.Text = value; }
		}

		public bool sorpasso
		{
			get { return checkBoxSorpasso.Checked; }
			set { checkBoxSorpasso.Checked = value; }
		}

		public bool cambiamentoCorsia
		{
			get { return checkBoxCambiamentoCorsia.Checked; }
			set { checkBoxCambiamentoCorsia.Checked = value; }
		}

		private void InitializeComponent()
		{
			this.groupBoxTipo = new System.Windows.Forms.GroupBox();
			this.radioButtonCircolare = new System.Windows.Forms.RadioButton();
			this.radioButtonParabolico = new System.Windows.Forms.RadioButton();
			this.checkBoxVpDiag = new System.Windows.Forms.CheckBox();
			this.labelVpCost = new System.Windows.Forms.Label();
			this.numericVpCost = new System.Windows.Forms.NumericUpDown();
			this.labelIntervallo = new System.Windows.Forms.Label();
			this.checkBoxSorpasso = new System.Windows.Forms.CheckBox();
			this.checkBoxCambiamentoCorsia = new System.Windows.Forms.CheckBox();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonAnnulla = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numericVpCost)).BeginInit();
			this.groupBoxTipo.SuspendLayout();
			this.SuspendLayout();
			this.groupBoxTipo.Controls.Add(this.radioButtonCircolare);
			this.groupBoxTipo.Controls.Add(this.radioButtonParabolico);
			this.groupBoxTipo.Location = new System.Drawing.Point(8, 8);
			this.groupBoxTipo.Size = new System.Drawing.Size(264, 48);
			this.groupBoxTipo.Text = "Tipo Raccordo";
			this.radioButtonCircolare.Checked = true;
			this.radioButtonCircolare.Location = new System.Drawing.Point(12, 18);
			this.radioButtonCircolare.Size = new System.Drawing.Size(110, 24);
			this.radioButtonCircolare.Text = "Circolare";
			this.radioButtonParabolico.Location = new System.Drawing.Point(136, 18);
			this.radioButtonParabolico.Size = new System.Drawing.Size(110, 24);
			this.radioButtonParabolico.Text = "Parabolico";
			this.checkBoxVpDiag.Location = new System.Drawing.Point(12, 62);
			this.checkBoxVpDiag.Size = new System.Drawing.Size(260, 24);
			this.checkBoxVpDiag.Text = "Velocità da diagramma";
			this.labelVpCost.Location = new System.Drawing.Point(12, 92);
			this.labelVpCost.Size = new System.Drawing.Size(150, 20);
			this.labelVpCost.Text = "Velocità costante (km/h)";
			this.numericVpCost.DecimalPlaces = 2;
			this.numericVpCost.Maximum = new decimal(1000);
			this.numericVpCost.Location = new System.Drawing.Point(172, 90);
			this.numericVpCost.Size = new System.Drawing.Size(100, 20);
			this.labelIntervallo.Location = new System.Drawing.Point(12, 116);
			this.labelIntervallo.Size = new System.Drawing.Size(260, 20);
			this.checkBoxSorpasso.Location = new System.Drawing.Point(12, 140);
			this.checkBoxSorpasso.Size = new System.Drawing.Size(260, 24);
			this.checkBoxSorpasso.Text = "Sorpasso";
			this.checkBoxCambiamentoCorsia.Location = new System.Drawing.Point(12, 166);
			this.checkBoxCambiamentoCorsia.Size = new System.Drawing.Size(260, 24);
			this.checkBoxCambiamentoCorsia.Text = "Cambiamento Corsia";
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk.Location = new System.Drawing.Point(112, 200);
			this.buttonOk.Size = new System.Drawing.Size(75, 23);
			this.buttonOk.Text = "OK";
			this.buttonAnnulla.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonAnnulla.Location = new System.Drawing.Point(196, 200);
			this.buttonAnnulla.Size = new System.Drawing.Size(75, 23);
			this.buttonAnnulla.Text = "Annulla";
			this.AcceptButton = this.buttonOk;
			this.CancelButton = this.buttonAnnulla;
			this.ClientSize = new System.Drawing.Size(280, 232);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.groupBoxTipo, this.checkBoxVpDiag, this.labelVpCost, this.numericVpCost, this.labelIntervallo,
				this.checkBoxSorpasso, this.checkBoxCambiamentoCorsia, this.buttonOk, this.buttonAnnulla});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "impostaRaccordiForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Imposta Raccordi";
			((System.ComponentModel.ISupportInitialize)(this.numericVpCost)).EndInit();
			this.groupBoxTipo.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void trForm()
		{
			// Must run after InitializeComponent, because the captions set there serve as the
			// lookup keys; labelIntervallo and OK are left untranslated.
			this.Text = diz.TrMsg(this.Text);
			groupBoxTipo.Text = diz.TrMsg(groupBoxTipo.Text);
			radioButtonCircolare.Text = diz.TrMsg(radioButtonCircolare.Text);
			radioButtonParabolico.Text = diz.TrMsg(radioButtonParabolico.Text);
			checkBoxVpDiag.Text = diz.TrMsg(checkBoxVpDiag.Text);
			labelVpCost.Text = diz.TrMsg(labelVpCost.Text);
			checkBoxSorpasso.Text = diz.TrMsg(checkBoxSorpasso.Text);
			checkBoxCambiamentoCorsia.Text = diz.TrMsg(checkBoxCambiamentoCorsia.Text);
			buttonAnnulla.Text = diz.TrMsg(buttonAnnulla.Text);
		}
	}
}
