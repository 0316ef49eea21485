/*
 * Builds a P2P law string from two point combos, two slope combos and two unit selectors, and
 * sends it to listeners through LeggeChanged. Every accepted edit rebuilds the whole string in
 * getStringa. A slope edit raises the event only when GestioneComboBox accepts the text as empty,
 * a preset or a number. Point names can also be dropped in as text.
 */
using System;
using System.Windows.Forms;
using Quatania.CDTranslatorMgd;

namespace Quatania.SezioniParametriche
{
	/// <summary>
	/// The P2P law panel: the meeting of two slopes from two points: P2P(point1;point2;slope1;slope2).
	/// </summary>
	public class P2PControl : System.Windows.Forms.UserControl, ILeggeControl
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.PictureBox pictureBoxP2P;
		public System.Windows.Forms.ComboBox comboBoxVertice1;
		public System.Windows.Forms.ComboBox comboBoxPendenza1;
		public System.Windows.Forms.ComboBox comboBoxPendenzaUnita1;
		public System.Windows.Forms.ComboBox comboBoxVertice2;
		public System.Windows.Forms.ComboBox comboBoxPendenza2;
		public System.Windows.Forms.ComboBox comboBoxPendenzaUnita2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;

		public P2PControl()
		{
			InitializeComponent();
			// Slopes start in percent (index 1), as in ETControl.
			this.comboBoxPendenzaUnita1.SelectedIndex = 1;
			// Setting the index raises SelectedIndexChanged and so OnLeggeChanged, but no listener
			// can be attached inside the constructor yet, so nothing is sent.
			this.comboBoxPendenzaUnita2.SelectedIndex = 1;
			// Runs after InitializeComponent because the label texts it set are the lookup keys
			// for translation.
			traduciStringhe();
		}

		private void traduciStringhe()
		{
			IDizionarioMgd dizionario = IDizionarioFactoryMgd.getFactory().getDizionario("SezioniParametriche.dll");
			this.label1.Text = dizionario.TrMsg(this.label1.Text);
			this.label2.Text = dizionario.TrMsg(this.label2.Text);
			this.label3.Text = dizionario.TrMsg(this.label3.Text);
			this.label4.Text = dizionario.TrMsg(this.label4.Text);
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
			this.pictureBoxP2P = new System.Windows.Forms.PictureBox();
			this.comboBoxVertice1 = new System.Windows.Forms.ComboBox();
			this.comboBoxPendenza1 = new System.Windows.Forms.ComboBox();
			this.comboBoxPendenzaUnita1 = new System.Windows.Forms.ComboBox();
			this.comboBoxVertice2 = new System.Windows.Forms.ComboBox();
			this.comboBoxPendenza2 = new System.Windows.Forms.ComboBox();
			this.comboBoxPendenzaUnita2 = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxP2P)).BeginInit();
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
			this.label2.Text = "Pendenza 1:";
			// 
			// comboBoxPendenza1
			// 
			this.comboBoxPendenza1.BackColor = System.Drawing.Color.FromArgb(231, 231, 214);
			this.comboBoxPendenza1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.comboBoxPendenza1.FormattingEnabled = true;
			this.comboBoxPendenza1.Items.AddRange(new object[] {
													"RS",
													"RD",
													"-RS",
													"-RD"});
			this.comboBoxPendenza1.Location = new System.Drawing.Point(61, 58);
			this.comboBoxPendenza1.Name = "comboBoxPendenza1";
			this.comboBoxPendenza1.Size = new System.Drawing.Size(55, 21);
			this.comboBoxPendenza1.TabIndex = 1;
			this.comboBoxPendenza1.TextChanged += new System.EventHandler(this.comboBoxPendenza_TextChanged);
			// 
			// comboBoxPendenzaUnita1
			// 
			this.comboBoxPendenzaUnita1.BackColor = System.Drawing.Color.FromArgb(231, 231, 214);
			this.comboBoxPendenzaUnita1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxPendenzaUnita1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.comboBoxPendenzaUnita1.FormattingEnabled = true;
			this.comboBoxPendenzaUnita1.Items.AddRange(new object[] {
													 "g",
													 "%"});
			this.comboBoxPendenzaUnita1.Location = new System.Drawing.Point(117, 58);
			this.comboBoxPendenzaUnita1.Name = "comboBoxPendenzaUnita1";
			this.comboBoxPendenzaUnita1.Size = new System.Drawing.Size(37, 21);
			this.comboBoxPendenzaUnita1.TabIndex = 2;
			this.comboBoxPendenzaUnita1.SelectedIndexChanged += new System.EventHandler(this.comboBoxPendenzaUnita_TextChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.BackColor = System.Drawing.Color.FromArgb(231, 231, 214);
			this.label3.Location = new System.Drawing.Point(157, 41);
			this.label3.Name = "label3";
			this.label3.TabIndex = 23;
			this.label3.Text = "Punto 2:";
			// 
			// comboBoxVertice2
			// 
			this.comboBoxVertice2.AllowDrop = true;
			this.comboBoxVertice2.BackColor = System.Drawing.Color.FromArgb(231, 231, 214);
			this.comboBoxVertice2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.comboBoxVertice2.FormattingEnabled = true;
			this.comboBoxVertice2.Location = new System.Drawing.Point(157, 58);
			this.comboBoxVertice2.Name = "comboBoxVertice2";
			this.comboBoxVertice2.Size = new System.Drawing.Size(55, 21);
			this.comboBoxVertice2.TabIndex = 3;
			this.comboBoxVertice2.DragDrop += new System.Windows.Forms.DragEventHandler(this.comboBoxVertice_DragDrop);
			this.comboBoxVertice2.DragEnter += new System.Windows.Forms.DragEventHandler(this.comboBoxVertice_DragEnter);
			this.comboBoxVertice2.TextChanged += new System.EventHandler(this.comboBoxVertice_TextChanged);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.BackColor = System.Drawing.Color.FromArgb(231, 231, 214);
			this.label4.Location = new System.Drawing.Point(215, 41);
			this.label4.Name = "label4";
			this.label4.TabIndex = 24;
			this.label4.Text = "Pendenza 2:";
			// 
			// comboBoxPendenza2
			// 
			this.comboBoxPendenza2.BackColor = System.Drawing.Color.FromArgb(231, 231, 214);
			this.comboBoxPendenza2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.comboBoxPendenza2.FormattingEnabled = true;
			this.comboBoxPendenza2.Items.AddRange(new object[] {
													"RS",
													"RD",
													"-RS",
													"-RD"});
			this.comboBoxPendenza2.Location = new System.Drawing.Point(215, 58);
			this.comboBoxPendenza2.Name = "comboBoxPendenza2";
			this.comboBoxPendenza2.Size = new System.Drawing.Size(55, 21);
			this.comboBoxPendenza2.TabIndex = 4;
			this.comboBoxPendenza2.TextChanged += new System.EventHandler(this.comboBoxPendenza_TextChanged);
			// 
			// comboBoxPendenzaUnita2
			// 
			this.comboBoxPendenzaUnita2.BackColor = System.Drawing.Color.FromArgb(231, 231, 214);
			this.comboBoxPendenzaUnita2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxPendenzaUnita2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.comboBoxPendenzaUnita2.FormattingEnabled = true;
			this.comboBoxPendenzaUnita2.Items.AddRange(new object[] {
													 "g",
													 "%"});
			this.comboBoxPendenzaUnita2.Location = new System.Drawing.Point(271, 58);
			this.comboBoxPendenzaUnita2.Name = "comboBoxPendenzaUnita2";
			this.comboBoxPendenzaUnita2.Size = new System.Drawing.Size(37, 21);
			this.comboBoxPendenzaUnita2.TabIndex = 5;
			this.comboBoxPendenzaUnita2.SelectedIndexChanged += new System.EventHandler(this.comboBoxPendenzaUnita_TextChanged);
			// 
			// pictureBoxP2P
			// 
			this.pictureBoxP2P.BackColor = System.Drawing.SystemColors.Control;
			this.pictureBoxP2P.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBoxP2P.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBoxP2P.Image = Quatania.SezioniParametriche.Properties.Resources.P2PBitmap;
			this.pictureBoxP2P.Location = new System.Drawing.Point(0, 0);
			this.pictureBoxP2P.Name = "pictureBoxP2P";
			this.pictureBoxP2P.Size = new System.Drawing.Size(314, 195);
			this.pictureBoxP2P.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxP2P.TabStop = false;
			// 
			// P2PControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
													this.label1,
													this.comboBoxVertice1,
													this.label2,
													this.comboBoxPendenza1,
													this.comboBoxPendenzaUnita1,
													this.label3,
													this.comboBoxVertice2,
													this.label4,
													this.comboBoxPendenza2,
													this.comboBoxPendenzaUnita2,
													this.pictureBoxP2P});
			this.Name = "P2PControl";
			this.Size = new System.Drawing.Size(314, 195);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxP2P)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void comboBoxVertice_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Only text data is accepted, so a drag of anything else shows the no-drop cursor.
			if (e.Data.GetDataPresent(DataFormats.StringFormat)) e.Effect = DragDropEffects.Copy;
			else e.Effect = DragDropEffects.None;
		}

		/// <summary>
		/// Setting Text raises TextChanged, so comboBoxVertice_TextChanged trims the dropped name
		/// and announces the new law.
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
			// Both points come first, then both slopes, though the panel shows point, slope,
			// point, slope; e.g. P1, P2, 3 in %, RS gives P2P(P1;P2;3%;RS), because a preset gets
			// no % sign.
			return "P2P(" + this.comboBoxVertice1.Text + ";" + this.comboBoxVertice2.Text + ";" + this.comboBoxPendenza1.Text + GestioneComboBox.percSimbol(this.comboBoxPendenzaUnita1, this.comboBoxPendenza1) + ";" + this.comboBoxPendenza2.Text + GestioneComboBox.percSimbol(this.comboBoxPendenzaUnita2, this.comboBoxPendenza2) + ")";
		}

		private void comboBoxVertice_TextChanged(object sender, System.EventArgs e)
		{
			ComboBox comboBox = (ComboBox)sender;
			// Storing the trimmed text keeps spaces out of the law string.
			comboBox.Text = comboBox.Text.Trim();
			OnLeggeChanged();
		}

		private void comboBoxPendenza_TextChanged(object sender, System.EventArgs e)
		{
			// Partial input such as "-" is neither empty, a preset nor a number, so no event is
			// sent and listeners keep the last valid law.
			if (GestioneComboBox.pendenzaChanged((ComboBox)sender))
				OnLeggeChanged();
		}

		private void comboBoxPendenzaUnita_TextChanged(object sender, System.EventArgs e)
		{
			// Switching units adds or removes the % after a numeric slope, so the law is always
			// rebuilt.
			OnLeggeChanged();
		}
		#endregion
	}
}
