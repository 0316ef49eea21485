/*
 * Builds the POP law text from three point names, a distance, a slope and a slope unit. It raises
 * LeggeChanged with the rebuilt text each time one of these inputs changes. Point combos accept
 * dropped strings and trim their own text. Distance and slope edits are reported only when
 * GestioneComboBox accepts them, while a unit change is always reported.
 */
using System;
using System.Windows.Forms;
using Quatania.CDTranslatorMgd;

namespace Quatania.SezioniParametriche
{
	/// <summary>
	/// The POP law panel: a point on the line of two points, at a distance and slope from a third: POP(point1;point2;point3;distance;slope).
	/// </summary>
	public class POPControl : System.Windows.Forms.UserControl, ILeggeControl
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.PictureBox pictureBoxPOP;
		public System.Windows.Forms.ComboBox comboBoxVertice1;
		public System.Windows.Forms.ComboBox comboBoxVertice2;
		public System.Windows.Forms.ComboBox comboBoxVertice3;
		public System.Windows.Forms.ComboBox comboBoxDistanza;
		public System.Windows.Forms.ComboBox comboBoxPendenza;
		public System.Windows.Forms.ComboBox comboBoxPendenzaUnita;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;

		public POPControl()
		{
			// This must run before the unit index is set and before translation, since both use
			// controls it creates. Setting the index fires the unit handler, but nothing can have
			// subscribed to LeggeChanged yet.
			InitializeComponent();
			// Slopes start in percent (index 1), as in ETControl.
			this.comboBoxPendenzaUnita.SelectedIndex = 1;
			traduciStringhe();
		}

		/// <summary>
		/// The designer captions are the lookup keys, so this runs once, right after
		/// InitializeComponent, and replaces each caption with its entry in the
		/// SezioniParametriche.dll dictionary.
		/// </summary>
		private void traduciStringhe()
		{
			IDizionarioMgd dizionario = IDizionarioFactoryMgd.getFactory().getDizionario("SezioniParametriche.dll");
			this.label1.Text = dizionario.TrMsg(this.label1.Text);
			this.label2.Text = dizionario.TrMsg(this.label2.Text);
			this.label3.Text = dizionario.TrMsg(this.label3.Text);
			this.label4.Text = dizionario.TrMsg(this.label4.Text);
			this.label5.Text = dizionario.TrMsg(this.label5.Text);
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
			this.pictureBoxPOP = new System.Windows.Forms.PictureBox();
			this.comboBoxVertice1 = new System.Windows.Forms.ComboBox();
			this.comboBoxVertice2 = new System.Windows.Forms.ComboBox();
			this.comboBoxVertice3 = new System.Windows.Forms.ComboBox();
			this.comboBoxDistanza = new System.Windows.Forms.ComboBox();
			this.comboBoxPendenza = new System.Windows.Forms.ComboBox();
			this.comboBoxPendenzaUnita = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxPOP)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.FromArgb(231, 231, 214);
			this.label1.Location = new System.Drawing.Point(3, 41);
			this.label1.Name = "label1";
			this.label1.TabIndex = 21;
			this.label1.Text = "Punto 1:";
			// 
			// comboBoxVertice1
			// 
			this.comboBoxVertice1.AllowDrop = true;
			this.comboBoxVertice1.BackColor = System.Drawing.Color.FromArgb(231, 231, 214);
			this.comboBoxVertice1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.comboBoxVertice1.FormattingEnabled = true;
			this.comboBoxVertice1.Location = new System.Drawing.Point(3, 58);
			this.comboBoxVertice1.Name = "comboBoxVertice1";
			this.comboBoxVertice1.Size = new System.Drawing.Size(55, 21);
			this.comboBoxVertice1.TabIndex = 0;
			this.comboBoxVertice1.DragDrop += new System.Windows.Forms.DragEventHandler(this.comboBoxVertice_DragDrop);
			this.comboBoxVertice1.DragEnter += new System.Windows.Forms.DragEventHandler(this.comboBoxVertice_DragEnter);
			this.comboBoxVertice1.TextChanged += new System.EventHandler(this.comboBoxVertice_TextChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.BackColor = System.Drawing.Color.FromArgb(231, 231, 214);
			this.label2.Location = new System.Drawing.Point(61, 41);
			this.label2.Name = "label2";
			this.label2.TabIndex = 22;
			this.label2.Text = "Punto 2:";
			// 
			// comboBoxVertice2
			// 
			this.comboBoxVertice2.AllowDrop = true;
			this.comboBoxVertice2.BackColor = System.Drawing.Color.FromArgb(231, 231, 214);
			this.comboBoxVertice2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.comboBoxVertice2.FormattingEnabled = true;
			this.comboBoxVertice2.Location = new System.Drawing.Point(61, 58);
			this.comboBoxVertice2.Name = "comboBoxVertice2";
			this.comboBoxVertice2.Size = new System.Drawing.Size(55, 21);
			this.comboBoxVertice2.TabIndex = 1;
			this.comboBoxVertice2.DragDrop += new System.Windows.Forms.DragEventHandler(this.comboBoxVertice_DragDrop);
			this.comboBoxVertice2.DragEnter += new System.Windows.Forms.DragEventHandler(this.comboBoxVertice_DragEnter);
			this.comboBoxVertice2.TextChanged += new System.EventHandler(this.comboBoxVertice_TextChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.BackColor = System.Drawing.Color.FromArgb(231, 231, 214);
			this.label3.Location = new System.Drawing.Point(119, 41);
			this.label3.Name = "label3";
			this.label3.TabIndex = 23;
			this.label3.Text = "Punto 3:";
			// 
			// comboBoxVertice3
			// 
			this.comboBoxVertice3.AllowDrop = true;
			this.comboBoxVertice3.BackColor = System.Drawing.Color.FromArgb(231, 231, 214);
			this.comboBoxVertice3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.comboBoxVertice3.FormattingEnabled = true;
			this.comboBoxVertice3.Location = new System.Drawing.Point(119, 58);
			this.comboBoxVertice3.Name = "comboBoxVertice3";
			this.comboBoxVertice3.Size = new System.Drawing.Size(55, 21);
			this.comboBoxVertice3.TabIndex = 2;
			this.comboBoxVertice3.DragDrop += new System.Windows.Forms.DragEventHandler(this.comboBoxVertice_DragDrop);
			this.comboBoxVertice3.DragEnter += new System.Windows.Forms.DragEventHandler(this.comboBoxVertice_DragEnter);
			this.comboBoxVertice3.TextChanged += new System.EventHandler(this.comboBoxVertice_TextChanged);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.BackColor = System.Drawing.Color.FromArgb(231, 231, 214);
			this.label4.Location = new System.Drawing.Point(177, 41);
			this.label4.Name = "label4";
			this.label4.TabIndex = 24;
			this.label4.Text = "Distanza:";
			// 
			// comboBoxDistanza
			// 
			this.comboBoxDistanza.BackColor = System.Drawing.Color.FromArgb(231, 231, 214);
			this.comboBoxDistanza.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.comboBoxDistanza.FormattingEnabled = true;
			this.comboBoxDistanza.Location = new System.Drawing.Point(177, 58);
			this.comboBoxDistanza.Name = "comboBoxDistanza";
			this.comboBoxDistanza.Size = new System.Drawing.Size(55, 21);
			this.comboBoxDistanza.TabIndex = 3;
			this.comboBoxDistanza.TextChanged += new System.EventHandler(this.comboBoxDistanza_TextChanged);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.BackColor = System.Drawing.Color.FromArgb(231, 231, 214);
			this.label5.Location = new System.Drawing.Point(235, 41);
			this.label5.Name = "label5";
			this.label5.TabIndex = 25;
			this.label5.Text = "Pendenza:";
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
			this.comboBoxPendenza.Location = new System.Drawing.Point(235, 58);
			this.comboBoxPendenza.Name = "comboBoxPendenza";
			this.comboBoxPendenza.Size = new System.Drawing.Size(55, 21);
			this.comboBoxPendenza.TabIndex = 4;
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
			this.comboBoxPendenzaUnita.Location = new System.Drawing.Point(291, 58);
			this.comboBoxPendenzaUnita.Name = "comboBoxPendenzaUnita";
			this.comboBoxPendenzaUnita.Size = new System.Drawing.Size(37, 21);
			this.comboBoxPendenzaUnita.TabIndex = 5;
			this.comboBoxPendenzaUnita.SelectedIndexChanged += new System.EventHandler(this.comboBoxPendenzaUnita_TextChanged);
			// 
			// pictureBoxPOP
			// 
			this.pictureBoxPOP.BackColor = System.Drawing.SystemColors.Control;
			this.pictureBoxPOP.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBoxPOP.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBoxPOP.Image = Quatania.SezioniParametriche.Properties.Resources.POPBitmap;
			this.pictureBoxPOP.Location = new System.Drawing.Point(0, 0);
			this.pictureBoxPOP.Name = "pictureBoxPOP";
			this.pictureBoxPOP.Size = new System.Drawing.Size(334, 195);
			this.pictureBoxPOP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxPOP.TabStop = false;
			// 
			// POPControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
													this.label1,
													this.comboBoxVertice1,
													this.label2,
													this.comboBoxVertice2,
													this.label3,
													this.comboBoxVertice3,
													this.label4,
													this.comboBoxDistanza,
													this.label5,
													this.comboBoxPendenza,
													this.comboBoxPendenzaUnita,
													this.pictureBoxPOP});
			this.Name = "POPControl";
			this.Size = new System.Drawing.Size(334, 195);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxPOP)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void comboBoxVertice_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.StringFormat)) e.Effect = DragDropEffects.Copy;
			else e.Effect = DragDropEffects.None;
		}

		/// <summary>
		/// Setting Text raises TextChanged, so a dropped name is trimmed and reported like a typed
		/// one.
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
			// With P1, P2, P3, 5 and RS this gives POP(P1;P2;P3;5;RS followed by what percSimbol
			// returns for the unit and slope, then a closing bracket. Empty combos leave empty
			// fields between the semicolons.
			return "POP(" + this.comboBoxVertice1.Text + ";" + this.comboBoxVertice2.Text + ";" + this.comboBoxVertice3.Text + ";" + this.comboBoxDistanza.Text + ";" + this.comboBoxPendenza.Text + GestioneComboBox.percSimbol(this.comboBoxPendenzaUnita, this.comboBoxPendenza) + ")";
		}

		/// <summary>
		/// Assigning the trimmed text re-enters this handler when the text differs, e.g. " P1 "
		/// becomes "P1". The nested call finds nothing left to trim, so listeners hear the event
		/// twice with the trimmed text.
		/// </summary>
		private void comboBoxVertice_TextChanged(object sender, System.EventArgs e)
		{
			ComboBox comboBox = (ComboBox)sender;
			comboBox.Text = comboBox.Text.Trim();
			OnLeggeChanged();
		}

		private void comboBoxDistanza_TextChanged(object sender, System.EventArgs e)
		{
			if (GestioneComboBox.distanzaChanged((ComboBox)sender))
				OnLeggeChanged();
		}

		private void comboBoxPendenza_TextChanged(object sender, System.EventArgs e)
		{
			if (GestioneComboBox.pendenzaChanged((ComboBox)sender))
				OnLeggeChanged();
		}

		private void comboBoxPendenzaUnita_TextChanged(object sender, System.EventArgs e)
		{
			OnLeggeChanged();
		}
		#endregion
	}
}
