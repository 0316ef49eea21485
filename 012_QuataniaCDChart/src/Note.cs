using System.Text;
using System.Drawing;
using Quatania.CDGeomMgd.Serie;
using Quatania.CDGeomMgd;
using System.Drawing.Drawing2D;

namespace Quatania.CDChart
{
    /// <summary>
    /// Primitiva per colocare stringe di testo all'interno di diagrammi
    /// </summary>
    public class Note : IDrawableObject
    {
        /// <summary>
        /// The meaning of the alignment code is defined by its users, and the default is 0.
        /// </summary>
        private int _alignement;
        public int Alignement
        {
            get { return _alignement; }
            set { _alignement = value; }
        }

        private double _xPos;
        public double XPos
        {
            get { return _xPos; }
            set { _xPos = value; }
        }

        private double _yPos;
        public double YPos
        {
            get { return _yPos; }
            set { _yPos = value; }
        }

        private string _text;
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public Note()
        {
            this.Text = "";
            this.XPos = 0;
            this.YPos = 0;
            this.Alignement = 0;
        }

        public Note(string text, double x, double y)
            : this(text, x, y, 0)
        {

        }

        public Note(string text, double x, double y, int alignement)
        {
            this.Text = text;
            this.XPos = x;
            this.YPos = y;
            this.Alignement = alignement;
        }

        ~Note()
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
        /// A Note draws nothing here and only carries its text, position and alignment.
        /// </summary>
        public void GDIDraw(Graphics graph)
        {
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
    }
}
