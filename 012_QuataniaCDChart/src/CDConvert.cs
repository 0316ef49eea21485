using System.Drawing;
using System.Drawing.Drawing2D;
using Quatania.CDGeomMgd.Serie;

namespace Quatania.CDChart
{
    /// <summary>
    /// Utility di conversione Quatania/GDI+
    /// </summary>
    public static class CDConvert
    {
        /// <summary>
        /// Conversione Colore
        /// </summary>
        /// <param name="col">Il colore da convertire</param>
        /// <returns>Il colore in GDI+</returns>
        public static Color CDColor2GDI(CDColor col)
        {
            // Any CDColor without a case here, None included, falls through to black, so the
            // round trip with GDI2CDColor is not symmetric: black comes back as None.
            Color gdiColor = Color.Black;
            switch(col)
            {
                case CDColor.Blue:
                    gdiColor = Color.Blue;
                    break;
                case CDColor.Cyan:
                    gdiColor = Color.Cyan;
                    break;
                case CDColor.Green:
                    gdiColor = Color.Green;
                    break;
                case CDColor.Magenta:
                    gdiColor = Color.Magenta;
                    break;
                case CDColor.Red:
                    gdiColor = Color.Red;
                    break;
                case CDColor.White:
                    gdiColor = Color.White;
                    break;
                case CDColor.Yellow:
                    gdiColor = Color.Yellow;
                    break;
            }
            return gdiColor;
        }

        /// <summary>
        /// Conversione Colore
        /// </summary>
        /// <param name="col">Il colore da convertire</param>
        /// <returns>Il colore in CDGeom</returns>
        public static CDColor GDI2CDColor(Color col)
        {
            // Only the seven named GDI colours map back; any other colour, black included, yields
            // None. Equality on Color also compares the name, so an ARGB-built blue does not
            // match Color.Blue.
            CDColor cdgColor = CDColor.None;
            if(col == Color.Blue)
                cdgColor = CDColor.Blue;
            else if(col == Color.Cyan)
                cdgColor = CDColor.Cyan;
            else if(col == Color.Green)
                cdgColor = CDColor.Green;
            else if(col == Color.Magenta)
                cdgColor = CDColor.Magenta;
            else if(col == Color.Red)
                cdgColor = CDColor.Red;
            else if(col == Color.White)
                cdgColor = CDColor.White;
            else if(col == Color.Yellow)
                cdgColor = CDColor.Yellow;
            return cdgColor;
        }

        /// <summary>
        /// Conversione Tipo Linea
        /// </summary>
        /// <param name="CDLineType">Il tipo linea da convertire</param>
        /// <returns>Il tipo linea in GDI+</returns>
        public static DashStyle CDLineType2GDI(CDLineType CDLineType)
        {
            // Line types without a case are drawn solid.
            DashStyle lineType = DashStyle.Solid;
            switch(CDLineType)
            {
                case CDLineType.Continuous:
                    lineType = DashStyle.Solid;
                    break;
                case CDLineType.Dash:
                    lineType = DashStyle.Dash;
                    break;
                case CDLineType.Dot:
                    lineType = DashStyle.Dot;
                    break;
            }
            return lineType;
        }

        /// <summary>
        /// Conversione Tipo Linea
        /// </summary>
        /// <param name="lineType">Il tipo linea da convertire</param>
        /// <returns>Il tipo linea in CDGeom</returns>
        public static CDLineType GDI2CDLineType(DashStyle lineType)
        {
            // DashStyle values other than Solid, Dash and Dot, such as DashDot or Custom, collapse
            // to a continuous line.
            CDLineType lType = CDLineType.Continuous;
            if(lineType == DashStyle.Solid)
                lType = CDLineType.Continuous;
            else if(lineType == DashStyle.Dash)
                lType = CDLineType.Dash;
            else if(lineType == DashStyle.Dot)
                lType = CDLineType.Dot;
            else
                lType = CDLineType.Continuous;
            return lType;
        }
    }
}
