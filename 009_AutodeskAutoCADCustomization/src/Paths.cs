/*
 * Builds a closed GraphicsPath for a rectangle inset by a margin on every side, with any chosen
 * corners rounded. RoundedRect goes clockwise from the top-left. Each corner is either a 90-degree
 * arc or two straight segments meeting at the square corner, and straight edges join the corners.
 * Corner values are bit flags, so they can be combined, and All sets every bit.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Autodesk.AutoCAD.Customization;

internal class Paths
{
    /// <summary>
    /// The bit values 1, 2, 4 and 8 allow combinations; for example, TopLeft | BottomRight is 9.
    /// </summary>
    public enum Corner
    {
        None = 0,
        TopLeft = 1,
        TopRight = 2,
        BottomLeft = 4,
        BottomRight = 8,
        All = 0xF
    }

    /// <summary>
    /// The inset box runs from x+margin to x+width-margin; for example, rect (0,0,100,50) with
    /// margin 2 and radius 5 has sides at x 2 and 98 and y 2 and 48, and its top edge runs from 7
    /// to 93.
    /// </summary>
    public static GraphicsPath RoundedRect(RectangleF rect, float cornerradius, float margin, Corner roundedcorners)
    {
        GraphicsPath graphicsPath = new GraphicsPath();
        float x = rect.X;
        float y = rect.Y;
        float width = rect.Width;
        float height = rect.Height;
        float num = margin;
        float num2 = cornerradius;
        graphicsPath.StartFigure();
        if ((roundedcorners & Corner.TopLeft) == Corner.TopLeft)
        {
            // The arc's bounding box is a 2r square at the inset corner; sweeping 90 degrees from
            // 180 draws from the left side up to the top.
            graphicsPath.AddArc(new RectangleF(x + num, y + num, 2f * num2, 2f * num2), 180f, 90f);
        }
        else
        {
            // A square corner still starts and ends r away from the corner, so the straight edges
            // connect the same way as they would to an arc.
            graphicsPath.AddLine(new PointF(x + num, y + num + num2), new PointF(x + num, y + num));
            graphicsPath.AddLine(new PointF(x + num, y + num), new PointF(x + num + num2, y + num));
        }
        graphicsPath.AddLine(new PointF(x + num + num2, y + num), new PointF(x + width - num - num2, y + num));
        if ((roundedcorners & Corner.TopRight) == Corner.TopRight)
        {
            graphicsPath.AddArc(new RectangleF(x + width - num - 2f * num2, y + num, 2f * num2, 2f * num2), 270f, 90f);
        }
        else
        {
            graphicsPath.AddLine(new PointF(x + width - num - num2, y + num), new PointF(x + width - num, y + num));
            graphicsPath.AddLine(new PointF(x + width - num, y + num), new PointF(x + width - num, y + num + num2));
        }
        graphicsPath.AddLine(new PointF(x + width - num, y + num + num2), new PointF(x + width - num, y + height - num - num2));
        if ((roundedcorners & Corner.BottomRight) == Corner.BottomRight)
        {
            graphicsPath.AddArc(new RectangleF(x + width - num - 2f * num2, y + height - num - 2f * num2, 2f * num2, 2f * num2), 0f, 90f);
        }
        else
        {
            graphicsPath.AddLine(new PointF(x + width - num, y + height - num - num2), new PointF(x + width - num, y + height - num));
            graphicsPath.AddLine(new PointF(x + width - num, y + height - num), new PointF(x + width - num - num2, y + height - num));
        }
        graphicsPath.AddLine(new PointF(x + width - num - num2, y + height - num), new PointF(x + num + num2, y + height - num));
        if ((roundedcorners & Corner.BottomLeft) == Corner.BottomLeft)
        {
            graphicsPath.AddArc(new RectangleF(x + num, y + height - num - 2f * num2, 2f * num2, 2f * num2), 90f, 90f);
        }
        else
        {
            graphicsPath.AddLine(new PointF(x + num + num2, y + height - num), new PointF(x + num, y + height - num));
            graphicsPath.AddLine(new PointF(x + num, y + height - num), new PointF(x + num, y + height - num - num2));
        }
        graphicsPath.AddLine(new PointF(x + num, y + height - num - num2), new PointF(x + num, y + num + num2));
        // CloseFigure joins the last point back to the first point of the top-left corner.
        graphicsPath.CloseFigure();
        return graphicsPath;
    }
}
