// Stands in for the third-party slider control MB.Controls.ColorSlider (ColorSlider.dll), which no
// package registry serves: a horizontal track with a draggable thumb, with only the members that
// 022's CDSliderControl uses.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MB.Controls
{
    /// <summary>
    /// Integer slider from Minimum to Maximum. Mouse drag, the arrow and page keys and the wheel
    /// move the thumb and raise Scroll; setting Value from code raises nothing.
    /// </summary>
    public class ColorSlider : Control
    {
        private int minimum = 0;
        private int maximum = 100;
        private int value = 0;

        public uint SmallChange { get; set; } = 1;
        public uint LargeChange { get; set; } = 5;
        public Size BorderRoundRectSize { get; set; } = new Size(8, 8);
        public Size ThumbRoundRectSize { get; set; } = new Size(8, 8);

        public event ScrollEventHandler Scroll;

        public ColorSlider()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
        }

        public int Minimum
        {
            get { return minimum; }
            // Here a new bound that crosses the other one drags that bound along and re-clamps
            // Value; the library's ColorSlider throws ArgumentOutOfRangeException instead.
            set { minimum = value; if (maximum < minimum) maximum = minimum; Value = this.value; }
        }

        public int Maximum
        {
            get { return maximum; }
            set { maximum = value; if (minimum > maximum) minimum = maximum; Value = this.value; }
        }

        public int Value
        {
            get { return value; }
            // This stub clamps an out-of-range value silently and raises no event, unlike the
            // library's ColorSlider, which throws ArgumentOutOfRangeException and raises
            // ValueChanged.
            set { this.value = Math.Max(minimum, Math.Min(maximum, value)); Invalidate(); }
        }

        private int ThumbWidth { get { return Math.Max(Height, 6); } }

        private Rectangle ThumbRect()
        {
            int span = Math.Max(Width - ThumbWidth, 0);
            int x = maximum == minimum ? 0 : (int)((long)span * (value - minimum) / (maximum - minimum));
            return new Rectangle(x, 0, ThumbWidth - 1, Height - 1);
        }

        private void MoveTo(int newValue, ScrollEventType type)
        {
            int old = value;
            Value = newValue;
            if (Scroll != null) Scroll(this, new ScrollEventArgs(type, old, value));
        }

        private int ValueAt(int x)
        {
            int span = Math.Max(Width - ThumbWidth, 1);
            return minimum + (int)Math.Round((double)(x - ThumbWidth / 2) * (maximum - minimum) / span);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            if (e.Button == MouseButtons.Left) MoveTo(ValueAt(e.X), ScrollEventType.ThumbTrack);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left) MoveTo(ValueAt(e.X), ScrollEventType.ThumbTrack);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Left) MoveTo(value, ScrollEventType.EndScroll);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            MoveTo(value + Math.Sign(e.Delta) * (int)SmallChange, e.Delta > 0 ? ScrollEventType.SmallIncrement : ScrollEventType.SmallDecrement);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Left: case Keys.Right: case Keys.Up: case Keys.Down: return true;
                default: return base.IsInputKey(keyData);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            switch (e.KeyCode)
            {
                case Keys.Left: case Keys.Down: MoveTo(value - (int)SmallChange, ScrollEventType.SmallDecrement); break;
                case Keys.Right: case Keys.Up: MoveTo(value + (int)SmallChange, ScrollEventType.SmallIncrement); break;
                case Keys.PageDown: MoveTo(value - (int)LargeChange, ScrollEventType.LargeDecrement); break;
                case Keys.PageUp: MoveTo(value + (int)LargeChange, ScrollEventType.LargeIncrement); break;
                case Keys.Home: MoveTo(minimum, ScrollEventType.First); break;
                case Keys.End: MoveTo(maximum, ScrollEventType.Last); break;
            }
        }

        private static GraphicsPath RoundRect(Rectangle r, Size corner)
        {
            GraphicsPath p = new GraphicsPath();
            int w = Math.Max(1, Math.Min(corner.Width, r.Width)), h = Math.Max(1, Math.Min(corner.Height, r.Height));
            p.AddArc(r.X, r.Y, w, h, 180, 90);
            p.AddArc(r.Right - w, r.Y, w, h, 270, 90);
            p.AddArc(r.Right - w, r.Bottom - h, w, h, 0, 90);
            p.AddArc(r.X, r.Bottom - h, w, h, 90, 90);
            p.CloseFigure();
            return p;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle track = new Rectangle(ThumbWidth / 2, Height / 2 - 2, Math.Max(Width - ThumbWidth, 1), 4);
            using (GraphicsPath p = RoundRect(track, BorderRoundRectSize))
            {
                e.Graphics.FillPath(Brushes.DarkGray, p);
            }
            using (GraphicsPath p = RoundRect(ThumbRect(), ThumbRoundRectSize))
            {
                e.Graphics.FillPath(Focused ? Brushes.SteelBlue : Brushes.LightSteelBlue, p);
                e.Graphics.DrawPath(Pens.DimGray, p);
            }
        }
    }
}
