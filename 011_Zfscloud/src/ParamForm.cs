/*
 * Shows a two-tab dialog that reads settings from the shared IProcessingParam and writes edits
 * back to it. The two-argument constructor stores the parameter object, builds the controls and
 * calls AddData. AddData fills the read-only format grid with the file name, pixels per line, line
 * count and total points, fills the editable filter grid with distance and reflectivity limits,
 * and fills the two sampling step boxes. Editing either step box runs pixelsamp or linesamp, which
 * recompute the sampled point count. The import button copies the filter flag, the limits and any
 * valid steps into the parameter object and closes with OK, while the exit button closes with No.
 */
using System;
using System.Windows.Forms;

namespace Zfscloud
{
    public partial class ParamForm : Form
    {
  
        /// <summary>
        /// Static, so every ParamForm shares one reference and constructing another form replaces
        /// it for all of them; the parameterless constructor leaves it unchanged.
        /// </summary>
        public static IProcessingParam param;
        /**
           * Costruttore
         */
        public ParamForm()
        {
            InitializeComponent();
        }

        /**
            * mappatura delle stringe con le variabili di ambiente
            */
        private void translateStrings()
        {
        }
        
        /// <summary>
        /// param must be set before AddData, which reads every value through param.getIDizf();
        /// InitializeComponent must run first because AddData fills the controls it creates.
        /// </summary>
        public ParamForm(string filepathname, ref IProcessingParam inparam)
        {
            param = inparam;


            InitializeComponent();
            translateStrings();
            AddData(filepathname);

        }

        // aggiungi dati da mostrare nel form - Dati file, dati del formato
        private void AddData(string filepathname)
        {
            // Rows.Add returns the index of the new row, which is used to fetch that row and fill
            // its two cells, a label and its value.
            int ndata = dataGridViewformat.Rows.Add();
            DataGridViewRow dr = dataGridViewformat.Rows[ndata];

            dr.Cells[0].Value = "Nome del file";
            dr.Cells[1].Value = filepathname;
            // mostra dati del formato dei file
            ndata = dataGridViewformat.Rows.Add();
            dr = dataGridViewformat.Rows[ndata];

            dr.Cells[0].Value = "Num. pixel per linea";
            dr.Cells[1].Value = param.getIDizf().Getpixnum();


            ndata = dataGridViewformat.Rows.Add();
            dr = dataGridViewformat.Rows[ndata];
            dr.Cells[0].Value = "Num. linee";
            dr.Cells[1].Value = param.getIDizf().Getlinenum();

            ndata = dataGridViewformat.Rows.Add();
            dr = dataGridViewformat.Rows[ndata];
            dr.Cells[0].Value = "Num. punti totali";
            // Total points is line count times pixels per line, so 500 lines of 1000 pixels give
            // 500000.
            dr.Cells[1].Value = param.getIDizf().Getlinenum() * param.getIDizf().Getpixnum();

            // mostra filtri 

            ndata = gridfilter.Rows.Add();
            // The filter grid gets two rows in a fixed order, row 0 for distance and row 1 for
            // reflectivity; toolStripImpButton_Click reads them back by these indexes, with column
            // 1 as minimum and column 2 as maximum.
            dr = gridfilter.Rows[ndata];
            dr.Cells[0].Value = "Distanza [m]";
            dr.Cells[1].Value = param.getIDizf().Getmindist();
            dr.Cells[2].Value = param.getIDizf().Getmaxdist();

            ndata = gridfilter.Rows.Add();
            dr = gridfilter.Rows[ndata];
            dr.Cells[0].Value = "Riflettivita'";
            dr.Cells[1].Value = param.getIDizf().Getminrf();
            dr.Cells[2].Value = param.getIDizf().Getmaxrf();

            // Setting these texts fires the TextChanged handlers; when the pixel box is filled the
            // line box is still empty, so that first recalculation shows 0 until the line box is
            // set.
            textBoxpixel.Text = param.getIDizf().Getpixsamp().ToString();
            textBoxline.Text = param.getIDizf().Getlinesamp().ToString();

            // ricalcola totale
            Int32 pixsamp = param.getIDizf().Getpixsamp() > 0 ? param.getIDizf().Getpixnum() / param.getIDizf().Getpixsamp() : 0;
            // The step values come straight from the settings, so a pixel or line step below 1
            // counts as zero points here, as in the TextChanged handlers. Integer division drops the remainder,
            // so 1000 pixels with step 3 gives 333.
            Int32 linesamp = param.getIDizf().Getlinesamp() > 0 ? param.getIDizf().Getlinenum() / param.getIDizf().Getlinesamp() : 0;
            // With 1000 pixels at step 3 and 500 lines at step 4 this shows 333 * 125 = 41625.
            textBoxtotalpix.Text = (linesamp * pixsamp).ToString();
            
            // The box starts checked every time the form opens, whatever filter flag the parameter
            // object held before.
            checkBoxfilt.Checked = true;

        }

    
        private void dataGridViewformat_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }
        // set dei filtri
        private void checkBoxfilt_CheckedChanged(object sender, EventArgs e)
        {
        }
        // tooltip per geoliv

        private void tooltipgeoref(object sender, EventArgs e)
        {


        }



        private void toolStripImpButton_Click(object sender, EventArgs e)
        {
            // The caller can tell import (OK) from exit (No) by the DialogResult.
            this.DialogResult = DialogResult.OK;

            if (checkBoxfilt.Checked)
            {
                // The filter limits below are read only when the filter box is checked. Otherwise
                // the limits typed on the Filtri tab are not written back.
                param.setApplyFilter(1);
                // leggi filtri
                double dist;
                int rf;

                // A null cell leaves that limit unchanged, but a cell whose text does not parse
                // still stores 0, because TryParse sets the out value to 0 on failure.
                if (gridfilter.Rows[0].Cells[1].Value != null)
                {
                    double.TryParse(gridfilter.Rows[0].Cells[1].Value.ToString(), out dist);
                    param.getIDizf().Setmindist(dist);
                }
                if (gridfilter.Rows[0].Cells[2].Value != null)
                {
                    double.TryParse(gridfilter.Rows[0].Cells[2].Value.ToString(), out dist);
                    param.getIDizf().Setmaxdist(dist);
                }
                if (gridfilter.Rows[1].Cells[1].Value != null)
                {
                    // Reflectivity is parsed as a whole number, so text such as 12.5 does not
                    // parse and stores 0.
                    Int32.TryParse(gridfilter.Rows[1].Cells[1].Value.ToString(), out rf);
                    param.getIDizf().Setminrf(rf);

                }
                if (gridfilter.Rows[1].Cells[2].Value != null)
                {
                    Int32.TryParse(gridfilter.Rows[1].Cells[2].Value.ToString(), out rf);
                    param.getIDizf().Setmaxrf(rf);

                }
            }
            else
            {
                param.setApplyFilter(0);
            }
            int samp;
            // A step that is missing, not a number or below 1 is not stored, so the old value stays.
            if (textBoxpixel.Text != null)
            {
                if (Int32.TryParse(textBoxpixel.Text.ToString(), out samp) && samp > 0)
                    param.getIDizf().Setpixsamp(samp);
            }
            if (textBoxline.Text != null)
            {
                if (Int32.TryParse(textBoxline.Text.ToString(), out samp) && samp > 0)
                    param.getIDizf().Setlinesamp(samp);
            }

            // Close runs after every write, so the parameter object is fully updated before the
            // form closes.
            this.Close();
        }

        private void toolStripCancButton_Click(object sender, EventArgs e)
        {
            // Nothing is written here, so edits made in the grids and boxes are dropped.
            this.DialogResult = DialogResult.No;
            this.Close();
        }

        private void toolStriphelpButton_Click(object sender, EventArgs e)
        {
        }
        /*
            * Calcola sottocampionamento
            * Agg. Totale
        */
        private void pixelsamp(object sender, EventArgs e)
        {
            // Both boxes are read on each change so the total reflects the current pair; an empty,
            // non-numeric or non-positive step gives 0 for that axis and therefore a total of 0.
            Int32 intpixsamp;
            Int32 intlinesamp;
            Int32 pixsamp = 0;
            Int32 linesamp = 0;
            if (Int32.TryParse(textBoxpixel.Text.ToString(), out intpixsamp) && intpixsamp > 0)
            {
                pixsamp = param.getIDizf().Getpixnum() / intpixsamp;

            }
            if (Int32.TryParse(textBoxline.Text.ToString(), out intlinesamp) && intlinesamp > 0)
            {
                linesamp = param.getIDizf().Getlinenum() / intlinesamp;
            }
            textBoxtotalpix.Text = (linesamp * pixsamp).ToString();

        }
        /// <summary>
        /// Same calculation as pixelsamp, wired to the line box so that a change in either box
        /// refreshes the total.
        /// </summary>
        private void linesamp(object sender, EventArgs e)
        {
            Int32 intpixsamp;
            Int32 intlinesamp;
            Int32 pixsamp = 0;
            Int32 linesamp = 0;
            if (Int32.TryParse(textBoxpixel.Text.ToString(), out intpixsamp) && intpixsamp > 0)
            {
                pixsamp = param.getIDizf().Getpixnum() / intpixsamp;

            }
            if (Int32.TryParse(textBoxline.Text.ToString(), out intlinesamp) && intlinesamp > 0)
            {
                linesamp = param.getIDizf().Getlinenum() / intlinesamp;
            }

            textBoxtotalpix.Text = (linesamp * pixsamp).ToString();

        }
    }
}
