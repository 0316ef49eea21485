using Autodesk.Windows.Forms;

namespace Autodesk.AutoCAD.Customization;

partial class UIExtendedHelpFile
{
	private System.Windows.Forms.Button button1;

	private System.Windows.Forms.Button button2;

	private System.Windows.Forms.Button button3;

	private System.Windows.Forms.Label label1;

	private System.Windows.Forms.ListBox listBox1;

	private System.Windows.Forms.Label label2;

	private System.Windows.Forms.PictureBox pictureBox1;

	private System.ComponentModel.IContainer components;

	private string msHelpId;

	private Autodesk.AutoCAD.Internal.Forms.HelpProvider mHelpProvider;

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Autodesk.AutoCAD.Customization.UIExtendedHelpFile));
		this.button1 = new System.Windows.Forms.Button();
		this.button2 = new System.Windows.Forms.Button();
		this.button3 = new System.Windows.Forms.Button();
		this.label1 = new System.Windows.Forms.Label();
		this.listBox1 = new System.Windows.Forms.ListBox();
		this.label2 = new System.Windows.Forms.Label();
		this.pictureBox1 = new System.Windows.Forms.PictureBox();
		((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
		base.SuspendLayout();
		resources.ApplyResources(this.button1, "button1");
		this.button1.Name = "button1";
		this.button1.UseVisualStyleBackColor = true;
		this.button1.Click += new System.EventHandler(button1_Click);
		resources.ApplyResources(this.button2, "button2");
		this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.button2.Name = "button2";
		this.button2.UseVisualStyleBackColor = true;
		resources.ApplyResources(this.button3, "button3");
		this.button3.Name = "button3";
		this.button3.UseVisualStyleBackColor = true;
		this.button3.Click += new System.EventHandler(button3_Click);
		resources.ApplyResources(this.label1, "label1");
		this.label1.Name = "label1";
		resources.ApplyResources(this.listBox1, "listBox1");
		this.listBox1.FormattingEnabled = true;
		this.listBox1.Name = "listBox1";
		this.listBox1.Sorted = true;
		this.listBox1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(listBox1_MouseDoubleClick);
		resources.ApplyResources(this.label2, "label2");
		this.label2.Name = "label2";
		resources.ApplyResources(this.pictureBox1, "pictureBox1");
		this.pictureBox1.Name = "pictureBox1";
		this.pictureBox1.TabStop = false;
		base.AcceptButton = this.button2;
		resources.ApplyResources(this, "$this");
		base.CancelButton = this.button2;
		base.Controls.Add(this.pictureBox1);
		base.Controls.Add(this.label2);
		base.Controls.Add(this.listBox1);
		base.Controls.Add(this.label1);
		base.Controls.Add(this.button3);
		base.Controls.Add(this.button2);
		base.Controls.Add(this.button1);
		base.MaximizeBox = false;
		base.MinimizeBox = false;
		base.Name = "UIExtendedHelpFile";
		base.ShowInTaskbar = false;
		base.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
		this.EnableDefaultAutoScale(System.Windows.Forms.AutoScaleMode.Dpi, true);
		base.HelpRequested += new System.Windows.Forms.HelpEventHandler(UIExtendedHelpFile_HelpRequested);
		((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
		base.ResumeLayout(false);
		base.PerformLayout();
	}
}
