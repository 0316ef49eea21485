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
            // Any CDColor without a case here, NCOLOR included, falls through to black, so the
            // round trip with GDI2CDColor is not symmetric: black comes back as NCOLOR.
            Color gdiColor = Color.Black;
            switch(col)
            {
                case CDColor.BLUE:
                    gdiColor = Color.Blue;
                    break;
                case CDColor.CYAN:
                    gdiColor = Color.Cyan;
                    break;
                case CDColor.GREEN:
                    gdiColor = Color.Green;
                    break;
                case CDColor.MAGENTA:
                    gdiColor = Color.Magenta;
                    break;
                case CDColor.RED:
                    gdiColor = Color.Red;
                    break;
                case CDColor.WHITE:
                    gdiColor = Color.White;
                    break;
                case CDColor.YELLOW:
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
            // NCOLOR. Equality on Color also compares the name, so an ARGB-built blue does not
            // match Color.Blue.
            CDColor cdgColor = CDColor.NCOLOR;
            if(col == Color.Blue)
                cdgColor = CDColor.BLUE;
            else if(col == Color.Cyan)
                cdgColor = CDColor.CYAN;
            else if(col == Color.Green)
                cdgColor = CDColor.GREEN;
            else if(col == Color.Magenta)
                cdgColor = CDColor.MAGENTA;
            else if(col == Color.Red)
                cdgColor = CDColor.RED;
            else if(col == Color.White)
                cdgColor = CDColor.WHITE;
            else if(col == Color.Yellow)
                cdgColor = CDColor.YELLOW;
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
                case CDLineType.LINEA_CONTINUA:
                    lineType = DashStyle.Solid;
                    break;
                case CDLineType.LINEA_TRATTEGGIATA:
                    lineType = DashStyle.Dash;
                    break;
                case CDLineType.LINEA_PUNTEGGIATA:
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
            CDLineType lType = CDLineType.LINEA_CONTINUA;
            if(lineType == DashStyle.Solid)
                lType = CDLineType.LINEA_CONTINUA;
            else if(lineType == DashStyle.Dash)
                lType = CDLineType.LINEA_TRATTEGGIATA;
            else if(lineType == DashStyle.Dot)
                lType = CDLineType.LINEA_PUNTEGGIATA;
            else
                lType = CDLineType.LINEA_CONTINUA;
            return lType;
        }
    }
}
