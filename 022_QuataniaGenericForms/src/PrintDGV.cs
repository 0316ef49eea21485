/*
 * This file builds a PrintDocument over a grid and hands it to the preview or print dialog. The
 * grid, the title and the next row to print live in static fields. creaDocumento sets them, and
 * stampaPagina reads them on each PrintPage. Each new document therefore replaces the grid and
 * title of the one before it. BeginPrint resets the row index, so every run over a document starts
 * at the top. Every page repeats the title and the header row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Quatania.GenericForms
{
    /// <summary>
    /// Prints a grid through WinForms printing: the title, then the visible columns in display
    /// order, their widths scaled to the page, and the rows' shown values, over as many pages as
    /// needed. The page setup chosen is kept for later prints and previews.
    /// </summary>
    public static class PrintDGV
    {
        /// <summary>
        /// Created on first use and shared by the setup dialog and every document, so margins and
        /// paper chosen once apply to later prints and previews.
        /// </summary>
        private static PageSettings pageSettings;
        private static DataGridView dgv;
        private static string title;
        /// <summary>
        /// Index of the first grid row not yet printed; it carries over from one PrintPage call to
        /// the next.
        /// </summary>
        private static int nextRow;

        private static PageSettings PageSettings
        {
            get
            {
                if (pageSettings == null) pageSettings = new PageSettings();
                return pageSettings;
            }
        }

        public static void Page_Setup_DataGridView()
        {
            using (PageSetupDialog dialog = new PageSetupDialog())
            {
                dialog.PageSettings = PageSettings;
                dialog.ShowDialog();
            }
        }

        public static void Print_Preview_DataGridView(DataGridView grid, string titolo)
        {
            using (PrintPreviewDialog dialog = new PrintPreviewDialog())
            {
                dialog.Document = creaDocumento(grid, titolo);
                dialog.ShowDialog();
            }
        }

        public static void Print_DataGridView(DataGridView grid, string titolo)
        {
            PrintDocument doc = creaDocumento(grid, titolo);
            using (PrintDialog dialog = new PrintDialog())
            {
                dialog.Document = doc;
                dialog.UseEXDialog = true;
                // doc.Print runs only on OK, after the dialog has had the chance to change doc's
                // printer settings.
                if (dialog.ShowDialog() == DialogResult.OK) doc.Print();
            }
        }

        private static PrintDocument creaDocumento(DataGridView grid, string titolo)
        {
            dgv = grid;
            title = titolo;
            PrintDocument doc = new PrintDocument();
            doc.DocumentName = titolo;
            doc.DefaultPageSettings = PageSettings;
            // Without this reset, a second run over the same document would start past the last
            // row and print only headers.
            doc.BeginPrint += delegate { nextRow = 0; };
            doc.PrintPage += new PrintPageEventHandler(stampaPagina);
            return doc;
        }

        private static void stampaPagina(object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle area = e.MarginBounds;
            Font font = dgv.Font;
            // Six units of padding go over the font height in the page Graphics' units; for
            // example, a font 13 high gives rows 19 high.
            int rowHeight = (int)font.GetHeight(g) + 6;
            float y = area.Top;
            using (Font titleFont = new Font(font.FontFamily, font.Size * 1.5f, FontStyle.Bold))
            {
                g.DrawString(title, titleFont, Brushes.Black, area.Left, y);
                y += titleFont.GetHeight(g) + 6;
            }

            // Visible columns in display order, scaled so together they fill the printable width.
            List<DataGridViewColumn> cols = new List<DataGridViewColumn>();
            float total = 0;
            foreach (DataGridViewColumn c in dgv.Columns)
                if (c.Visible) { cols.Add(c); total += c.Width; }
            cols.Sort(delegate(DataGridViewColumn a, DataGridViewColumn b) { return a.DisplayIndex.CompareTo(b.DisplayIndex); });
            // For example, visible widths of 100 and 200 in a 600-wide margin area give a scale of
            // 2, so the columns print 200 and 400 wide. With no visible columns, total is 0 and
            // the scale falls back to 1.
            float scale = total > 0 ? area.Width / total : 1;

            // Passing a null row prints the header line, in grey boxes.
            stampaRiga(g, font, cols, scale, area.Left, y, rowHeight, null);
            y += rowHeight;
            while (nextRow < dgv.Rows.Count)
            {
                DataGridViewRow row = dgv.Rows[nextRow];
                if (!row.IsNewRow && row.Visible)
                {
                    // A row that does not fit ends the page without advancing nextRow, so the next
                    // page starts with that row.
                    if (y + rowHeight > area.Bottom)
                    {
                        e.HasMorePages = true;
                        return;
                    }
                    stampaRiga(g, font, cols, scale, area.Left, y, rowHeight, row);
                    y += rowHeight;
                }
                // The new-row placeholder and hidden rows are skipped, but the index still moves
                // past them.
                nextRow++;
            }
            e.HasMorePages = false;
        }

        /// <summary>
        /// One line of boxed cells: the headers when row is null, else the row's shown values
        /// (images drawn to the cell height).
        /// </summary>
        private static void stampaRiga(Graphics g, Font font, List<DataGridViewColumn> cols, float scale, float x, float y, int h, DataGridViewRow row)
        {
            foreach (DataGridViewColumn c in cols)
            {
                // x grows by each scaled width, so the boxes tile across the margin width.
                RectangleF box = new RectangleF(x, y, c.Width * scale, h);
                if (row == null) g.FillRectangle(Brushes.LightGray, box);
                g.DrawRectangle(Pens.Black, box.X, box.Y, box.Width, box.Height);
                // FormattedValue is the value after the grid's formatting, the same text the cell
                // shows.
                object value = row == null ? c.HeaderText : row.Cells[c.Index].FormattedValue;
                // Images are drawn square, inset 2 units, h - 4 on each side, whatever the column
                // width.
                if (value is Image)
                    g.DrawImage((Image)value, box.X + 2, box.Y + 2, h - 4, h - 4);
                else if (value != null)
                    g.DrawString(value.ToString(), font, Brushes.Black, new RectangleF(box.X + 2, box.Y + 3, box.Width - 4, h - 3));
                x += box.Width;
            }
        }
    }
}
