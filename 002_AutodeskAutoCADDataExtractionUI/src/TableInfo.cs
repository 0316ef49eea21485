/*
 * Holds everything TableBuilder needs to fill and size a table: the source DataTable, the title,
 * and layout values taken from a table style. Setting TableStyle is the only way these values are
 * derived. It reads the style's suppression flags, per-row-type text heights, cell margins and
 * text styles, and computes the three row heights from them. Other properties either store values
 * or compute padding from the stored margins.
 */
using System;
using System.Data;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.DataExtractionUI
{
    public class TableInfo
    {
        public bool HasTitleRow
        {
            get { return m_bHasTitleRow; }
            set { m_bHasTitleRow = value; }
        }

        public bool HasHeaderRow
        {
            get { return m_bHasHeaderRow; }
            set { m_bHasHeaderRow = value; }
        }

        public string Title
        {
            get { return m_strTitle; }
            set { m_strTitle = value; }
        }

        public ObjectId TableStyle
        {
            get { return m_tableStyleId; }
            set 
            { 
                // The style is opened through the working database's transaction manager. Its
                // settings overwrite any HasTitleRow, HasHeaderRow or text height set earlier.
                m_tableStyleId = value;

                Database acCurDb = HostApplicationServices.WorkingDatabase;
                TransactionManager tm = acCurDb.TransactionManager;

                using(TableStyle myTabStyle = (TableStyle)tm.GetObject(m_tableStyleId, OpenMode.ForRead)) 
                {
                    HasTitleRow = !myTabStyle.IsTitleSuppressed;
                    HasHeaderRow = !myTabStyle.IsHeaderSuppressed;
                    TitleTextHeight = myTabStyle.TextHeight(RowType.TitleRow);
                    HeaderTextHeight = myTabStyle.TextHeight(RowType.HeaderRow);
                    DataTextHeight = myTabStyle.TextHeight(RowType.DataRow);
                    // The margins are stored before the row heights below, because VerticalPadding
                    // reads m_dVerticalMargin.
                    m_dVerticalMargin = myTabStyle.VerticalCellMargin;
                    m_dHorizontalMargin = myTabStyle.HorizontalCellMargin;

                    // Row height is the vertical padding plus 4/3 of the text height. For example,
                    // a margin of 0.06 gives padding 0.12, and text height 0.18 then gives 0.12 +
                    // 0.24 = 0.36.
                    m_dRowHeightTitle =  VerticalPadding + 1.3333333333333333 * TitleTextHeight;
                    m_dRowHeightHeader = VerticalPadding + 1.3333333333333333 * HeaderTextHeight;
                    m_dRowHeightData =   VerticalPadding + 1.3333333333333333 * DataTextHeight;

                    m_textStyleTitleId = myTabStyle.TextStyle(RowType.TitleRow);
                    m_textStyleHeaderId = myTabStyle.TextStyle(RowType.HeaderRow);
                    m_textStyleDataId = myTabStyle.TextStyle(RowType.DataRow);
                }
            }
        }

        public System.Data.DataTable DataTable
        {
            get { return m_dataTable; }
            set { m_dataTable = value; }
        }

        public double VerticalMargin
        {
            get { return m_dVerticalMargin; }
        }
        public double HorizontalMargin
        {
            get { return m_dHorizontalMargin; }
        }
        public double VerticalPadding
        {
            // The padding is twice the vertical cell margin, one margin above and one below the
            // text.
            get { return 2.0*VerticalMargin; }
        }
        public double HorizontalPadding
        {
            // The padding is five times the horizontal cell margin, and ComputeColumnWidths adds
            // it to every measured text width.
            get { return 5.0*HorizontalMargin; }
        }

        public double TitleTextHeight
        {
            get { return m_dTextHeightTitle; }
            // Setting a text height here does not change the matching row height, which is
            // computed only when TableStyle is assigned.
            set { m_dTextHeightTitle = value; }
        }

        public double HeaderTextHeight
        {
            get { return m_dTextHeightHeader; }
            set { m_dTextHeightHeader = value; }
        }

        public double DataTextHeight
        {
            get { return m_dTextHeightData; }
            set { m_dTextHeightData = value; }
        }

        public double TitleRowHeight
        {
            get { return m_dRowHeightTitle; }
        }

        public double HeaderRowHeight
        {
            get { return m_dRowHeightHeader; }
        }

        public double DataRowHeight
        {
            get { return m_dRowHeightData; }
        }

        public ObjectId TitleTextStyle
        {
            get { return m_textStyleTitleId; }
        }

        public ObjectId HeaderTextStyle
        {
            get { return m_textStyleHeaderId; }
        }

        public ObjectId DataTextStyle
        {
            get { return m_textStyleDataId; }
        }



        // Members

        private bool m_bHasTitleRow;        // false if no title
        private bool m_bHasHeaderRow;       // false if no header
        private ObjectId m_tableStyleId;      // The Table Style

        private System.Data.DataTable m_dataTable;

        private String m_strTitle = ""; // Can be empty

        private double m_dRowHeightTitle;
        private double m_dRowHeightHeader;
        private double m_dRowHeightData;
        private double m_dTextHeightTitle;
        private double m_dTextHeightHeader;
        private double m_dTextHeightData;
        private double m_dVerticalMargin;
        private double m_dHorizontalMargin;

        private ObjectId m_textStyleTitleId;
        private ObjectId m_textStyleHeaderId;
        private ObjectId m_textStyleDataId;

        public TableInfo(ObjectId tableStyleId, System.Data.DataTable dt, string strTitle)
        {
            // TableStyle is assigned first so the style's derived values are in place. Title is
            // set last and may replace the empty default with null, which BuildTable and
            // ComputeColumnWidths both check for.
            TableStyle = tableStyleId;
            DataTable = dt;
            Title = strTitle;
        }
    }
}
