/*
 * Draws a panel with a header strip at the top. A click in the header toggles between expanded and
 * collapsed, once MainForm.mainTab.checkRightPanel agrees. Collapsing saves the current height,
 * shrinks the panel to 40 scaled units and hides the children, keeping each child's visibility
 * keyed by its Name. Expanding restores both. The Collapsed event is raised on every height
 * change, in both directions. While collapsed, UpdateControlState can rewrite the saved visibility
 * so that only one named child shows on the next expand.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel;
using Autodesk.Windows.Forms;

namespace Autodesk.AutoCAD.Customization
{
	public class CollapsiblePanel : System.Windows.Forms.Panel
	{
		private Container components = null;
		private ImageList _ilCollapsibelPanel;

		private string mHeaderText;
		/// <summary>
		/// Height saved at collapse and restored on expand; 0 means nothing is saved yet, so the
		/// first expand keeps the current height.
		/// </summary>
		private int mHeight;
		private Icon mIcon;
		private bool mExpanded;
		private bool mHighlighted;
		/// <summary>
		/// Maps each child's Name to its Visible value at collapse; Hashtable.Add throws if two
		/// children share a Name.
		/// </summary>
		private System.Collections.Hashtable mControlState;
		/// <summary>
		/// When false, the Expanded setter ignores every assignment, so the panel stays in its
		/// current state.
		/// </summary>
		private bool mEnableExpand = true;
		/// <summary>
		/// Enforced only in OnResize; the default 0 sets no lower limit.
		/// </summary>
		private int mMinHeight;
		private bool mCollapsible = true;

		public CollapsiblePanel()
		{
			InitializeComponent();
			mHeight = 0;
			mExpanded = true;
			mHighlighted = false;

			mControlState = new System.Collections.Hashtable();

			// These styles get the control to do its own rendering and clipping and blah.
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			SetStyle(ControlStyles.ContainerControl, true);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.DockPadding.Bottom = 4;
			this.DockPadding.Left = 4;
			this.DockPadding.Right = 4;
			this.DockPadding.Top = 4;
			this.Name = "CollapsiblePanel";
		}

		public delegate void ExpandedEventHandler( System.Object sender, System.EventArgs args );

		public event ExpandedEventHandler Collapsed;

		public bool EnableExpanded
		{
			get { return mEnableExpand; }
			set { mEnableExpand = value; }
		}

		/// <summary>
		/// Clamps the height: with MinimumHeight 60 and a resize to 40, Size is set back to 60 and
		/// the next resize passes. This also outranks the 40-unit collapsed height.
		/// </summary>
		protected override void OnResize( EventArgs e )
		{
			Size sizeTemp = this.Size;
			if ( sizeTemp.Height < mMinHeight )
			{
				sizeTemp.Height = mMinHeight;
				Size = sizeTemp;
			}

			base.OnResize( e );
		}

		protected override void OnMouseDown( MouseEventArgs e )
		{
			// Only clicks within the header band count, y ≤ 32 × vertical scale (48 px at scale
			// 1.5), and only when Collapsible is set.
			if (!mCollapsible || ( e.Y > 32 * this.FindContainerAbsoluteScaleFactor().Y))
				return;

			// Notify the container form that a different panel has been selected and let it
			//   do what is needs to do to get its act together.
			if( !MainForm.mainTab.checkRightPanel( this ) )
				return;

			// Goes through the Expanded setter, which resizes the panel and fires Collapsed;
			// Refresh repaints at once rather than waiting for the invalidation.
			Expanded = !Expanded;
			this.Refresh();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			if (mHighlighted)
			{
				mHighlighted = false;
				this.Invalidate();
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			// Invalidates only when the highlight changes, not on every mouse move.
			bool bInvalidate = false;
			
			// Uses the same header band as OnMouseDown, so the hand cursor and highlight match the
			// area that takes clicks.
			if ((e.Y <= 32*this.FindContainerAbsoluteScaleFactor().Y)
				&& mCollapsible)
			{
				Cursor.Current = Cursors.Hand;
				if (!mHighlighted)
				{
					mHighlighted = true;
					bInvalidate = true;
				}
			}
			else
			{
				Cursor.Current = Cursors.Default;
				if (mHighlighted)
				{
					mHighlighted = false;
					bInvalidate = true;
				}
			}

			if (bInvalidate)
				this.Invalidate();
		}

		protected override void OnPaint( PaintEventArgs e )
		{
			base.OnPaint( e );
			// Every geometric constant below is multiplied by this scale, so the layout follows
			// the container's scaling.
			Autodesk.Windows.ScaleFactor2D scale = this.FindContainerAbsoluteScaleFactor();

			e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

			System.Drawing.Drawing2D.GraphicsPath path;
			System.Drawing.StringFormat format = new System.Drawing.StringFormat();
			format.Alignment = StringAlignment.Near;
			format.LineAlignment = StringAlignment.Center;
			format.Trimming = StringTrimming.EllipsisCharacter;
			format.FormatFlags = StringFormatFlags.NoWrap;
			RectangleF			rectLeft = new RectangleF( 0, 40 * scale.Y, Width, Height - 40 * scale.Y );
			// The body starts 16 units down, so the 24-unit header drawn later overlaps its top.
			RectangleF			rectBody = new RectangleF( 0, 16 * scale.Y, Width, Height - 16 * scale.Y );
			RectangleF			rectHeaderBorder = new RectangleF( 2 * scale.X, 2 * scale.Y, Width - 4 * scale.X, 24 * scale.Y );

			System.Drawing.SolidBrush brush = new SolidBrush(System.Drawing.Color.FromArgb(151,161, 171));

			// The body is filled only when expanded; a collapsed panel shows just the header.
			if (mExpanded)
			{
				path = Paths.RoundedRect( rectBody, 5f * scale.X, 1f * scale.X, Paths.Corner.None );
				e.Graphics.FillPath( brush, path );
			}

			if (mExpanded)
				path = Paths.RoundedRect( rectHeaderBorder, 5f * scale.X, 1f * scale.X, Paths.Corner.None );
			else
				path = Paths.RoundedRect( rectHeaderBorder, 5f * scale.X, 1f * scale.X, Paths.Corner.None );

			System.Drawing.Drawing2D.LinearGradientBrush headerBrush = new System.Drawing.Drawing2D.LinearGradientBrush( rectHeaderBorder, Color.FromArgb(255,255,255), SystemColors.Control, System.Drawing.Drawing2D.LinearGradientMode.Vertical );
			e.Graphics.FillPath( headerBrush, path );

			Pen pen = new Pen( Color.FromArgb(151,161, 171), 2f * scale.X );
			e.Graphics.DrawRectangle( pen, rectHeaderBorder.X, rectHeaderBorder.Y, rectHeaderBorder.Width, rectHeaderBorder.Height - 1f * scale.Y );

			Pen pen2 = new Pen( Color.White, 1f * scale.X );
			if (mExpanded)
				path = Paths.RoundedRect( rectBody, 5f * scale.X, 1f * scale.X, Paths.Corner.None );
			else
				e.Graphics.DrawPath( pen2, path );

			// With an icon, the icon is scaled from 32×32 at (4,8) and the text starts 40 units
			// in. Without one, the text starts 8 units in.
			if (mIcon != null)
			{
				e.Graphics.DrawIcon(new Icon(mIcon, ScaleFactorExtensions.Scale(scale, new Size(32, 32), default, Autodesk.Windows.ScaleFactorRounding.Round)), ScaleFactorExtensions.Scale(scale, new Rectangle(4, 8, 32, 32), default, Autodesk.Windows.ScaleFactorRounding.Round));
				rectLeft = new RectangleF(40 * scale.X, 2 * scale.Y, Width - 64 * scale.X, 24 * scale.Y);
			}
			else
			{
				rectLeft = new RectangleF(8 * scale.X, 2 * scale.Y, Width - 24 * scale.X, 24 * scale.Y);
			}

			if (mCollapsible)
			{
				// The chevron is picked by the expanded state, placed 8 units from the right edge
				// and centred vertically in the header.
				Bitmap bitmapTemp = GlobalResources.GetImage(mExpanded ? "cui_dblChevUp" : "cui_dblChevDn");
				e.Graphics.DrawImagePixelSize(bitmapTemp, Width - 8*scale.X - bitmapTemp.Width, (int)(rectHeaderBorder.Y + (rectHeaderBorder.Height - bitmapTemp.Height)/2));
			}
			// Bold header text turns blue while highlighted. The format trims with an ellipsis and
			// never wraps.
			e.Graphics.DrawString(mHeaderText, new Font(this.Font, FontStyle.Bold), mHighlighted ? new SolidBrush( System.Drawing.Color.FromArgb( 66, 142, 255 ) ) : new SolidBrush( Color.FromArgb(0,0,0) ), rectLeft, format );

			brush.Dispose();
			headerBrush.Dispose();
			pen.Dispose();
			pen2.Dispose();
		}

		[Category( "Appearance" )]
		[Description( "Panel text." )]
		[Browsable( true )]
		[DefaultValue( "Title" )]
		[System.ComponentModel.Localizable( true )]
		public string HeaderText
		{
			get { return mHeaderText; }
			set 
			{ 
				mHeaderText = value; 
				Invalidate();
			}
		}

		public bool Expanded
		{
			get { return mExpanded; }
			// Runs ChangeHeight even if the value is unchanged. Collapsing twice would then save
			// the collapsed height over the real one, which is why Collapse and Expand check the
			// state first.
			set
			{
				if ( mEnableExpand )
				{
					mExpanded = value;
					ChangeHeight();
					Invalidate();
				}
			}
		}

		[Category( "Appearance" )]
		[Description( "Shows the panel highlighted (selected)" )]
		[DefaultValue( false )]
		public bool Highlighted
		{
			get { return mHighlighted; }
			set { mHighlighted = value; }
		}

		[Category( "Appearance" )]
		[Description( "Icon" )]
		[DefaultValue( typeof(Icon), "" )]
		[System.ComponentModel.Localizable( true )]
		public Icon Icon
		{
			get { return mIcon; }
			set 
			{ 
				mIcon = value; 
				Invalidate();
			}
		}

		[Category( "Appearance" )]
		[Description( "MinimumHeight" )]
		[DefaultValue( typeof(Icon), "" )]
		[System.ComponentModel.Localizable( false )]
		public int MinimumHeight
		{
			get { return mMinHeight; }
			set { mMinHeight = value; }
		}

		[Category( "Appearance" )]
		[Description( "Collapsible" )]
		[DefaultValue( typeof(Icon), "" )]
		[System.ComponentModel.Localizable( false )]
		public bool Collapsible
		{
			get { return mCollapsible; }
			set
			{
				mCollapsible = value;
			}
		}

		public void Collapse()
		{
			if (Expanded)
				Expanded = false;
		}

		public void Expand()
		{
			if (!Expanded)
				Expanded = true;
		}

		/// <summary>
		/// Raised after both collapse and expand, so handlers must read Expanded to know which
		/// happened.
		/// </summary>
		public void FireCollapsedEvent()
		{
			if (Collapsed != null)
				Collapsed(this, new System.EventArgs());
		}

		/// <summary>
		/// Collapsing hides the children before saving and shrinking the height. Example at scale
		/// 1: a height of 300 is saved and becomes 40; the next expand sets it back to 300.
		/// </summary>
		private void ChangeHeight()
		{
			if (!mExpanded)
			{
				HideChildControls();

				mHeight = this.Height;
				this.Height = 40 * this.FindContainerAbsoluteScaleFactor().Y;
			}
			else
			{
				if (mHeight == 0)
					mHeight = this.Height;
				else
					this.Height = mHeight;

				ShowChildControls();
			}

			FireCollapsedEvent();
		}

		private bool IsThereVisibleChildControl()
		{
			try
			{
				foreach(System.Windows.Forms.Control control in Controls)
				{
					if (control.Visible)
						return true;
				}

				return false;
			}
			catch
			{
				// Any failure while enumerating counts as "no visible child", so HideChildControls
				// then skips saving the state.
				return false;
			}
		}

		private void HideChildControls()
		{
			// If no child is visible, the previous map is kept instead of being overwritten with
			// all-false entries.
			if (!IsThereVisibleChildControl() )
				return;

			mControlState.Clear();
			
			System.Windows.Forms.Control control;
			System.Collections.IEnumerator en = Controls.GetEnumerator();
			while (en.MoveNext())
			{
				control = (System.Windows.Forms.Control)en.Current;
				mControlState.Add(control.Name, control.Visible);

				control.Visible = false;
			}
		}

		private void ShowChildControls()
		{
			// A lone child is always shown, whatever the saved map says.
			if (Controls.Count == 1)
			{
				Controls[0].Visible = true;
				return;
			}

			System.Windows.Forms.Control control;
			System.Collections.IEnumerator en = Controls.GetEnumerator();
			while (en.MoveNext())
			{
				control = (System.Windows.Forms.Control)en.Current;

				// Children missing from the map, such as ones added while collapsed, become
				// visible.
				if (mControlState.ContainsKey(control.Name))
					control.Visible = (bool)mControlState[control.Name];
				else
					control.Visible = true;
			}
		}

		// We will remember the state of the controls in the panel. The following
		//   method will attempt to show only the control passed. This would help 
		//   when selecting the panel from the palette header.
		internal void UpdateControlState( string ControlToBeShown )
		{
			// Acts only while collapsed, because the map is read on the next expand.
			if (mExpanded)
				return;

			// Make sure the control orgnally show was within the panel
			bool bControlWithinPanel = false;
			foreach(System.Windows.Forms.Control control in Controls)
			{
				if (Util.IsEqualNoCase(ControlToBeShown, control.Name))
				{
					bControlWithinPanel = true;
					break;
				}
			}

			// If no child's name matches by Util.IsEqualNoCase, the saved map is left untouched.
			if (!bControlWithinPanel)
				return;

			// Rebuilds the map so the next ShowChildControls shows only the matching child; this
			// has no effect when the panel holds one child.
			mControlState.Clear();

			foreach(System.Windows.Forms.Control control in Controls)
			{
				if (Util.IsEqualNoCase(ControlToBeShown, control.Name))
					mControlState.Add(control.Name, true);
				else
					mControlState.Add(control.Name, false);
			}
		}

		private ImageList ilCollapsibelPanel
		{
			get { return _ilCollapsibelPanel; }
			set { _ilCollapsibelPanel = value; }
		}
	}
}
