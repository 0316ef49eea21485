/*
 * Fills an AutoCAD Table from a TableInfo. BuildTable first adopts the table's own style into the
 * TableInfo, which recomputes row heights, text heights and text styles. It then sizes the grid,
 * writes the title, header and data text in that row order, and applies column widths from
 * ComputeColumnWidths. All edits happen inside one transaction on the working database and are
 * saved by its final Commit.
 */
using System;
using System.Data;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Internal;

namespace Autodesk.AutoCAD.DataExtractionUI
{
    public class TableBuilder
    {
        public TableBuilder()
        {
        }

        public static void BuildTable(Table table, TableInfo info)
        {
            // Start a transaction
            Database acCurDb = HostApplicationServices.WorkingDatabase;
            TransactionManager tm = acCurDb.TransactionManager;

            using(Transaction myT = tm.StartTransaction()) 
            {
                DataRowCollection rows = info.DataTable.Rows;
                DataColumnCollection cols = info.DataTable.Columns;

                // set style first
                if(info.TableStyle != table.TableStyle)
                {
                    // Assigning through the TableStyle setter also reloads the title/header flags,
                    // heights and text styles from the table's style. This is why it must run
                    // before the row count and row heights below are computed.
                    info.TableStyle = table.TableStyle;
                }

                // Add Title and Header Row
                int nNumRows = rows.Count;
                int nNumCols = cols.Count;

                // Row count example: three data rows with both a title row and a header row give
                // nNumRows = 5.
                if(info.HasTitleRow)
                    nNumRows++;
                if(info.HasHeaderRow)
                    nNumRows++;

                // Set dimensions of table
                try
                {
                    table.NumRows = nNumRows;
                    // The table is cut to a single column and then widened. Each new column gets a
                    // placeholder width of 50000.0, which ComputeColumnWidths replaces when the
                    // style is valid.
                    table.NumColumns = 1;
                    table.SetRowHeight(info.DataRowHeight);
                    if(nNumCols > 1)
                    {
                        table.InsertColumns(1, 50000.0, nNumCols-1);
                    }
                }
                catch(Runtime.Exception er)
                {
                    // Only NotApplicable is handled. The table is stripped back to one cell, that
                    // cell's content and overrides are cleared, and the rows and columns are
                    // rebuilt by insertion. Any other error propagates.
                    if(er.ErrorStatus == ErrorStatus.NotApplicable)
                    {
                        // Clear the cell and the table style overrides
                        //  and then recreate the rows and columns.
                        if(table.NumColumns > 1)
                            table.DeleteColumns(1, table.NumColumns-1);

                        if(table.NumRows > 1)
                            table.DeleteRows(1, table.NumRows-1);

                        table.ClearTableStyleOverrides(0);
                        table.DeleteCellContent(0,0);
                        table.SetColumnWidth(50000.0);
                        table.SetRowHeight(info.DataRowHeight);
                        if(nNumCols > 1)
                        {
                            table.InsertColumns(1, 50000.0, nNumCols-1);
                        }
                        if(nNumRows > 1)
                        {
                            table.InsertRows(1, info.DataRowHeight, nNumRows-1);
                        }
                    }
                    else
                    {
                        throw er;
                    }
                }

                // Set text strings
                int iRow = 0;

                // set title row first
                if(info.HasTitleRow)
                {
                    table.SetRowHeight(iRow, info.TitleRowHeight);
                    if(info.Title != null && info.Title.Length > 0)
                    {
                        // The title goes into column 0 only. A null or empty title leaves the
                        // title row blank but still present.
                        table.SetTextString(iRow, 0, info.Title);
                    }
                    ++iRow;
                }

                // Set column names
                if(info.HasHeaderRow)
                {
                    for(int j = 0; j < nNumCols; j++)
                    {
                        String colName = info.DataTable.Columns[j].ColumnName;
                        // Empty column names are not written, so those header cells stay blank.
                        if(colName.Length>0)
                        {
                            table.SetTextString(iRow, j, colName);
                        }
                    }
                    table.SetRowHeight(iRow, info.HeaderRowHeight);
                    ++iRow;
                }

                // set data
                for(int i = 0; i < rows.Count; i++)
                {
                    DataRow row = rows[i];
                    Object [] cells = row.ItemArray;

                    for(int j = 0; j < cells.Length; j++)
                    {
                        // Each cell value is turned into text with ToString. Database nulls
                        // (DBNull) give an empty string, and those cells are left unwritten.
                        String strCell = cells.GetValue(j).ToString();

                        if(strCell.Length > 0)
                        {
                            table.SetTextString(iRow, j, strCell);
                        }
                    }

                    ++iRow;
                }
                // Checks that the title, header and data rows exactly fill the rows set earlier;
                // in the five-row example, iRow ends at 5.
                DebugUtil.Assert(iRow == nNumRows);

                // then automatically adjust column widths
                // Calculate column widths
                Double [] widths = ComputeColumnWidths(info);
                // A null result, caused by a null or invalid style, leaves the placeholder column
                // widths in place.
                if(widths != null)
                {
                    for(int i = 0; i < widths.Length; i++)
                    {
                        table.SetColumnWidth(i, widths[i]);
                    }
                }

                // Rebuilds the table's graphics after all the text and size changes.
                table.RecomputeTableBlock(true);

                // Store the transaction changes
                // Commit the changes
                myT.Commit();
            }
        }

        /// <summary>
        /// Each column starts at zero width and grows to the widest measured text plus
        /// HorizontalPadding. Header names are measured in the header text style and data cells in
        /// the data text style. If the title still does not fit, the shortfall is spread evenly
        /// over all columns.
        /// </summary>
        public static Double [] ComputeColumnWidths(TableInfo info)
        {
            ObjectId styleId = info.TableStyle;

            if(styleId.IsNull || info.TableStyle.IsValid == false)
            {
                return null;
            }

            double [] widths = null;

            System.Data.DataRowCollection rows = info.DataTable.Rows;
            System.Data.DataColumnCollection cols = info.DataTable.Columns;

            int nNumRows = rows.Count;
            int nNumCols = cols.Count;

            widths = new Double[nNumCols];

            // Add width as a function of header width
            if(info.HasHeaderRow)
            {
                for(int j = 0; j < nNumCols; j++)
                {
                    String colName = info.DataTable.Columns[j].ColumnName;

                    if(colName.Length>0)
                    {
                        Point2d pt = Utils.GetTextExtents(info.HeaderTextStyle, colName, info.HeaderTextHeight);

                        if(widths[j] < pt.X + info.HorizontalPadding)
                        {
                            widths[j] = pt.X + info.HorizontalPadding;
                        }
                    }
                }
            }

            // Add width as a function of largest content
            foreach(DataRow row in rows)
            {
                object [] cells = row.ItemArray;

                for(int j = 0; j < cells.Length; j++)
                {
                    String strCell = cells.GetValue(j).ToString();

                    if(strCell.Length == 0)
                    {
                        // Empty cells are measured as "X", so a column is never narrower than one
                        // character plus padding.
                        strCell = "X"; // minimum width
                    }

                    Point2d pt = Utils.GetTextExtents(info.DataTextStyle, strCell, info.DataTextHeight);

                    if(widths[j] < pt.X + info.HorizontalPadding)
                    {
                        widths[j] = pt.X + info.HorizontalPadding;
                    }
                }
            }

            // Add width as a function of title width
            if(info.HasTitleRow && info.Title != null && info.Title.Length > 0)
            {
                // finally make sure title will fit

                Point2d pt = Utils.GetTextExtents(info.TitleTextStyle, info.Title, info.TitleTextHeight);
                // Example: columns of width 10 and 20 sum to 30. A title needing 40 adds (40 - 30)
                // / 2 = 5 to each, giving 15 and 25.
                double nTotalColWidth = pt.X + info.HorizontalPadding;
                double nColWidth = 0.0;

                foreach(Double width in widths)
                {
                    nColWidth += width;
                }

                if(nTotalColWidth > nColWidth)
                {
                    // make columns wider to accomadate title
                    double nAdditionalSpacing = (nTotalColWidth - nColWidth)/widths.Length;

                    for(int i = 0; i < widths.Length; i++)
                    {
                        widths[i] += nAdditionalSpacing;
                    }
                }
            }

            return widths;

        }
    }
}
