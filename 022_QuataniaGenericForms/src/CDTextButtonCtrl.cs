/*
 * Wraps a borderless text box and a 20-pixel "..." button, so a derived control only needs to
 * override OnButtonClick. WinForms docks controls from the end of the Controls collection back to
 * the start. Adding the text box first therefore lets the right-docked button take its strip
 * before the text box fills what is left.
 */
using System;
using System.Windows.Forms;

namespace Quatania.GenericForms
{
    /// <summary>
    /// A borderless text box with a small button at its right. The button calls OnButtonClick,
    /// which derived controls override, and every change of the text is raised as this control's
    /// own TextChanged.
    /// </summary>
    public class CDTextButtonCtrl : UserControl
    {
        protected TextBox textBox1;
        protected Button button1;

        public CDTextButtonCtrl()
        {
            InitializeComponent();
        }

        protected virtual void OnButtonClick()
        {
        }

        private void InitializeComponent()
        {
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Name = "textBox1";
            this.textBox1.TabIndex = 0;
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // button1
            // 
            this.button1.Dock = System.Windows.Forms.DockStyle.Right;
            this.button1.Name = "button1";
            this.button1.TabStop = false;
            this.button1.Text = "...";
            this.button1.Width = 20;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // CDTextButtonCtrl
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button1);
            this.Name = "CDTextButtonCtrl";
            this.Size = new System.Drawing.Size(100, 20);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            this.OnTextChanged(e);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            OnButtonClick();
        }
    }
}
