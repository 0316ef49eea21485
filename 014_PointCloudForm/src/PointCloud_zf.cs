/*
 * Shows a bitmap built from a range-point file so the user can pick a target point on it, then
 * closes with OK or No as the dialog result. The parameterised constructor asks the Dizf service
 * for the image, loads pathname+filename+".bmp" into the image control and, when a previous target
 * is passed, seeds the cross and the stored target. Click events from the control update Xtarget
 * and Ytarget, which a caller can read after closing; move events show the cursor position. The
 * wheel and the numeric box both drive the control's drawing scale, in 0.1 steps between 0.1 and
 * 10, starting at 1.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Quatania.CDTranslatorMgd;
using Dizfs_namespaceMgd;

namespace PointCloudForm
{
	/// <summary>
	/// Summary description for PointCloud.
	/// </summary>
	public class PointCloud_zf : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		private PointCloudForm.UserControlImg userControlImg1;
		private System.Windows.Forms.NumericUpDown numericUpDown1;
		private System.Windows.Forms.TextBox textBox_xmouse;
		private System.Windows.Forms.TextBox textBox_ymouse;
		private System.Windows.Forms.Label labelpix;
		private System.Windows.Forms.Label labelline;
		private System.Windows.Forms.TextBox textBox_xtarget;
		private System.Windows.Forms.TextBox textBox_ytarget;
		private System.Windows.Forms.Label labeltarget;
		private System.Windows.Forms.Button buttonhelp;
		private System.Windows.Forms.Label labelzoom;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonCanc;

		/// <summary>
		/// Picked pixel and line; they stay 0 until a click or a constructor target other than -1
		/// sets them.
		/// </summary>
		private int _xtarget;
		private int _ytarget;


		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PointCloud_zf));
			this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
			this.textBox_xmouse = new System.Windows.Forms.TextBox();
			this.textBox_ymouse = new System.Windows.Forms.TextBox();
			this.labelpix = new System.Windows.Forms.Label();
			this.labelline = new System.Windows.Forms.Label();
			this.textBox_xtarget = new System.Windows.Forms.TextBox();
			this.textBox_ytarget = new System.Windows.Forms.TextBox();
			this.labeltarget = new System.Windows.Forms.Label();
			this.buttonhelp = new System.Windows.Forms.Button();
			this.labelzoom = new System.Windows.Forms.Label();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCanc = new System.Windows.Forms.Button();
			this.userControlImg1 = new PointCloudForm.UserControlImg();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
			this.SuspendLayout();
			// 
			// numericUpDown1
			// 
			this.numericUpDown1.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.numericUpDown1.DecimalPlaces = 1;
			this.numericUpDown1.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
			this.numericUpDown1.Location = new System.Drawing.Point(75, 513);
			this.numericUpDown1.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.numericUpDown1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
			this.numericUpDown1.Name = "numericUpDown1";
			this.numericUpDown1.Size = new System.Drawing.Size(55, 20);
			this.numericUpDown1.TabIndex = 4;
			this.numericUpDown1.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
			// 
			// textBox_xmouse
			// 
			this.textBox_xmouse.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.textBox_xmouse.Location = new System.Drawing.Point(195, 513);
			this.textBox_xmouse.Name = "textBox_xmouse";
			this.textBox_xmouse.ReadOnly = true;
			this.textBox_xmouse.Size = new System.Drawing.Size(71, 20);
			this.textBox_xmouse.TabIndex = 6;
			// 
			// textBox_ymouse
			// 
			this.textBox_ymouse.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.textBox_ymouse.Location = new System.Drawing.Point(299, 513);
			this.textBox_ymouse.Name = "textBox_ymouse";
			this.textBox_ymouse.ReadOnly = true;
			this.textBox_ymouse.Size = new System.Drawing.Size(71, 20);
			this.textBox_ymouse.TabIndex = 7;
			// 
			// labelpix
			// 
			this.labelpix.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.labelpix.AutoSize = true;
			this.labelpix.Location = new System.Drawing.Point(164, 516);
			this.labelpix.Name = "labelpix";
			this.labelpix.Size = new System.Drawing.Size(29, 13);
			this.labelpix.TabIndex = 8;
			this.labelpix.Text = "Pixel";
			// 
			// labelline
			// 
			this.labelline.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.labelline.AutoSize = true;
			this.labelline.Location = new System.Drawing.Point(271, 517);
			this.labelline.Name = "labelline";
			this.labelline.Size = new System.Drawing.Size(27, 13);
			this.labelline.TabIndex = 9;
			this.labelline.Text = "Line";
			// 
			// textBox_xtarget
			// 
			this.textBox_xtarget.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.textBox_xtarget.Location = new System.Drawing.Point(442, 513);
			this.textBox_xtarget.Name = "textBox_xtarget";
			this.textBox_xtarget.ReadOnly = true;
			this.textBox_xtarget.Size = new System.Drawing.Size(66, 20);
			this.textBox_xtarget.TabIndex = 10;
			// 
			// textBox_ytarget
			// 
			this.textBox_ytarget.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.textBox_ytarget.Location = new System.Drawing.Point(510, 513);
			this.textBox_ytarget.Name = "textBox_ytarget";
			this.textBox_ytarget.ReadOnly = true;
			this.textBox_ytarget.Size = new System.Drawing.Size(66, 20);
			this.textBox_ytarget.TabIndex = 11;
			// 
			// labeltarget
			// 
			this.labeltarget.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.labeltarget.AutoSize = true;
			this.labeltarget.Location = new System.Drawing.Point(401, 517);
			this.labeltarget.Name = "labeltarget";
			this.labeltarget.Size = new System.Drawing.Size(38, 13);
			this.labeltarget.TabIndex = 12;
			this.labeltarget.Text = "Target";
			// 
			// buttonhelp
			// 
			this.buttonhelp.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.buttonhelp.Location = new System.Drawing.Point(731, 512);
			this.buttonhelp.Name = "buttonhelp";
			this.buttonhelp.Size = new System.Drawing.Size(62, 23);
			this.buttonhelp.TabIndex = 3;
			this.buttonhelp.Text = "?";
			this.buttonhelp.UseVisualStyleBackColor = true;
			this.buttonhelp.Click += new System.EventHandler(this.buttonhelp_Click);
			// 
			// labelzoom
			// 
			this.labelzoom.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.labelzoom.AutoSize = true;
			this.labelzoom.Location = new System.Drawing.Point(39, 517);
			this.labelzoom.Name = "labelzoom";
			this.labelzoom.Size = new System.Drawing.Size(34, 13);
			this.labelzoom.TabIndex = 15;
			this.labelzoom.Text = "Zoom";
			// 
			// buttonOk
			// 
			this.buttonOk.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.buttonOk.Location = new System.Drawing.Point(594, 512);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(62, 23);
			this.buttonOk.TabIndex = 16;
			this.buttonOk.Text = "OK";
			this.buttonOk.UseVisualStyleBackColor = true;
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click_1);
			// 
			// buttonCanc
			// 
			this.buttonCanc.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.buttonCanc.Location = new System.Drawing.Point(662, 512);
			this.buttonCanc.Name = "buttonCanc";
			this.buttonCanc.Size = new System.Drawing.Size(62, 23);
			this.buttonCanc.TabIndex = 17;
			this.buttonCanc.Text = "Cancel";
			this.buttonCanc.UseVisualStyleBackColor = true;
			this.buttonCanc.Click += new System.EventHandler(this.buttonCanc_Click_1);
			// 
			// userControlImg1
			// 
			this.userControlImg1.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom |
						System.Windows.Forms.AnchorStyles.Left) |
						System.Windows.Forms.AnchorStyles.Right;
			this.userControlImg1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.userControlImg1.DeleteDraw = false;
			this.userControlImg1.DrawPoint = false;
			this.userControlImg1.IsPickpoint = false;
			this.userControlImg1.Location = new System.Drawing.Point(20, 22);
			this.userControlImg1.Name = "userControlImg1";
			this.userControlImg1.Newline = true;
			this.userControlImg1.ScalaDisegno = 1F;
			this.userControlImg1.Size = new System.Drawing.Size(777, 471);
			this.userControlImg1.TabIndex = 4;
			this.userControlImg1.XOriginImg = 0F;
			this.userControlImg1.XTarget = -1;
			this.userControlImg1.YOriginImg = 0F;
			this.userControlImg1.YTarget = -1;
			this.userControlImg1.Zfbmp = null;
			this.userControlImg1.EventLeftButtonClick += new PointCloudForm.UserControlImg.LeftButtonClick(this.userControlImg1_EventLeftButtonClick);
			this.userControlImg1.EventMouseImgWheel += new PointCloudForm.UserControlImg.MouseImgWheel(this.userControlImg1_EventMouseImgWheel);
			this.userControlImg1.EventMouseMove += new PointCloudForm.UserControlImg.MouseMoveimg(this.userControlImg1_EventMouseMove);
			// 
			// PointCloud_zf
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(827, 550);
			this.Controls.Add(this.buttonCanc);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.labelzoom);
			this.Controls.Add(this.buttonhelp);
			this.Controls.Add(this.labeltarget);
			this.Controls.Add(this.textBox_ytarget);
			this.Controls.Add(this.textBox_xtarget);
			this.Controls.Add(this.labelline);
			this.Controls.Add(this.labelpix);
			this.Controls.Add(this.textBox_ymouse);
			this.Controls.Add(this.textBox_xmouse);
			this.Controls.Add(this.numericUpDown1);
			this.Controls.Add(this.userControlImg1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "PointCloud_zf";
			this.Text = "Nuvola Punti ZF";
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		public int Xtarget
		{
			get{return _xtarget;}
			set{_xtarget = value;}
		}
		public int Ytarget
		{
			get{return _ytarget;}
			set{_ytarget = value;}
		}

		/// <summary>
		/// This path loads no image, so the target boxes show the default 0 and 0.
		/// </summary>
		public PointCloud_zf()  
		{
			InitializeComponent();
			textBox_xtarget.Text = _xtarget.ToString();
			textBox_ytarget.Text = _ytarget.ToString();

			userControlImg1.IsPickpoint = false;
      
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		public PointCloud_zf(int minpixel,int maxpixel,int minline,int maxline,string pathname,string filename,int rototrasla,int applyfilter,int xTarget,int yTarget)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			Dizfs_namespaceMgd.IDizf dizf = Dizfs_namespaceMgd.IDizfFactoryMgd.getFactory().getDizf();
			// Its result is not checked here; only the existence of the expected .bmp file is
			// tested next.
			dizf.GetBmpFromRangePoint(pathname,filename,5,minline,maxline,minpixel,maxpixel,applyfilter);
			
			//genero il nome del file *.BMP
			string fileName  = pathname + filename + ".bmp";
			//if file isn't found
			if(!File.Exists(fileName))
			{
				// On a missing file the form has no image, and the target boxes keep the empty
				// designer text.
				MessageBox.Show("Not found file: " + fileName);
				return;
			}

			//Richiamo Dispose sulla vecchia bmp
			userControlImg1.Zfbmp = null;
			//Libero tutta la memoria non gestita
			//perchè il momento della chiamata di dispose()
			//sull'oggetto bitmap non e' determinato
			GC.Collect();
			//Carico la nuova immagine
			userControlImg1.Zfbmp = new Bitmap(fileName);  

			//disegno la croce se ci sono i dati nel file
			if( xTarget != -1  &&  yTarget != -1 )
			{
				// Reached only if neither coordinate is -1; -1 in either means no previous target,
				// so no cross is drawn and _xtarget/_ytarget stay 0.
				userControlImg1.XOriginImg = xTarget;  
				userControlImg1.YOriginImg = yTarget;  
				_xtarget = xTarget;  //x del target precedente
				_ytarget = yTarget;  //y del target precedente
				userControlImg1.DrawPoint = true;      //disegna la croce
			}  


			//posiziono target nell'onebj.ztarget in pixel relativi
			//perche' posiziono riporto il pixel dell'immagine creata con il min e max pixel che triangoleo
			//dato al oggetto la coordinata relativa uso onebjtarger
			textBox_xtarget.Text = _xtarget.ToString();
			textBox_ytarget.Text = _ytarget.ToString();

			// Adds two points at the origin to the control's Pts list before the form is shown.
			Point p = new Point(0,0);
			userControlImg1.Pts.Add(p);
			p = new Point(0,0);
			userControlImg1.Pts.Add(p);
		}

		private void numericUpDown1_ValueChanged(object sender, System.EventArgs e)
		{
			// Also fires when the wheel handler changes Value, so the scale is set twice there to
			// the same number.
			userControlImg1.ScalaDisegno = (float)numericUpDown1.Value;
		}

		private void userControlImg1_EventLeftButtonClick(object sender, MyEventArgs args)
		{
			//posiziono target
			textBox_xtarget.Text = args.XPos.ToString();
			textBox_ytarget.Text = args.YPos.ToString();
			// Kept for the caller, who reads them through Xtarget and Ytarget after the dialog
			// closes.
			_xtarget = args.XPos;
			_ytarget = args.YPos;
		}

		private void userControlImg1_EventMouseMove(object sender, MyEventArgs args)
		{
			textBox_xmouse.Text = args.XPos.ToString();
			textBox_ymouse.Text = args.YPos.ToString();
		}

		private void buttonhelp_Click(object sender, System.EventArgs e)
		{
		}

		private void buttonOk_Click_1(object sender, System.EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Close();
		}

		private void buttonCanc_Click_1(object sender, System.EventArgs e)
		{
			// Cancel reports No, not DialogResult.Cancel, so callers must test for No.
			this.DialogResult = System.Windows.Forms.DialogResult.No;
			this.Close();
		}

		private void userControlImg1_EventMouseImgWheel(object sender, MyEventArgs args)
		{
			//faccio lo zoom con la ruota del mouse
			if(args.ImgScale != 0)
			{
				// Each notch moves one Increment: at 9.9 a positive notch gives 10, and the next
				// is skipped because Value equals Maximum; at 0.1 a negative notch is skipped
				// because Value equals Minimum.
				if(args.ImgScale>0)
				{
					//controllo minimo e massimo
					if(numericUpDown1.Value < numericUpDown1.Maximum)
					{
						numericUpDown1.Value = numericUpDown1.Value + numericUpDown1.Increment;
						userControlImg1.ScalaDisegno = (float)numericUpDown1.Value;
					}
				}
				else
				{
					if(numericUpDown1.Value > numericUpDown1.Minimum)
					{
						numericUpDown1.Value = numericUpDown1.Value - numericUpDown1.Increment;
						userControlImg1.ScalaDisegno = (float)numericUpDown1.Value;
					}
				}
			}
		}
	}
}
