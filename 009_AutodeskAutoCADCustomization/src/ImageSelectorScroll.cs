/*
 * Hosts an ImageSelector docked left and a vertical scrollbar docked right. Each resize or image
 * list change recomputes the column count from the available width and the row count from the
 * number of images. The scrollbar is shown only when the rows do not all fit, and scrolling moves
 * ImageSelector.TopRow.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Autodesk.Windows;
using Autodesk.Windows.Forms;

namespace Autodesk.AutoCAD.Customization
{
	/// <summary>
	/// Image selector with a vertical scroll bar.
	/// </summary>
	public class ImageSelectorScroll : System.Windows.Forms.UserControl
	{

		public ImageSelectorScroll()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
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
			this.components = new System.ComponentModel.Container();
			this.imageSelector = new Autodesk.AutoCAD.Customization.ImageSelector();
			this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
			this.SuspendLayout();
			// 
			// imageSelector
			// 
			this.imageSelector.Dock = System.Windows.Forms.DockStyle.Left;
			this.imageSelector.Cursor = System.Windows.Forms.Cursors.Default;
			this.imageSelector.Location = new System.Drawing.Point(0, 0);
			this.imageSelector.Name = "imageSelector";
			this.imageSelector.Size = new System.Drawing.Size(160, 160);
			this.imageSelector.TabIndex = 0;
			// 
			// vScrollBar1
			// 
			this.vScrollBar1.Dock = System.Windows.Forms.DockStyle.Right;
			this.vScrollBar1.Location = new System.Drawing.Point(160, 0);
			this.vScrollBar1.Name = "vScrollBar1";
			this.vScrollBar1.Size = new System.Drawing.Size(SystemInformation.VerticalScrollBarWidth, 160);
			this.vScrollBar1.TabIndex = 1;
			this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(vScrollBar1_Scroll);
			// 
			// ImageSelectorScroll
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.vScrollBar1,
																		  this.imageSelector});
			this.Name = "ImageSelectorScroll";
			this.Size = new System.Drawing.Size(180, 160);
			this.ResumeLayout(false);
			#endregion

		}
		#region member variables

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Horizontal and vertical gap around each icon, multiplied by the scale factor in
		/// ScaleControl.
		/// </summary>
		private int kSpacing = 8;
		private System.Windows.Forms.ImageList imageList;
        private Autodesk.AutoCAD.Customization.ImageSelector imageSelector;
		private System.Windows.Forms.VScrollBar vScrollBar1;

		#endregion


        #region method
		/// <summary>
		/// Columns come from the width left beside the scrollbar, at least 1, and rows round up.
		/// For example, width 180 minus a 17-pixel bar leaves 163, which with 24-pixel items gives
		/// 6 columns; 20 images then need 4 rows.
		/// </summary>
		protected void resize()
		{
			// setup sizes
			int itemWidth = imageSelector.ItemWidth;
			int itemHeight = imageSelector.ItemHeight;

			if (0 < itemWidth && 0 < itemHeight)
			{
				int width = this.Width - SystemInformation.VerticalScrollBarWidth;
				int height = this.Height;  

				int columns = (width / itemWidth);
				if (columns < 1)
					columns = 1;

				int items = imageList.Images.Count;
				int rows = items / columns; 
				if (0 < items % columns)
					rows++;

				if (columns != imageSelector.ColumnCount || rows != imageSelector.RowCount)
				{
					// A layout change scrolls back to the top before Init rebuilds the grid.
					imageSelector.TopRow = 0;
					imageSelector.Init(imageList, kSpacing,kSpacing, columns, rows);
				}

				// Only whole rows count as visible.
				height -= height % itemHeight;

				int visibleRows = height / itemHeight;
				if (rows <= visibleRows)
				{
					if (imageSelector.TopRow != 0)
					{
						imageSelector.TopRow = 0;
						imageSelector.Invalidate();
					}
					vScrollBar1.Value = 0;
					vScrollBar1.Visible = false;
					return;
				}

				vScrollBar1.Visible = true;
				vScrollBar1.Minimum = 0;
				// With LargeChange equal to the visible rows, the highest reachable Value is rows
				// - visibleRows. For example, 10 rows with 4 visible allow TopRow 0 to 6, showing
				// rows 6 to 9.
				vScrollBar1.Maximum = rows - 1;
				vScrollBar1.SmallChange = 1;
				vScrollBar1.LargeChange = visibleRows;
			}
		}

		#endregion

		#region Events
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			resize();
		}

		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			base.ScaleControl(factor, specified);
			
			kSpacing *= factor.ToScaleFactor2D().X;
		}
		#endregion

		public ImageSelector ImageSelector
		{
			get
			{
				return imageSelector;
			}
		}

		public ImageList ImageList
		{
			get
			{
				return imageList;
			}
			set
			{
				imageList = value;
				
				if (imageList != null)
				{
					int items = imageList.Images.Count;
					// create image selector
					imageSelector.Init(imageList, kSpacing, kSpacing, 1, items);
					resize();
				}
			}
		}

		private void vScrollBar1_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			// The new scroll value becomes the first visible row, and the selector repaints from
			// its cached bitmap.
			imageSelector.TopRow = e.NewValue;
			imageSelector.Invalidate();
		}
	}
}
