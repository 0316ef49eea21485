/*
 * Window hosting a single FlowDiagram. The constructor that takes data passes the entries on and
 * turns on detailed labels. The diagram's context menu has a copy item that renders the current
 * drawing to a bitmap and puts it on the clipboard.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CapacitaRotatorieLib
{
	/// <summary>
	/// Descrizione di riepilogo per FormDiagrammaDiFlusso.
	/// </summary>
	public class FormDiagrammaDiFlusso : System.Windows.Forms.Form
	{
		private FlowDiagram flowDiagramOverview;
		/// <summary>
		/// Variabile di progettazione necessaria.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ContextMenuStrip contextMenuStripFlowDiagram;
        private ToolStripMenuItem copiaToolStripMenuItem;
		

		/// <summary>
		/// Leaves the diagram without data, so its Paint draws nothing.
		/// </summary>
		public FormDiagrammaDiFlusso()
		{
			//
			// Necessaria per il supporto di Progettazione Windows Form
			//
			InitializeComponent();
		}

		public FormDiagrammaDiFlusso(FlowDiagram.DiagramData [] data)
		{
			//
			// Necessaria per il supporto di Progettazione Windows Form
			//
			InitializeComponent();

			this.flowDiagramOverview.Data = data;
			this.flowDiagramOverview.ShowDetails = true;
		}

		/// <summary>
		/// Any exception from creating the bitmap, rendering or the clipboard is shown in a message
		/// box instead of propagating. A zero-width or zero-height diagram makes the Bitmap
		/// constructor throw and ends there.
		/// </summary>
		private void copiaToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				Bitmap flowBitmap = new Bitmap(this.flowDiagramOverview.ClientRectangle.Width, this.flowDiagramOverview.ClientRectangle.Height);
				// DrawToBitmap renders the control into the bitmap, so the copy matches what the
				// diagram paints on screen.
				this.flowDiagramOverview.DrawToBitmap(flowBitmap, this.flowDiagramOverview.ClientRectangle);
				Clipboard.SetImage(flowBitmap);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
        }

		/// <summary>
		/// Pulire le risorse in uso.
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

		#region Codice generato da Progettazione Windows Form
		/// <summary>
		/// Metodo necessario per il supporto di Progettazione. Non modificare
		/// il contenuto del metodo con l'editor di codice.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDiagrammaDiFlusso));
			this.contextMenuStripFlowDiagram = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.copiaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.flowDiagramOverview = new CapacitaRotatorieLib.FlowDiagram();
			this.contextMenuStripFlowDiagram.SuspendLayout();
			this.SuspendLayout();
			// 
			// contextMenuStripFlowDiagram
			// 
			this.contextMenuStripFlowDiagram.AccessibleDescription = null;
			this.contextMenuStripFlowDiagram.AccessibleName = null;
			resources.ApplyResources(this.contextMenuStripFlowDiagram, "contextMenuStripFlowDiagram");
			this.contextMenuStripFlowDiagram.BackgroundImage = null;
			this.contextMenuStripFlowDiagram.Font = null;
			this.contextMenuStripFlowDiagram.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copiaToolStripMenuItem});
			this.contextMenuStripFlowDiagram.Name = "contextMenuStripFlowDiagram";
			// 
			// copiaToolStripMenuItem
			// 
			this.copiaToolStripMenuItem.AccessibleDescription = null;
			this.copiaToolStripMenuItem.AccessibleName = null;
			resources.ApplyResources(this.copiaToolStripMenuItem, "copiaToolStripMenuItem");
			this.copiaToolStripMenuItem.BackgroundImage = null;
			this.copiaToolStripMenuItem.Name = "copiaToolStripMenuItem";
			this.copiaToolStripMenuItem.ShortcutKeyDisplayString = null;
			this.copiaToolStripMenuItem.Click += new System.EventHandler(this.copiaToolStripMenuItem_Click);
			// 
			// flowDiagramOverview
			// 
			this.flowDiagramOverview.AccessibleDescription = null;
			this.flowDiagramOverview.AccessibleName = null;
			resources.ApplyResources(this.flowDiagramOverview, "flowDiagramOverview");
			this.flowDiagramOverview.BackColor = System.Drawing.Color.White;
			this.flowDiagramOverview.BackgroundImage = null;
			this.flowDiagramOverview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.flowDiagramOverview.ContextMenuStrip = this.contextMenuStripFlowDiagram;
			this.flowDiagramOverview.Font = null;
			this.flowDiagramOverview.Name = "flowDiagramOverview";
			// 
			// FormDiagrammaDiFlusso
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this.flowDiagramOverview);
			this.Font = null;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = null;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormDiagrammaDiFlusso";
			this.contextMenuStripFlowDiagram.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
