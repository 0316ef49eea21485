/*
 * WinForms user control that hosts the WPF quickPropertyControl through an ElementHost filling a
 * docked panel. The hosted control and the designer layout are created lazily by whichever runs
 * first, QPControl or OnLoad, and OnLoad attaches the host to the panel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Autodesk.AutoCAD.Internal.PropertyInspector;
using Autodesk.AutoCAD.Internal.CustomProperty;

namespace Autodesk.AutoCAD.Customization
{
    public class quickPropertyPanel : System.Windows.Forms.UserControl
    {
        private quickPropertyControl _qpControl;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Integration.ElementHost elementHost1;

        public quickPropertyPanel()
        {
            if (DesignMode)
            {
                // Defer initialization until OnLoad since Design mode doesn't like
                // controls being reparented.
                LazyInitialize();
            }
        }

        void LazyInitialize()
        {
            InitializeComponent();
            _qpControl = new quickPropertyControl();
        }
        protected override void OnLoad(EventArgs e)
        {
            if (_qpControl == null)
                LazyInitialize();

            // The host is put in the panel only here, since InitializeComponent creates it without
            // adding it. Before load, QPControl returns a control that is not yet shown.
            elementHost1.Child = _qpControl;
            this.panel1.Controls.Add(this.elementHost1);
            base.OnLoad(e);
        }

        public quickPropertyControl QPControl
        {
            get 
            {
                // The null check makes repeated reads create the control and layout only once.
                if (_qpControl == null)
                    LazyInitialize();
                return _qpControl; 
            }
        }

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
            this.panel1 = new System.Windows.Forms.Panel();
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(382, 422);
            this.panel1.TabIndex = 0;
            // 
            // elementHost1
            // 
            this.elementHost1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.elementHost1.Location = new System.Drawing.Point(0, 0);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.TabIndex = 0;
            // 
            // quickPropertyPanel
            // 
            this.Controls.Add(this.panel1);
            this.Name = "quickPropertyPanel";
            this.Size = new System.Drawing.Size(382, 422);
            this.ResumeLayout(false);
        }
    }
}
