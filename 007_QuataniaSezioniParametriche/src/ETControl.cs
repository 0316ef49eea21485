/*
 * A WinForms user control that lets the user set a vertex and a slope over a stretched picture,
 * and turns them into a law string of the form "ET(vertex;slope+symbol)". Editing any of the three
 * combo boxes funnels into OnLeggeChanged, which rebuilds the string through getStringa and passes
 * it to LeggeChanged subscribers. The vertex box also accepts dropped text. InitializeComponent
 * must run before the unit index is set and the labels are translated.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.EditorInput;
using Quatania.CDGeomMgd;

namespace Quatania.SezioniParametriche
{
	/// <summary>
	/// Summary description for ETControl.
	/// </summary>
	public class ETControl : System.Windows.Forms.UserControl, ILeggeControl
	{
		private LeggeControlEventHandler LeggeChangedHandler;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.Windows.Forms.PictureBox pictureBoxET;
		public System.Windows.Forms.ComboBox comboBoxPendenzaUnita;
		public System.Windows.Forms.ComboBox comboBoxPendenza;
		public System.Windows.Forms.ComboBox comboBoxVertice;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label4;

		public ETControl()
		{
			// This call is required by the Windows.Forms Designer
			InitializeComponent();

			// This selection fires SelectedIndexChanged and thus OnLeggeChanged, but no subscriber
			// can exist yet, so nothing is raised.
			this.comboBoxPendenzaUnita.SelectedIndex=1;

			this.traduciStringhe();
		}

		private void traduciStringhe()
		{
			// The labels' designer texts serve as lookup keys in the dictionary.
			CDTranslatorMgd.IDizionarioMgd dizionario = CDTranslatorMgd.IDizionarioFactoryMgd.getFactory().getDizionario("SezioniParametriche.dll");			

			this.label2.Text = dizionario.TrMsg(label2.Text);
			this.label4.Text = dizionario.TrMsg(label4.Text);
		}

		/// <summary>
		/// Only string data gets the Copy effect, so the cast in DragDrop receives a string.
		/// </summary>
		private void comboBoxVertice_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Make sure that the drag and drop data is a string
			// If not, tell the operating system (OS) that the drag will not work
			// and return from this event
			if (e.Data.GetDataPresent(DataFormats.StringFormat)) e.Effect = DragDropEffects.Copy;
			else  e.Effect = DragDropEffects.None;
			return;
		}

		private void comboBoxVertice_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Add the dropped value to the combo box text area
			string s = (string) e.Data.GetData(DataFormats.StringFormat);
			// Replacing the text raises TextChanged, so dropped values are trimmed and reported
			// like typed ones.
			this.comboBoxVertice.Text = s;
		}

		#region ILeggeControl Members

		public event LeggeControlEventHandler LeggeChanged
		{
			// Synchronized locks the instance, so concurrent add and remove calls cannot lose a
			// handler.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				LeggeChangedHandler += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				LeggeChangedHandler -= value;
			}
		}

		public void OnLeggeChanged() 
		{
			// The string is built even when no one is subscribed.
			LeggeControlEventArgs e = new LeggeControlEventArgs(this.getStringa());
			// se chi deve recepire l'evento esiste (cioè non è null)
			if (LeggeChangedHandler != null) 
			{				
				LeggeChangedHandler(this, e);	
			}
		}

		public string getStringa()
		{
			string simbolo = GestioneComboBox.percSimbol(this.comboBoxPendenzaUnita,this.comboBoxPendenza);			
			// For a vertex "P1" and slope "2" this returns "ET(P1;2" + simbolo + ")"; the vertex
			// and slope texts are inserted unvalidated.
			return "ET(" + this.comboBoxVertice.Text + ";" + this.comboBoxPendenza.Text + simbolo + ")"; 
		}

		#endregion		
		/// <summary>
		/// Assigning the trimmed text can raise this handler again, so one edit may notify
		/// subscribers more than once.
		/// </summary>
		private void comboBoxVertice_TextChanged(object sender, System.EventArgs e)
		{
			// Tolgo gli spazi prima e dopo la stringa
			this.comboBoxVertice.Text = this.comboBoxVertice.Text.Trim();			
			this.OnLeggeChanged();
		}

		private void comboBoxPendenza_TextChanged(object sender, System.EventArgs e)
		{
			// Subscribers are notified only when pendenzaChanged returns true.
			if (GestioneComboBox.pendenzaChanged(this.comboBoxPendenza))
				this.OnLeggeChanged();			
		}

		/// <summary>
		/// The designer wires SelectedIndexChanged, not TextChanged, to this handler.
		/// </summary>
		private void comboBoxPendenzaUnita_TextChanged(object sender, System.EventArgs e)
		{
			this.OnLeggeChanged();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.comboBoxPendenzaUnita = new System.Windows.Forms.ComboBox();
			this.comboBoxPendenza = new System.Windows.Forms.ComboBox();
			this.comboBoxVertice = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.pictureBoxET = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxET)).BeginInit();
			this.SuspendLayout();
			// 
			// comboBoxPendenzaUnita
			// 
			this.comboBoxPendenzaUnita.BackColor = System.Drawing.Color.FromArgb(231, 231, 214);
			this.comboBoxPendenzaUnita.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxPendenzaUnita.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.comboBoxPendenzaUnita.FormattingEnabled = true;
			this.comboBoxPendenzaUnita.ItemHeight = 13;
			this.comboBoxPendenzaUnita.Items.AddRange(new object[] {
															 "g",
															 "%"});
			this.comboBoxPendenzaUnita.Location = new System.Drawing.Point(209, 58);
			this.comboBoxPendenzaUnita.Name = "comboBoxPendenzaUnita";
			this.comboBoxPendenzaUnita.Size = new System.Drawing.Size(37, 21);
			this.comboBoxPendenzaUnita.TabIndex = 2;
			this.comboBoxPendenzaUnita.SelectedIndexChanged += new System.EventHandler(this.comboBoxPendenzaUnita_TextChanged);
			// 
			// comboBoxPendenza
			// 
			this.comboBoxPendenza.BackColor = System.Drawing.Color.FromArgb(231, 231, 214);
			this.comboBoxPendenza.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.comboBoxPendenza.FormattingEnabled = true;
			this.comboBoxPendenza.ItemHeight = 13;
			this.comboBoxPendenza.Items.AddRange(new object[] {
															"RS",
															"RD"});
			this.comboBoxPendenza.Location = new System.Drawing.Point(153, 58);
			this.comboBoxPendenza.Name = "comboBoxPendenza";
			this.comboBoxPendenza.Size = new System.Drawing.Size(55, 21);
			this.comboBoxPendenza.TabIndex = 1;
			this.comboBoxPendenza.TextChanged += new System.EventHandler(this.comboBoxPendenza_TextChanged);
			// 
			// comboBoxVertice
			// 
			this.comboBoxVertice.AllowDrop = true;
			this.comboBoxVertice.BackColor = System.Drawing.Color.FromArgb(231, 231, 214);
			this.comboBoxVertice.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.comboBoxVertice.FormattingEnabled = true;
			this.comboBoxVertice.ItemHeight = 13;
			this.comboBoxVertice.Location = new System.Drawing.Point(43, 58);
			this.comboBoxVertice.Name = "comboBoxVertice";
			this.comboBoxVertice.Size = new System.Drawing.Size(65, 21);
			this.comboBoxVertice.TabIndex = 0;
			this.comboBoxVertice.DragDrop += new System.Windows.Forms.DragEventHandler(this.comboBoxVertice_DragDrop);
			this.comboBoxVertice.DragEnter += new System.Windows.Forms.DragEventHandler(this.comboBoxVertice_DragEnter);
			this.comboBoxVertice.TextChanged += new System.EventHandler(this.comboBoxVertice_TextChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.BackColor = System.Drawing.Color.FromArgb(231, 231, 214);
			this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label2.Location = new System.Drawing.Point(40, 41);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(38, 13);
			this.label2.TabIndex = 11;
			this.label2.Text = "Punto:";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.BackColor = System.Drawing.Color.FromArgb(231, 231, 214);
			this.label4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label4.Location = new System.Drawing.Point(150, 41);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(58, 13);
			this.label4.TabIndex = 14;
			this.label4.Text = "Pendenza:";
			// 
			// pictureBoxET
			// 
			this.pictureBoxET.BackColor = System.Drawing.SystemColors.Control;
			this.pictureBoxET.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBoxET.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBoxET.Image = Quatania.SezioniParametriche.Properties.Resources.ETBitmap;
			this.pictureBoxET.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.pictureBoxET.Location = new System.Drawing.Point(0, 0);
			this.pictureBoxET.Name = "pictureBoxET";
			this.pictureBoxET.Size = new System.Drawing.Size(300, 195);
			this.pictureBoxET.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxET.TabIndex = 0;
			this.pictureBoxET.TabStop = false;
			// 
			// ETControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
															this.label4,
															this.label2,
															this.comboBoxVertice,
															this.comboBoxPendenza,
															this.comboBoxPendenzaUnita,
															this.pictureBoxET});
			this.Name = "ETControl";
			this.Size = new System.Drawing.Size(300, 195);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxET)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}	
}
