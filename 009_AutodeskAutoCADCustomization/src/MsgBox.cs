/*
 * Shows a modal dialog that asks how to resolve a name conflict and reports which of five choices
 * was picked. A static Show method builds the form, fills its title and message from localized
 * strings, shows it modally and then reads DlgResult. Each button's Click handler stores its
 * choice in mResult, and the button's DialogResult then closes the form, so the value is set
 * before the Show method reads it.
 */
using System;
using System.Runtime;
using System.Text;
using Autodesk.AutoCAD;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Customization;
using Autodesk.Windows.Forms;
using System.Windows.Forms;
namespace Autodesk.AutoCAD.Customization
{
    public class MsgBox : Form
    {
        private Button rename;
        private Button replace;
        private Button replaceall;
        private Button renameAll;
        private Label msg;
        private Button cancelButton;
        private PictureBox pictureBox1;
        public enum DialogResults
        {
            Cancel,
            Rename,
            RenameAll,
            Replace,
            ReplaceAll
        }
        /// <summary>
        /// Starts as Cancel, the enum's zero value, so closing the form without pressing a button
        /// reports Cancel.
        /// </summary>
        private DialogResults mResult;
        public DialogResults DlgResult
        {
            get { return mResult; }
        }
        public MsgBox()
        {
            InitializeComponent();
            pictureBox1.Image = System.Drawing.SystemIcons.Exclamation.ToBitmap();
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        protected override void ScaleControl(System.Drawing.SizeF factor, System.Windows.Forms.BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            this.OnScaleControl(factor);
        }
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MsgBox));
            this.rename = new Button();
            this.replace = new Button();
            this.replaceall = new Button();
            this.renameAll = new Button();
            this.msg = new Label();
            this.cancelButton = new Button();
            this.pictureBox1 = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // rename
            // 
            this.rename.DialogResult = DialogResult.OK;
            resources.ApplyResources(this.rename, "rename");
            this.rename.Name = "rename";
            this.rename.Click += new EventHandler(rename_Click);
            // 
            // replace
            // 
            this.replace.DialogResult = DialogResult.OK;
            resources.ApplyResources(this.replace, "replace");
            this.replace.Name = "replace";
            this.replace.Click += new EventHandler(replace_Click);
            // 
            // replaceall
            // 
            this.replaceall.DialogResult = DialogResult.OK;
            resources.ApplyResources(this.replaceall, "replaceall");
            this.replaceall.Name = "replaceall";
            this.replaceall.Click += new EventHandler(replaceall_Click);
            // 
            // renameAll
            // 
            this.renameAll.DialogResult = DialogResult.OK;
            resources.ApplyResources(this.renameAll, "renameAll");
            this.renameAll.Name = "renameAll";
            this.renameAll.Click += new EventHandler(renameAll_Click);
            // 
            // msg
            // 
            resources.ApplyResources(this.msg, "msg");
            this.msg.Name = "msg";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Click += new EventHandler(cancelButton_Click);
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // MsgBox
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.msg);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.renameAll);
            this.Controls.Add(this.replaceall);
            this.Controls.Add(this.replace);
            this.Controls.Add(this.rename);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MsgBox";
            this.ShowInTaskbar = false;
            this.EnableDefaultAutoScale(AutoScaleMode.Font, true);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }
        public static DialogResults ShowMacroConflictDialog(MenuMacro mac)
        {
            MsgBox dlg = new MsgBox();

            dlg.Text = LocalResources.GetString("DLG_MacroConflictTitle");
            string dlgMsg = LocalResources.GetString("DLG_MacroConflictBody");
            // The resource string is used as a format pattern, with the macro's name passed as its
            // first argument.
            dlg.msg.Text = string.Format(dlgMsg, mac.macro.Name);

            // With no host application services, plain WinForms shows the form; otherwise AutoCAD
            // shows it modally, owned by its main window.
            if (HostApplicationServices.Current == null)
            {
                dlg.ShowDialog();
            }
            else
            {
                Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle, dlg);
            }

            return dlg.DlgResult;
        }
        public static DialogResults ShowContainerConflictDialog(string name, string msgBody)
        {
            MsgBox dlg = new MsgBox();

            dlg.Text = LocalResources.GetString("DLG_ContConflictTitle");
            // The caller supplies msgBody as a format pattern, and name fills its first argument.
            dlg.msg.Text = string.Format(msgBody, name);

            if (HostApplicationServices.Current == null)
            {
                dlg.ShowDialog();
            }
            else
            {
                Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle, dlg);
            }
           
            return dlg.DlgResult;
        }
        /// <summary>
        /// Runs before the button's DialogResult of OK closes the form, so the choice is stored
        /// before DlgResult is read.
        /// </summary>
        private void rename_Click(object sender, EventArgs e)
        {
            mResult = DialogResults.Rename;
        }
        private void replace_Click(object sender, EventArgs e)
        {
            mResult = DialogResults.Replace;
        }
        private void replaceall_Click(object sender, EventArgs e)
        {
            mResult = DialogResults.ReplaceAll;
        }
        private void renameAll_Click(object sender, EventArgs e)
        {
            mResult = DialogResults.RenameAll;
        }
        private void cancelButton_Click(object sender, EventArgs e)
        {
            mResult = DialogResults.Cancel;
        }
    }
}
