using System.Collections.Generic;

using System.Text;
using System.Drawing;
using Quatania.CDGeomMgd.Serie;
using Quatania.CDGeomMgd;
using System.Drawing.Drawing2D;

namespace Quatania.CDChart
{
    /// <summary>
    /// Legend renders only through GDIDraw. The other IDrawableObject members do nothing and return
    /// false, except MousePosition, which always succeeds.
    /// </summary>
    public class Legend : IDrawableObject
    {
        #region Strutture dati

        public struct LegendElement
        {
            public string Text;
            public DashStyle LineStyle;
            public Color LineColor;
            public bool DrawLine;
        }
        #endregion

        #region Membri

        protected Color _color = Color.Black;
        private string _title = null;
        private List<LegendElement> _elements = null;

        #endregion

        #region Proprietà

        /// <summary>
        /// Title della legenda
        /// </summary>
        public string Title
        {
            set { _title = value; }
        }
        /// <summary>
        /// Cella di elementi con cui formare la legenda
        /// </summary>
        public List<LegendElement> Elements
        {
            get { return _elements; }
            set { _elements = value; }
        }

        /// <summary>
        /// Imposta il colore 
        /// </summary>
        public Color Color
        {
            get { return _color; }
            set { _color = value; }
        }
        #endregion

        #region Metodi pubblici

        public Legend()
        {
            _elements = new List<LegendElement>();
        }

        public Legend(string title)
        {
            _title = title;
            _elements = new List<LegendElement>();
        }


        ~Legend()
        {
        }

        public virtual void Dispose()
        {
        }

        public void CADDraw()
        {
            return;
        }
        /// <summary>
        /// Disegna il titolo e le voci della legenda
        /// </summary>
        public void GDIDraw(Graphics graph)
        {
            // Layout follows the clip bounds. The title sits at the left edge, centred vertically,
            // and the entries stack downwards from the top at the right edge.
            RectangleF rect = graph.ClipBounds;
            Font f = new Font("Verdana", 6);
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Near;

            //disegna il titolo
            graph.DrawString(this._title, f, new SolidBrush(_color), new PointF(rect.X, (rect.Height / 2) + rect.Y), format);

            //disegna le voci uda in basso a destra            
            format.Alignment = StringAlignment.Far;
            // This is the running total of the heights of the entries drawn so far, so each entry
            // lands just below the previous one.
            float drawedSize = 0;
            foreach (LegendElement e in this.Elements)
            {
                SizeF s = graph.MeasureString(e.Text, f);
                // Entries with empty text are skipped and take no vertical space.
                if (e.Text != "")
                {
                    Pen p = new Pen(e.LineColor);
                    p.DashStyle = e.LineStyle;
                    float xOffset = 0;
                    // DrawLine adds a 10-pixel sample line at the right edge and shifts the text
                    // left by 11. With the right edge at 200, the line runs from 190 to 200 and the text
                    // ends at 189.
                    if (e.DrawLine)
                    {
                        xOffset = 10;
                        graph.DrawLine(p, new PointF(rect.Right, rect.Y + (s.Height / 2) + drawedSize), new PointF(rect.Right - xOffset, (rect.Y + (s.Height / 2) + drawedSize)));
                    }
                    // Far alignment makes this point the right end of the text.
                    graph.DrawString(e.Text, f, new SolidBrush(_color), new PointF(rect.Right - (xOffset + 1), rect.Y + drawedSize), format);
                    drawedSize += s.Height;
                }
            }

            return;
        }

        public void MultiplyMatrix(Matrix m)
        {
        }
        public bool TranslateX(double val)
        {
            return false;
        }

        public virtual bool OriginX(double val)
        {
            return false;
        }

        public virtual bool LastProg(double val)
        {
            return false;
        }

        /// <summary>
        /// Viene richiamata quando ci si muove sopra un DrawableObject per inserire eventuali messaggi
        /// da aggiungere in quella posizione al messaggio di TooTip
        /// </summary>
        public virtual bool ToolTipMessage(StringBuilder message, Point mouseLocation)
        {
            return false;
        }

        /// <summary>
        /// Viene richiamata per prelevare l'ascissa relativa all'oggetto grafico corrente
        /// e alla posizione del mouse grafica passata come parametro
        /// </summary>
        public virtual bool MousePosition(out double position, Point mouseLocation)
        {
            // This always reports position 0 and returns true.
            position = 0;
            return true;
        }

        #endregion

    }
}
