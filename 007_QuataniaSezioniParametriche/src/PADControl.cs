/*
 * Builds a PAD law string from a point, a distance, a slope and its unit, and sends it to
 * listeners through LeggeChanged. Each accepted edit rebuilds the full string in getStringa.
 * Distance and slope edits raise the event only when GestioneComboBox accepts their text, so
 * half-typed values are not announced. The point can also be dropped in as text.
 */
using System;
using System.Windows.Forms;
using Quatania.CDTranslatorMgd;

namespace Quatania.SezioniParametriche
{
	/// <summary>
	/// The PAD law panel: a slope from a point after a distance: PAD(point;distance;slope), e.g. PAD(P1;2;3%).
	/// </summary>
	public class PADControl : System.Windows.Forms.UserControl, ILeggeControl
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.PictureBox pictureBoxPAD;
		public System.Windows.Forms.ComboBox comboBoxVertice;
		public System.Windows.Forms.ComboBox comboBoxDistanza;
		public System.Windows.Forms.ComboBox comboBoxPendenza;
		public System.Windows.Forms.ComboBox comboBoxPendenzaUnita;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;

		public PADControl()
		{
			// Creates the combos and wires their handlers, so setting the unit index below already
			// raises LeggeChanged, though no listener exists yet.
			InitializeComponent();
			// Slopes start in percent (index 1), as in ETControl.
			this.comboBoxPendenzaUnita.SelectedIndex = 1;
			// Uses the label texts set by InitializeComponent as the translation keys, so it must
			// come after it.
			traduciStringhe();
		}

		private void traduciStringhe()
		{
			IDizionarioMgd dizionario = IDizionarioFactoryMgd.getFactory().getDizionario("SezioniParametriche.dll");
			this.label1.Text = dizionario.TrMsg(this.label1.Text);
			this.label2.Text = dizionario.TrMsg(this.label2.Text);
			this.label3.Text = dizionario.TrMsg(this.label3.Text);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.pictureBoxPAD = new System.Windows.Forms.PictureBox();
			this.comboBoxVertice = new System.Windows.Forms.ComboBox();
			this.comboBoxDistanza = new System.Windows.Forms.ComboBox();
			this.comboBoxPendenza = new System.Windows.Forms.ComboBox();
			this.comboBoxPendenzaUnita = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxPAD)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.FromArgb(231, 231, 214);
			this.label1.Location = new System.Drawing.Point(3, 41);
			this.label1.Name = "label1";
			this.label1.TabIndex = 21;
			this.label1.Text = "Punto:";
			// 
			// comboBoxVertice
			// 
			this.comboBoxVertice.AllowDrop = true;
			this.comboBoxVertice.BackColor = System.Drawing.Color.FromArgb(231, 231, 214);
			this.comboBoxVertice.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.comboBoxVertice.FormattingEnabled = true;
			this.comboBoxVertice.Location = new System.Drawing.Point(3, 58);
			this.comboBoxVertice.Name = "comboBoxVertice";
			this.comboBoxVertice.Size = new System.Drawing.Size(55, 21);
			this.comboBoxVertice.TabIndex = 0;
			this.comboBoxVertice.DragDrop += new System.Windows.Forms.DragEventHandler(this.comboBoxVertice_DragDrop);
			this.comboBoxVertice.DragEnter += new System.Windows.Forms.DragEventHandler(this.comboBoxVertice_DragEnter);
			this.comboBoxVertice.TextChanged += new System.EventHandler(this.comboBoxVertice_TextChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.BackColor = System.Drawing.Color.FromArgb(231, 231, 214);
			this.label2.Location = new System.Drawing.Point(61, 41);
			this.label2.Name = "label2";
			this.label2.TabIndex = 22;
			this.label2.Text = "Distanza:";
			// 
			// comboBoxDistanza
			// 
			this.comboBoxDistanza.BackColor = System.Drawing.Color.FromArgb(231, 231, 214);
			this.comboBoxDistanza.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.comboBoxDistanza.FormattingEnabled = true;
			this.comboBoxDistanza.Location = new System.Drawing.Point(61, 58);
			this.comboBoxDistanza.Name = "comboBoxDistanza";
			this.comboBoxDistanza.Size = new System.Drawing.Size(55, 21);
			this.comboBoxDistanza.TabIndex = 1;
			this.comboBoxDistanza.TextChanged += new System.EventHandler(this.comboBoxDistanza_TextChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.BackColor = System.Drawing.Color.FromArgb(231, 231, 214);
			this.label3.Location = new System.Drawing.Point(119, 41);
			this.label3.Name = "label3";
			this.label3.TabIndex = 23;
			this.label3.Text = "Pendenza:";
			// 
			// comboBoxPendenza
			// 
			this.comboBoxPendenza.BackColor = System.Drawing.Color.FromArgb(231, 231, 214);
			this.comboBoxPendenza.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.comboBoxPendenza.FormattingEnabled = true;
			this.comboBoxPendenza.Items.AddRange(new object[] {
													"RS",
													"RD",
													"-RS",
													"-RD"});
			this.comboBoxPendenza.Location = new System.Drawing.Point(119, 58);
			this.comboBoxPendenza.Name = "comboBoxPendenza";
			this.comboBoxPendenza.Size = new System.Drawing.Size(55, 21);
			this.comboBoxPendenza.TabIndex = 2;
			this.comboBoxPendenza.TextChanged += new System.EventHandler(this.comboBoxPendenza_TextChanged);
			// 
			// comboBoxPendenzaUnita
			// 
			this.comboBoxPendenzaUnita.BackColor = System.Drawing.Color.FromArgb(231, 231, 214);
			this.comboBoxPendenzaUnita.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxPendenzaUnita.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.comboBoxPendenzaUnita.FormattingEnabled = true;
			this.comboBoxPendenzaUnita.Items.AddRange(new object[] {
													 "g",
													 "%"});
			this.comboBoxPendenzaUnita.Location = new System.Drawing.Point(175, 58);
			this.comboBoxPendenzaUnita.Name = "comboBoxPendenzaUnita";
			this.comboBoxPendenzaUnita.Size = new System.Drawing.Size(37, 21);
			this.comboBoxPendenzaUnita.TabIndex = 3;
			this.comboBoxPendenzaUnita.SelectedIndexChanged += new System.EventHandler(this.comboBoxPendenzaUnita_TextChanged);
			// 
			// pictureBoxPAD
			// 
			this.pictureBoxPAD.BackColor = System.Drawing.SystemColors.Control;
			this.pictureBoxPAD.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBoxPAD.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBoxPAD.Image = Quatania.SezioniParametriche.Properties.Resources.PADBitmap;
			this.pictureBoxPAD.Location = new System.Drawing.Point(0, 0);
			this.pictureBoxPAD.Name = "pictureBoxPAD";
			this.pictureBoxPAD.Size = new System.Drawing.Size(300, 195);
			this.pictureBoxPAD.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxPAD.TabStop = false;
			// 
			// PADControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
													this.label1,
													this.comboBoxVertice,
													this.label2,
													this.comboBoxDistanza,
													this.label3,
													this.comboBoxPendenza,
													this.comboBoxPendenzaUnita,
													this.pictureBoxPAD});
			this.Name = "PADControl";
			this.Size = new System.Drawing.Size(300, 195);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxPAD)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void comboBoxVertice_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Only text data gives the copy effect; anything else is refused.
			if (e.Data.GetDataPresent(DataFormats.StringFormat)) e.Effect = DragDropEffects.Copy;
			else e.Effect = DragDropEffects.None;
		}

		/// <summary>
		/// Setting Text raises TextChanged, which trims the name and announces the law.
		/// </summary>
		private void comboBoxVertice_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			((ComboBox)sender).Text = (string)e.Data.GetData(DataFormats.StringFormat);
		}

		#region ILeggeControl Members

		public event LeggeControlEventHandler LeggeChanged;

		private void OnLeggeChanged()
		{
			LeggeControlEventArgs args = new LeggeControlEventArgs(this.getStringa());
			if (LeggeChanged != null)
				LeggeChanged(this, args);
		}

		public string getStringa()
		{
			// Fields keep their order even when empty; e.g. point P1, no distance and slope RD
			// give PAD(P1;;RD), with no % after the preset.
			return "PAD(" + this.comboBoxVertice.Text + ";" + this.comboBoxDistanza.Text + ";" + this.comboBoxPendenza.Text + GestioneComboBox.percSimbol(this.comboBoxPendenzaUnita, this.comboBoxPendenza) + ")";
		}

		private void comboBoxVertice_TextChanged(object sender, System.EventArgs e)
		{
			ComboBox comboBox = (ComboBox)sender;
			// The point name is stored trimmed, so spaces never reach the law string.
			comboBox.Text = comboBox.Text.Trim();
			OnLeggeChanged();
		}

		private void comboBoxDistanza_TextChanged(object sender, System.EventArgs e)
		{
			// The distance combo has no presets, so only empty or numeric text passes; "abc" sends
			// nothing.
			if (GestioneComboBox.distanzaChanged((ComboBox)sender))
				OnLeggeChanged();
		}

		private void comboBoxPendenza_TextChanged(object sender, System.EventArgs e)
		{
			// A slope also passes as RS, RD, -RS or -RD, the combo's preset items.
			if (GestioneComboBox.pendenzaChanged((ComboBox)sender))
				OnLeggeChanged();
		}

		private void comboBoxPendenzaUnita_TextChanged(object sender, System.EventArgs e)
		{
			// The unit decides whether % follows a numeric slope, so every switch rebuilds the
			// law.
			OnLeggeChanged();
		}
		#endregion
	}
}
