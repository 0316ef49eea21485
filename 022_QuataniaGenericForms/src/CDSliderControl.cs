/*
 * Edits a real number through a text box paired with a slider. The slider's positions are the
 * integer indexes 0..NStep, mapped linearly onto Min..Max. Scrolling writes the mapped value into
 * the text box, and any text change parses the text and moves the slider to the nearest index, so
 * both paths meet in the text box. A context menu holds sub-menus with text boxes for Min, Max and
 * the step count; these update the fields and reposition the slider. Only UpdateRange sets the
 * slider's bounds, and the constructor does not call it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MB.Controls;


namespace Quatania.GenericForms
{
    /// <summary>
    /// Controllo slider in cui la DropDown del ToolStripMenuItem
    /// viene mostrata per ogni proprietà da impostare: Min, Max e NumStep
    /// </summary>
    public class CDSliderControl : System.Windows.Forms.UserControl
    {
        private IContainer components;
        protected TextBox textBox1;
        private ContextMenuStrip contextMenuStripRange;
        private ToolStripMenuItem toolStripMenuItemMin;
        private ToolStripMenuItem toolStripMenuItemMax;
        private ToolStripMenuItem toolStripMenuItemStep;
        private ContextMenuStrip contextMenuStripRangeMin;
        private ContextMenuStrip contextMenuStripRangeMax;
        private ContextMenuStrip contextMenuStripRangeStep;
        private ToolStripTextBox toolStripTextBoxMin;
        private ToolStripTextBox toolStripTextBoxMax;
        private ToolStripTextBox toolStripTextBoxStep;
        private MB.Controls.ColorSlider colorSlider1;
        /// <summary>
        /// Lower end of the real range. With the defaults Min 0, Max 1 and NStep 10, each step is
        /// 0.1.
        /// </summary>
        private double _min;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.colorSlider1 = new MB.Controls.ColorSlider();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.contextMenuStripRange = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemMin = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripRangeMin = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripTextBoxMin = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripMenuItemMax = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripRangeMax = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripTextBoxMax = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripMenuItemStep = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripRangeStep = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripTextBoxStep = new System.Windows.Forms.ToolStripTextBox();
            this.contextMenuStripRange.SuspendLayout();
            this.contextMenuStripRangeMin.SuspendLayout();
            this.contextMenuStripRangeMax.SuspendLayout();
            this.contextMenuStripRangeStep.SuspendLayout();
            this.SuspendLayout();
            // 
            // colorSlider1
            // 
            this.colorSlider1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.colorSlider1.BackColor = System.Drawing.Color.Transparent;
            this.colorSlider1.BorderRoundRectSize = new System.Drawing.Size(8, 8);
            this.colorSlider1.LargeChange = ((uint)(5u));
            this.colorSlider1.Location = new System.Drawing.Point(3, 23);
            this.colorSlider1.Name = "colorSlider1";
            this.colorSlider1.Size = new System.Drawing.Size(87, 10);
            this.colorSlider1.SmallChange = ((uint)(1u));
            this.colorSlider1.TabIndex = 0;
            this.colorSlider1.Text = "colorSlider1";
            this.colorSlider1.ThumbRoundRectSize = new System.Drawing.Size(8, 8);
            this.colorSlider1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.colorSlider1_Scroll);
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Location = new System.Drawing.Point(3, 4);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(86, 13);
            this.textBox1.TabIndex = 1;
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // contextMenuStripRange
            // 
            this.contextMenuStripRange.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemMin,
            this.toolStripMenuItemMax,
            this.toolStripMenuItemStep});
            this.contextMenuStripRange.Name = "contextMenuStrip1";
            this.contextMenuStripRange.ShowImageMargin = false;
            this.contextMenuStripRange.Size = new System.Drawing.Size(111, 70);
            this.contextMenuStripRange.Opened += new System.EventHandler(this.contextMenuStripRange_Opened);
            // 
            // toolStripMenuItemMin
            // 
            this.toolStripMenuItemMin.DropDown = this.contextMenuStripRangeMin;
            this.toolStripMenuItemMin.Name = "toolStripMenuItemMin";
            this.toolStripMenuItemMin.Size = new System.Drawing.Size(110, 22);
            this.toolStripMenuItemMin.Text = "Min";
            // 
            // contextMenuStripRangeMin
            // 
            this.contextMenuStripRangeMin.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripTextBoxMin});
            this.contextMenuStripRangeMin.Name = "contextMenuStripRangeMin";
            this.contextMenuStripRangeMin.OwnerItem = this.toolStripMenuItemMin;
            this.contextMenuStripRangeMin.ShowImageMargin = false;
            this.contextMenuStripRangeMin.Size = new System.Drawing.Size(86, 27);
            // 
            // toolStripTextBoxMin
            // 
            this.toolStripTextBoxMin.Name = "toolStripTextBoxMin";
            this.toolStripTextBoxMin.Size = new System.Drawing.Size(50, 21);
            this.toolStripTextBoxMin.TextChanged += new System.EventHandler(this.toolStripTextBoxMin_TextChanged);
            // 
            // toolStripMenuItemMax
            // 
            this.toolStripMenuItemMax.DropDown = this.contextMenuStripRangeMax;
            this.toolStripMenuItemMax.Name = "toolStripMenuItemMax";
            this.toolStripMenuItemMax.Size = new System.Drawing.Size(110, 22);
            this.toolStripMenuItemMax.Text = "Max";
            // 
            // contextMenuStripRangeMax
            // 
            this.contextMenuStripRangeMax.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripTextBoxMax});
            this.contextMenuStripRangeMax.Name = "contextMenuStripRangeMax";
            this.contextMenuStripRangeMax.OwnerItem = this.toolStripMenuItemMax;
            this.contextMenuStripRangeMax.ShowImageMargin = false;
            this.contextMenuStripRangeMax.Size = new System.Drawing.Size(86, 27);
            // 
            // toolStripTextBoxMax
            // 
            this.toolStripTextBoxMax.Name = "toolStripTextBoxMax";
            this.toolStripTextBoxMax.Size = new System.Drawing.Size(50, 21);
            this.toolStripTextBoxMax.TextChanged += new System.EventHandler(this.toolStripTextBoxMax_TextChanged);
            // 
            // toolStripMenuItemStep
            // 
            this.toolStripMenuItemStep.DropDown = this.contextMenuStripRangeStep;
            this.toolStripMenuItemStep.Name = "toolStripMenuItemStep";
            this.toolStripMenuItemStep.Size = new System.Drawing.Size(110, 22);
            this.toolStripMenuItemStep.Text = "Num. Step";
            // 
            // contextMenuStripRangeStep
            // 
            this.contextMenuStripRangeStep.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripTextBoxStep});
            this.contextMenuStripRangeStep.Name = "contextMenuStripRangeStep";
            this.contextMenuStripRangeStep.OwnerItem = this.toolStripMenuItemStep;
            this.contextMenuStripRangeStep.ShowImageMargin = false;
            this.contextMenuStripRangeStep.Size = new System.Drawing.Size(86, 27);
            // 
            // toolStripTextBoxStep
            // 
            this.toolStripTextBoxStep.Name = "toolStripTextBoxStep";
            this.toolStripTextBoxStep.Size = new System.Drawing.Size(50, 21);
            this.toolStripTextBoxStep.TextChanged += new System.EventHandler(this.toolStripTextBoxStep_TextChanged);
            // 
            // CDSliderControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ContextMenuStrip = this.contextMenuStripRange;
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.colorSlider1);
            this.MinimumSize = new System.Drawing.Size(0, 40);
            this.Name = "CDSliderControl";
            this.Size = new System.Drawing.Size(92, 40);
            this.contextMenuStripRange.ResumeLayout(false);
            this.contextMenuStripRangeMin.ResumeLayout(false);
            this.contextMenuStripRangeMin.PerformLayout();
            this.contextMenuStripRangeMax.ResumeLayout(false);
            this.contextMenuStripRangeMax.PerformLayout();
            this.contextMenuStripRangeStep.ResumeLayout(false);
            this.contextMenuStripRangeStep.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public double Min
        {
            get { return _min; }
            set { _min = value; }
        }
        private double _max = 1;

        public double Max
        {
            get { return _max; }
            set { _max = value; }
        }
        private int _nStep = 10;

        public int NStep
        {
            get { return _nStep; }
            set { _nStep = value; }
        }


        public CDSliderControl()
        {
            InitializeComponent();
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            // this.OnTextChanged binds to the method declared in this class, or to its override,
            // which moves the slider. base.OnTextChanged raises the control's TextChanged event
            // for outside listeners.
            this.OnTextChanged(e);
            base.OnTextChanged(e);
        }

        /// <summary>
        /// Legge i dati dalle proprietà del controllo e
        /// aggiorna il colorSlider di conseguenza.
        /// </summary>
        protected void UpdateRange()
        {
            // When the range is invalid, the slider keeps its previous bounds.
            if (!isRangeOk())
                return;
            this.colorSlider1.Minimum = 0;
            this.colorSlider1.Maximum = _nStep;
            this.colorSlider1.SmallChange = 1;
            this.colorSlider1.LargeChange = 5;
        }

        /// <summary>
        /// verifica per farsi che Min Max Steps abbaiano un
        /// valore compatibili
        /// </summary>
        /// <returns></returns>
        private bool isRangeOk()
        {
            // Min must be below Max so the step is positive, and at least two steps are required.
            if (_min >= _max)
                return false;
            if (_nStep < 2)
                return false;
            return true;
        }

        /// <summary>
        /// Scala i valori dello slider convertendoli in
        /// in valori reali in base a Min Max Step e aggiorna
        /// il Text della textBox1
        /// </summary>
        private void colorSlider1_Scroll(object sender, ScrollEventArgs e)
        {
            if (!isRangeOk())
                return;
            // Example: Min 0, Max 1 and NStep 10 give a step of 0.1, so index 3 writes 0.3.
            // Setting that text then maps back to index 3 through OnTextChanged.
            double step = (_max - _min) / _nStep;
            double reale = _min + e.NewValue * step;
            textBox1.Text = reale.ToString();
        }

        /// <summary>
        /// Cacola il valore dello slider in base a reale min max step
        /// </summary>
        /// <param name="reale"></param>
        /// <param name="sliderVal"></param>
        /// <returns></returns>
        private bool colorSlider1_calcolaValue(double reale, out int sliderVal)
        {
            sliderVal = 0;
            if (!isRangeOk())
                return false;
            double step = (_max - _min) / _nStep;
            // The value rounds to the nearest index, so 0.29 with step 0.1 gives index 3. Values outside Min..Max
            // clamp to the slider ends.
            sliderVal = (int)Math.Round((reale - _min) / step);
            if (sliderVal < colorSlider1.Minimum)
                sliderVal = colorSlider1.Minimum;
            if (sliderVal > colorSlider1.Maximum)
                sliderVal = colorSlider1.Maximum;
            return true;
        }

        /// <summary>
        /// Declared without override, so it hides the Control method of the same name and the
        /// framework never calls it. Text that does not parse as a double, or an invalid range,
        /// leaves the slider where it is.
        /// </summary>
        protected virtual void OnTextChanged(EventArgs eventargs) 
        {
            double reale = 0;
            if (double.TryParse(textBox1.Text, out reale))
            {
                int sliderVal = 0;
                if(colorSlider1_calcolaValue(reale,out sliderVal))
                    colorSlider1.Value = sliderVal;
            }

        }
        private void toolStripTextBoxMin_TextChanged(object sender, EventArgs e)
        {
            double val = 0;
            if (double.TryParse(toolStripTextBoxMin.Text, out val))
            {
                // A new Min changes only the mapping, not the slider's index range, so the slider
                // is just repositioned for the current text.
                _min = val;
                OnTextChanged(e);
            }
        }

        private void toolStripTextBoxMax_TextChanged(object sender, EventArgs e)
        {
            double val = 0;
            if (double.TryParse(toolStripTextBoxMax.Text, out val))
            {
                _max = val;
                OnTextChanged(e);
            }
        }

        private void toolStripTextBoxStep_TextChanged(object sender, EventArgs e)
        {
            int val = 0;
            if (int.TryParse(toolStripTextBoxStep.Text, out val))
            {
                _nStep = val;
                // The step count is the slider's Maximum, so the range is rebuilt before the
                // slider is repositioned.
                UpdateRange();
                OnTextChanged(e);
            }
        }

        private void contextMenuStripRange_Opened(object sender, EventArgs e)
        {
            // Shows the current values. Each assignment that changes a text raises that box's
            // TextChanged handler, which parses the value back into its field.
            toolStripTextBoxMin.Text = _min.ToString();
            toolStripTextBoxMax.Text = _max.ToString();
            toolStripTextBoxStep.Text = _nStep.ToString();
        }

    }
}
