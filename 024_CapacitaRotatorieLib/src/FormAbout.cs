using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace CapacitaRotatorieLib
{
	/// <summary>
	/// Descrizione di riepilogo per FormAbout.
	/// </summary>
	public class FormAbout : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label labelProduct;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.Label labelCopyright;
		private System.Windows.Forms.Label labelSerial;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Label labelVersion;
		/// <summary>
		/// Variabile di progettazione necessaria.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private string _serial;
		private System.Windows.Forms.LinkLabel linkLabelDI;

		/// <summary>
		/// The serial is only stored here and is read in FormAbout_Load, so it must be passed in
		/// before the form is shown.
		/// </summary>
		public FormAbout(string serial)
		{
			//
			// Necessaria per il supporto di Progettazione Windows Form
			//
			InitializeComponent();
			
			_serial = serial;
		}

		/// <summary>
		/// Pulire le risorse in uso.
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

		#region Codice generato da Progettazione Windows Form
		/// <summary>
		/// Metodo necessario per il supporto di Progettazione. Non modificare
		/// il contenuto del metodo con l'editor di codice.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAbout));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.labelProduct = new System.Windows.Forms.Label();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.labelCopyright = new System.Windows.Forms.Label();
			this.labelSerial = new System.Windows.Forms.Label();
			this.buttonOk = new System.Windows.Forms.Button();
			this.labelVersion = new System.Windows.Forms.Label();
			this.linkLabelDI = new System.Windows.Forms.LinkLabel();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.AccessibleDescription = null;
			this.pictureBox1.AccessibleName = null;
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.BackgroundImage = null;
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictureBox1.Font = null;
			this.pictureBox1.ImageLocation = null;
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// labelProduct
			// 
			this.labelProduct.AccessibleDescription = null;
			this.labelProduct.AccessibleName = null;
			resources.ApplyResources(this.labelProduct, "labelProduct");
			this.labelProduct.Font = null;
			this.labelProduct.Name = "labelProduct";
			// 
			// pictureBox2
			// 
			this.pictureBox2.AccessibleDescription = null;
			this.pictureBox2.AccessibleName = null;
			resources.ApplyResources(this.pictureBox2, "pictureBox2");
			this.pictureBox2.BackgroundImage = null;
			this.pictureBox2.Font = null;
			this.pictureBox2.ImageLocation = null;
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.TabStop = false;
			// 
			// labelCopyright
			// 
			this.labelCopyright.AccessibleDescription = null;
			this.labelCopyright.AccessibleName = null;
			resources.ApplyResources(this.labelCopyright, "labelCopyright");
			this.labelCopyright.Font = null;
			this.labelCopyright.Name = "labelCopyright";
			// 
			// labelSerial
			// 
			this.labelSerial.AccessibleDescription = null;
			this.labelSerial.AccessibleName = null;
			resources.ApplyResources(this.labelSerial, "labelSerial");
			this.labelSerial.Font = null;
			this.labelSerial.Name = "labelSerial";
			// 
			// buttonOk
			// 
			this.buttonOk.AccessibleDescription = null;
			this.buttonOk.AccessibleName = null;
			resources.ApplyResources(this.buttonOk, "buttonOk");
			this.buttonOk.BackgroundImage = null;
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonOk.Font = null;
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.UseVisualStyleBackColor = true;
			// 
			// labelVersion
			// 
			this.labelVersion.AccessibleDescription = null;
			this.labelVersion.AccessibleName = null;
			resources.ApplyResources(this.labelVersion, "labelVersion");
			this.labelVersion.Font = null;
			this.labelVersion.Name = "labelVersion";
			// 
			// linkLabelDI
			// 
			this.linkLabelDI.AccessibleDescription = null;
			this.linkLabelDI.AccessibleName = null;
			resources.ApplyResources(this.linkLabelDI, "linkLabelDI");
			this.linkLabelDI.Font = null;
			this.linkLabelDI.Name = "linkLabelDI";
			this.linkLabelDI.TabStop = true;
			this.linkLabelDI.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelDI_LinkClicked);
			// 
			// FormAbout
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this.linkLabelDI);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.labelSerial);
			this.Controls.Add(this.labelCopyright);
			this.Controls.Add(this.labelVersion);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.labelProduct);
			this.Controls.Add(this.pictureBox1);
			this.Font = null;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = null;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormAbout";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.FormAbout_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Gestori di eventi

		/// <summary>
		/// CompanyName, ProductName and ProductVersion are Control properties read from assembly
		/// attributes. The CapacitaRotatorie strings serve as prefixes.
		/// </summary>
		private void FormAbout_Load(object sender, System.EventArgs e)
		{
			this.labelProduct.Text = this.CompanyName + " - " + this.ProductName;
			this.labelVersion.Text = CapacitaRotatorie.Version + " " + this.ProductVersion;
			object[] customAttributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
			if (customAttributes.Length != 0)
			{
				this.labelCopyright.Text = ((AssemblyCopyrightAttribute)customAttributes[0]).Copyright;
			}
			this.labelSerial.Text = CapacitaRotatorie.Serial + " " + _serial;
		}

		#endregion

		private void linkLabelDI_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start("http://www.engineering-studio.example");
		}

		
	}
}
