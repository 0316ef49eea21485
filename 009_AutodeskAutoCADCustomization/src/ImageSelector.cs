/*
 * Owner-drawn grid of ImageList icons. Init sets the layout, and the next paint renders the whole
 * grid once into an off-screen bitmap. Each paint then copies that bitmap shifted up by TopRow
 * rows and draws a hover highlight on top. Mouse and keyboard move a hovered cell, held as
 * (_nCoordX, _nCoordY) with -1 meaning none. Mouse-up or Enter/Space raise ItemClick with the
 * row-major index row*columns+column. A right click on a valid item opens a menu that imports a
 * BMP into BitmapCache and refreshes the owning ButtonControl. The tooltip assumes the control's
 * grandparent is a ButtonControl.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using Autodesk.Windows;
using Autodesk.Windows.Forms;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Internal.Windows;

namespace Autodesk.AutoCAD.Customization
{
	public class ImageSelector : System.Windows.Forms.UserControl
	{
		protected Bitmap			_Bitmap;
		protected ImageList			_imageList;

		/// <summary>
		/// Item sizes include the spacing around each image. For example, 16-pixel images with
		/// spacing 8 give 24-pixel cells.
		/// </summary>
		protected int				_nItemWidth;
		protected int				_nItemHeight;
		protected int				_nRows;
		protected int				_nColumns;
		protected int				_nHSpace;
		protected int				_nVSpace;
		/// <summary>
		/// Full grid size is columns*itemWidth plus one scaled pixel for the closing border. For
		/// example, 6 columns of 24 pixels give 144 + factor.X.
		/// </summary>
		protected int				_nBitmapWidth = 1;
		protected int				_nBitmapHeight = 1;

		/// <summary>
		/// -1 in either coordinate means no hovered cell. _nCoordY is an absolute grid row, not a
		/// visible row, so it already includes TopRow.
		/// </summary>
		protected int				_nCoordX = -1;
		protected int				_nCoordY = -1;

		/// <summary>
		/// Set by Init so the next OnPaint rebuilds the cached grid bitmap with the new layout.
		/// </summary>
		protected bool				needDelayedInit = true;

		/// <summary>
		/// Drives the pressed look in DrawIcons and the start of a drag in OnMouseMove.
		/// </summary>
		protected bool				_bIsMouseDown;
		public bool					EnableDragDrop;
		private ContextMenuStrip contextMenuImage;
		private System.Windows.Forms.ToolStripMenuItem importImageToolStripMenuItem;

		private Autodesk.Internal.Windows.ControlToolTip toolTip1 = new Autodesk.Internal.Windows.ControlToolTip();

		public int ItemWidth
		{
			get
			{
				return _nItemWidth;
			}
		}

		public int ItemHeight
		{
			get
			{
				return _nItemHeight;
			}
		}

		public int ColumnCount
		{
			get
			{
				return _nColumns;
			}
		}

		public int RowCount
		{
			get
			{
				return _nRows;
			}
		}

		#region Events

		public event ImageSelectorEventHandler ItemClick;

		#endregion

		#region Colors

		public Color BackgroundColor = Color.FromArgb(255, 255, 255);
		public Color BackgroundOverColor = Color.FromArgb(241, 238, 231);
		public Color HLinesColor = Color.FromArgb(222, 222, 222);
		public Color VLinesColor = Color.FromArgb(165, 182, 222);
		public Color BorderColor = Color.FromArgb(0, 16, 123);

		#endregion

		/// <summary>
		/// Native draw of image i from an image list handle onto a device context, used to paint
		/// icons into the cached bitmap.
		/// </summary>
		[global::System.Runtime.InteropServices.DllImport("comctl32.dll")]
		static private extern bool ImageList_Draw(
			IntPtr himl,
			int i,
			IntPtr hdcDst,
			int x,
			int y,
			int fStyle);

		public ImageSelector()
		{
			// this turns on double buffering from the start.
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.ResizeRedraw, true);
			this.SetStyle(ControlStyles.UserPaint, true);

			// Both colors get the same value, so the hover fill matches the grid background and
			// the border rectangle is what marks the hovered cell.
			BackgroundColor = BitmapManipulator.BackgroundColor;
			BackgroundOverColor = BitmapManipulator.BackgroundColor;

			InitializeComponent();
		}

		/// <summary>
		/// Reads imageList.ImageSize, so imageList must be non-null. Nothing is redrawn here; the
		/// flag defers bitmap building to the next paint. Always returns true.
		/// </summary>
		public bool Init(ImageList imageList, int nHSpace, int nVSpace, int nColumns, int nRows)
		{
			ScaleFactor2D factor = this.FindContainerAbsoluteScaleFactor();
			_imageList = imageList;

			_nColumns = nColumns;
			_nRows = nRows;

			_nHSpace = nHSpace;
			_nVSpace = nVSpace;

			_nItemWidth = _imageList.ImageSize.Width + nHSpace;
			_nItemHeight = _imageList.ImageSize.Height + nVSpace;
			_nBitmapWidth = _nColumns * _nItemWidth + (1 * factor.X);
			_nBitmapHeight = _nRows * _nItemHeight + (1 * factor.Y);

			this.Width = _nBitmapWidth;
			this.Height = _nBitmapHeight;

			needDelayedInit = true;

			return true;
		}

		#region OnPaint

		/// <summary>
		/// Grid lines are drawn at each column and row start, and icons are placed row-major, each
		/// offset by half the spacing. Cells past the image count stay empty: for example, 10
		/// images in 3 columns by 4 rows leave cells 10 and 11 blank.
		/// </summary>
		private void DelayedInit(ScaleFactor2D factor)
		{
			_Bitmap = new Bitmap(_nBitmapWidth, _nBitmapHeight);
			Graphics canvas = Graphics.FromImage(_Bitmap);

			canvas.Clear(BackgroundColor);

			//Vertical lines
			for (int ix = 0; ix < _nColumns; ix++)
			{
				canvas.DrawLine(new Pen(VLinesColor, factor.X.ToSingle()), ix * _nItemWidth, 0, ix * _nItemWidth, _nBitmapHeight - 1 * factor.Y);
			}

			//Horizontal lines
			for (int iy = 0; iy < _nRows; iy++)
			{
				canvas.DrawLine(new Pen(HLinesColor, factor.Y.ToSingle()), 0, iy * _nItemHeight, _nBitmapWidth - 1 * factor.X, iy * _nItemHeight);
			}

			//Border
			canvas.DrawRectangle(new Pen(BorderColor, factor.X.ToSingle()), 0, 0, _nBitmapWidth - 1 * factor.X, _nBitmapHeight - 1 * factor.Y);

			// The native draw call needs an HDC. ReleaseHdc must run before GDI+ uses the canvas
			// again.
			IntPtr hdc = canvas.GetHdc();

			for (int x = 0; x < _nColumns; x++)
			{
				for (int y = 0; y < _nRows; y++)
				{
					if (y * _nColumns + x < _imageList.Images.Count)
					{
						ImageList_Draw(_imageList.Handle, y * _nColumns + x, hdc, x * _nItemWidth + _nHSpace / 2, y * _nItemHeight + _nVSpace / 2, 0);
					}
				}
			}

			canvas.ReleaseHdc();

			needDelayedInit = false;
		}

		private void DrawIcons(Graphics canvas, ScaleFactor2D factor)
		{
			canvas.PageUnit = GraphicsUnit.Pixel;
			// Shifts the cached grid up by the scrolled rows. For example, TopRow 2 with 24-pixel
			// rows draws the bitmap at y = -48.
			int offset = -(TopRow * _nItemHeight);
			canvas.DrawImage(_Bitmap, 0, offset);

			// The highlight is drawn only when the hovered cell actually holds an image.
			if (_nCoordX != -1 && _nCoordY != -1 && _nCoordY * _nColumns + _nCoordX < _imageList.Images.Count)
			{
				canvas.FillRectangle(new SolidBrush(BackgroundOverColor), _nCoordX * _nItemWidth + (1 * factor.X),
					(_nCoordY - TopRow) * _nItemHeight + (1 * factor.Y), _nItemWidth - (1 * factor.X), _nItemHeight - (1 * factor.Y));
				// While the mouse is down, the icon is drawn one scaled pixel right and down to
				// look pressed.
				if (_bIsMouseDown)
					_imageList.Draw(canvas,
					_nCoordX * _nItemWidth + (_nHSpace / 2) + (1 * factor.X), _nCoordY * _nItemHeight + (_nVSpace / 2) + (1 * factor.Y) + offset,
					_imageList.ImageSize.Width, _imageList.ImageSize.Height, _nCoordY * _nColumns + _nCoordX);
				else
					_imageList.Draw(canvas,
					_nCoordX * _nItemWidth + (_nHSpace / 2), _nCoordY * _nItemHeight + (_nVSpace / 2) + offset,
					_imageList.ImageSize.Width, _imageList.ImageSize.Height, _nCoordY * _nColumns + _nCoordX);
				canvas.DrawRectangle(new Pen(BorderColor, factor.X.ToSingle()), _nCoordX * _nItemWidth, (_nCoordY - TopRow) * _nItemHeight,
					_nItemWidth, _nItemHeight);
			}
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			Graphics canvas = pe.Graphics;
			ScaleFactor2D factor = this.FindContainerAbsoluteScaleFactor();

			// The cached bitmap is built before DrawIcons uses it.
			if (needDelayedInit)
				DelayedInit(factor);

			if (_Bitmap != null)
			{
				DrawIcons(pe.Graphics, factor);
			}

			base.OnPaint(pe);
		}

		#endregion

		#region Keyboard

		protected override void OnMouseLeave(EventArgs ea)
		{
			base.OnMouseLeave(ea);
			// Leaving the control clears the hover, repaints and hides the tooltip.
			_nCoordX = -1;
			_nCoordY = -1;
			this.Invalidate();
			// hide tooltip
			toolTip1.Close(!this.Visible);
		}

		protected override void OnKeyDown(KeyEventArgs kea)
		{
			// The first key press only places the hover on the leftmost cell of the top visible
			// row; the key itself is ignored.
			if (_nCoordX == -1 || _nCoordY == -1)
			{
				_nCoordX = 0;
				_nCoordY = TopRow;
				this.Invalidate();
				return;
			}

			switch (kea.KeyCode)
			{
				case Keys.Down:
					// Down stops at the last grid row, Up at the first visible row, and Left and
					// Right stay within the columns.
					if (_nCoordY < _nRows - 1)
					{
						_nCoordY++;
						this.Invalidate();
					}
					break;
				case Keys.Up:
					if (_nCoordY > TopRow)
					{
						_nCoordY--;
						this.Invalidate();
					}
					break;
				case Keys.Right:
					if (_nCoordX < _nColumns - 1)
					{
						_nCoordX++;
						this.Invalidate();
					}
					break;
				case Keys.Left:
					if (_nCoordX > 0)
					{
						_nCoordX--;
						this.Invalidate();
					}
					break;
				case Keys.Enter:
				case Keys.Space:
					// Raises ItemClick for the hovered cell, then clears the hover, but only when
					// a handler exists and the index holds an image.
					int selectedItem = _nCoordY * _nColumns + _nCoordX;
					if (ItemClick != null && selectedItem >= 0 && selectedItem < _imageList.Images.Count)
					{
						ItemClick(this, new Customization.ImageSelectorEventArgs(selectedItem));
                        _nCoordX = -1;
                        _nCoordY = -1;
                    }
					break;
				case Keys.Escape:
					_nCoordX = -1;
					_nCoordY = -1;
					break;
				// Paging and Home/End keys are ignored.
				case Keys.PageDown:
				case Keys.PageUp:
				case Keys.End:
				case Keys.Home:
					break;
				default:
					break;
			}
		}

		#endregion

		#region Mouse Operation

		protected override void OnMouseMove(MouseEventArgs mea)
		{
			if (_nItemWidth != 0 && _nItemHeight != 0)
			{
				// Pixel position is converted to a cell with integer division. For example, X=50,
				// Y=30, 24-pixel cells and TopRow 2 give column 2, absolute row 3.
				if (mea.X / _nItemWidth != _nCoordX || mea.Y / _nItemHeight != _nCoordY - TopRow)
				{
					_nCoordX = mea.X / _nItemWidth;
					_nCoordY = mea.Y / _nItemHeight + TopRow;
					this.Invalidate();
				}
				if (ClientRectangle.Contains(new Point(mea.X, mea.Y)))
				{
					int selectedItem = _nCoordY * _nColumns + _nCoordX;
					// Requires this selector to sit two levels inside a ButtonControl, as
					// ImageSelectorScroll nested in ButtonControl arranges; any other parent makes
					// this cast throw.
					ButtonControl buttonControl = (ButtonControl)Parent.Parent;

					String imageName = buttonControl.getImageName(selectedItem);
					toolTip1.Content = imageName;
					toolTip1.Show();

					// A drag starts on the first move with the button down, carrying the index as
					// text plus the bitmap. Clearing _bIsMouseDown allows one drag per press.
					if (EnableDragDrop && _bIsMouseDown && selectedItem >= 0 && selectedItem < _imageList.Images.Count)
					{
						DataObject db = new DataObject();
						db.SetData(DataFormats.Text, selectedItem.ToString());
						db.SetData(DataFormats.Bitmap, _imageList.Images[selectedItem]);
						DoDragDrop(db, DragDropEffects.Move | DragDropEffects.Copy);
						_bIsMouseDown = false;
					}
				}
				else
				{
					// A pointer outside the client area clears the hover.
					_nCoordX = -1;
					_nCoordY = -1;
					this.Invalidate();
				}
			}
			base.OnMouseMove(mea);
		}

		protected override void OnMouseDown(MouseEventArgs mea)
		{
			base.OnMouseDown(mea);
			_bIsMouseDown = true;
			this.Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs mea)
		{
			base.OnMouseUp(mea);
			_bIsMouseDown = false;

			// The index comes from the last hovered cell. With no hover, (-1, -1) gives a negative
			// index, so nothing fires. A right click on a valid item opens the menu instead of
			// selecting, and it also requires an ItemClick handler.
			int selectedItem = _nCoordY * _nColumns + _nCoordX;
			if (ItemClick != null && selectedItem >= 0 && selectedItem < _imageList.Images.Count)
			{
				if (mea.Button == MouseButtons.Right)
				{
					this.contextMenuImage.Show(this, mea.Location);
					return;
				}
				ItemClick(this, new ImageSelectorEventArgs(selectedItem));
			}
		}

		#endregion

        /// <summary>
        /// First visible grid row, set by ImageSelectorScroll when scrolling or resizing.
        /// </summary>
        public int TopRow = 0;

        #region member variables
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ImageSelector));
			this.components = new System.ComponentModel.Container();
			this.contextMenuImage = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.importImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuImage.SuspendLayout();
			this.SuspendLayout();
			// 
			// contextMenuImage
			// 
			this.contextMenuImage.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.importImageToolStripMenuItem});
			this.contextMenuImage.Name = "contextMenuStrip1";
			this.contextMenuImage.Size = new System.Drawing.Size(153, 48);
			// 
			// importImageToolStripMenuItem
			// 
			this.importImageToolStripMenuItem.Name = "importImageToolStripMenuItem";
			this.importImageToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.importImageToolStripMenuItem.Text = resources.GetString("ImageSelector.ImportImageMenuItem");
			this.importImageToolStripMenuItem.Click += new System.EventHandler(this.importImageToolStripMenuItem_Click);
			// 
			// ImageSelector
			// 
			this.Name = "ImageSelector";
			this.contextMenuImage.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Import Image 
		/// <summary>
		/// Accepts only paths ending in .bmp in any letter case. The bitmap is added to BitmapCache
		/// and the ButtonControl grid is reloaded. An ArgumentException, such as from a file that
		/// is not a valid image, is ignored.
		/// </summary>
		private void importImageToolStripMenuItem_Click(object sender, EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Filter = "BMP(*.bmp)|*.bmp";
			openFileDialog.RestoreDirectory = true;
			openFileDialog.InitialDirectory = AutoCAD.Internal.Utils.IconFilePath();
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				string path = openFileDialog.FileName.Trim();
				if (path == "" || path.Length <= 4)
					return;
				if (path.Substring(path.Length - 4).ToUpper() != ".BMP")
					return;

				Bitmap bitmap;
				try
				{
					bitmap = new Bitmap(path);
					BitmapCache.AddImage(bitmap, path);
					if (MainForm.mainTab.ButtonControl != null)
					{
						MainForm.mainTab.ButtonControl.SetImageList(BitmapCache.ImageList, BitmapCache.ResourceIds);
					}
				}
				catch (System.ArgumentException)
				{
				}
			}
		}
		#endregion
	}
}
