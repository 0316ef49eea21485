using System.Windows.Forms;

namespace Quatania.GenericForms
{
    /// <summary>
    /// Borderless popup placed by the caller over a grid cell. The caller adds its detail control
    /// and sizes the form to it plus Button1, which closes the popup.
    /// </summary>
    public class CellDetailsForm : Form
    {
        public Button Button1;

        public CellDetailsForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.Button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // Button1
            // 
            this.Button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Button1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.Button1.Height = 23;
            this.Button1.Name = "Button1";
            this.Button1.Text = "OK";
            // 
            // CellDetailsForm
            // 
            this.AcceptButton = this.Button1;
            this.CancelButton = this.Button1;
            this.Controls.Add(this.Button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "CellDetailsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.ResumeLayout(false);
        }
    }
}
