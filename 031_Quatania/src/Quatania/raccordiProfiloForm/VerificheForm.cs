/*
 * Shows a caller-supplied DataView in a read-only grid, limited to the rows whose N column matches
 * a given index, with an extra image column bound to Esito. The constructor first builds the
 * designer controls. It then binds and filters the view, appends the image column to the
 * designer's table style and ties that style to the view's table. Finally it translates the
 * visible texts through diz.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Quatania.CDTranslatorMgd;

namespace Quatania.raccordiProfiloForm
{
	/// <summary>
	/// Summary description for VerificheForm.
	/// </summary>
	public class VerificheForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGrid dataGridVerifiche;
		private System.Windows.Forms.DataGridTextBoxColumn N;
		private System.Windows.Forms.DataGridTextBoxColumn Descrizione;
		private System.Windows.Forms.DataGridTextBoxColumn Verifica;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyleVerifiche;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public IDizionarioMgd diz = IDizionarioFactoryMgd.getFactory().getDizionario("raccordiProfiloForm.dll");
		public VerificheForm(DataView dataViewVerifiche, int rowIndex)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			dataGridVerifiche.DataSource = dataViewVerifiche;
			// The filter is set on the caller's own DataView object and compares N as text, e.g.
			// rowIndex 3 gives N='3'.
			dataViewVerifiche.RowFilter = "N='" + rowIndex.ToString() + "'"; 
			TextImage.DataGridSimpleTextImageColumn column = new TextImage.DataGridSimpleTextImageColumn("grey.bmp", "Quatania.raccordiProfiloForm");
			column.HeaderText = diz.TrMsg("Esito");
			column.MappingName = "Esito";
			column.AddBitmap("red.bmp");
			column.AddBitmap("green.bmp");
			column.Width = 33;
			dataGridTableStyleVerifiche.GridColumnStyles.Add(column);
			// The style and its columns apply only while this matches the bound table's name;
			// otherwise the grid shows default columns.
			dataGridTableStyleVerifiche.MappingName = dataViewVerifiche.Table.TableName; 
			trForm();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.dataGridVerifiche = new System.Windows.Forms.DataGrid();
			this.dataGridTableStyleVerifiche = new System.Windows.Forms.DataGridTableStyle();
			this.N = new System.Windows.Forms.DataGridTextBoxColumn();
			this.Descrizione = new System.Windows.Forms.DataGridTextBoxColumn();
			this.Verifica = new System.Windows.Forms.DataGridTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this.dataGridVerifiche)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGridVerifiche
			// 
			this.dataGridVerifiche.AllowNavigation = false;
			this.dataGridVerifiche.AllowSorting = false;
			this.dataGridVerifiche.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.dataGridVerifiche.CaptionVisible = false;
			this.dataGridVerifiche.DataMember = "";
			this.dataGridVerifiche.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridVerifiche.Location = new System.Drawing.Point(0, 0);
			this.dataGridVerifiche.Name = "dataGridVerifiche";
			this.dataGridVerifiche.ReadOnly = true;
			this.dataGridVerifiche.Size = new System.Drawing.Size(445, 160);
			this.dataGridVerifiche.TabIndex = 0;
			this.dataGridVerifiche.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																																																 this.dataGridTableStyleVerifiche});
			this.dataGridVerifiche.TabStop = false;
			// 
			// dataGridTableStyleVerifiche
			// 
			this.dataGridTableStyleVerifiche.AllowSorting = false;
			this.dataGridTableStyleVerifiche.DataGrid = this.dataGridVerifiche;
			this.dataGridTableStyleVerifiche.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
																																																									this.N,
																																																									this.Descrizione,
																																																									this.Verifica});
			this.dataGridTableStyleVerifiche.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyleVerifiche.ReadOnly = true;
			// 
			// N
			// 
			this.N.Format = "";
			this.N.FormatInfo = null;
			this.N.HeaderText = "N.";
			this.N.MappingName = "N";
			this.N.Width = 20;
			// 
			// Descrizione
			// 
			this.Descrizione.Format = "";
			this.Descrizione.FormatInfo = null;
			this.Descrizione.HeaderText = "Descrizione";
			this.Descrizione.MappingName = "Descrizione";
			this.Descrizione.Width = 200;
			// 
			// Verifica
			// 
			this.Verifica.Format = "";
			this.Verifica.FormatInfo = null;
			this.Verifica.HeaderText = "Verifica";
			this.Verifica.MappingName = "Verifica";
			this.Verifica.Width = 150;
			// 
			// VerificheForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(445, 158);
			this.Controls.Add(this.dataGridVerifiche);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "VerificheForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Verifiche Normativa";
			((System.ComponentModel.ISupportInitialize)(this.dataGridVerifiche)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Translates the designer-set caption and headers in place, so it must run once, after
		/// InitializeComponent has assigned them.
		/// </summary>
		private void trForm()
		{
			this.Text = diz.TrMsg(this.Text); 
			Descrizione.HeaderText = diz.TrMsg(Descrizione.HeaderText); 
			N.HeaderText = diz.TrMsg(N.HeaderText); 
			Verifica.HeaderText = diz.TrMsg(Verifica.HeaderText); 
		}
	}
}
