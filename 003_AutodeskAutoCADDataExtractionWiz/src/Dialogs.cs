/*
 * The wizard's small WinForms dialogs, a localized string lookup and a path comparison.
 * OkCancelDialog supplies the OK/Cancel bar that FilterDialog and AdditionalSettingsDialog
 * inherit, so closing with either button sets DialogResult. AdditionalSettingsDialog reads two
 * extraction flags from the template when built and writes them back only when closed with OK.
 * ImageButton swaps its image whenever its enabled state changes.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Autodesk.AutoCAD.DataExtraction;

namespace Autodesk.AutoCAD.DataExtractionWizard
{
	/// <summary>Localized strings of the wizard and the command line.</summary>
	class LocalResources
	{
		public static string GetString(string name)
		{
			// The resource manager is created on the first call and reused by every later call.
			if (rm_ == null)
				rm_ = new System.Resources.ResourceManager(typeof(LocalResources));
			// ResourceManager.GetString gives null for a name it does not hold, so callers may get
			// null.
			return rm_.GetString(name);
		}
		private static System.Resources.ResourceManager rm_;
	}

	/// <summary>A dialog with OK and Cancel under its content.</summary>
	public class OkCancelDialog : Form
	{
		public OkCancelDialog()
		{
			ClientSize = new Size(320, 300);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = MaximizeBox = false;
			Button ok = new Button { Text = LocalResources.GetString("OK"), DialogResult = DialogResult.OK };
			Button cancel = new Button { Text = LocalResources.GetString("Cancel"), DialogResult = DialogResult.Cancel };
			// RightToLeft flow puts the first added control, Cancel, at the right edge, with OK to
			// its left.
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
			buttons.Controls.AddRange(new Control[] { cancel, ok });
			Controls.Add(buttons);
			// Enter presses OK and Esc presses Cancel, and each button's DialogResult closes a
			// modal form with that result.
			AcceptButton = ok;
			CancelButton = cancel;
		}
	}

	/// <summary>The values of a column, checked where the filter keeps them.</summary>
	public class FilterDialog : OkCancelDialog
	{
		public ListView lvValues = new ListView { Dock = DockStyle.Fill, CheckBoxes = true, View = View.List };
		public FilterDialog()
		{
			Controls.Add(lvValues);
			// Docking lays out front controls last, so bringing the list to the front lets Fill
			// take only the space above the bottom button bar.
			lvValues.BringToFront();
		}
	}

	/// <summary>Lists the files that could not be found, with a footer line.</summary>
	public class UpdateErrorDlg : Form
	{
		public ListBox FileList = new ListBox { Dock = DockStyle.Fill };
		private readonly Label m_footer = new Label { Dock = DockStyle.Bottom, Height = 40 };
		public UpdateErrorDlg()
		{
			Text = LocalResources.GetString("AppName");
			ClientSize = new Size(420, 240);
			Button ok = new Button { Text = LocalResources.GetString("OK"), DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
			// Later-added controls dock first, so OK takes the very bottom, the footer sits above
			// it and the list fills the rest.
			Controls.Add(FileList);
			Controls.Add(m_footer);
			Controls.Add(ok);
			AcceptButton = ok;
		}
		public string MessageFooter { get { return m_footer.Text; } set { m_footer.Text = value; } }
	}

	/// <summary>The template's extraction flags: nested blocks and external references.</summary>
	public class AdditionalSettingsDialog : OkCancelDialog
	{
		public AdditionalSettingsDialog(Template template)
		{
			Text = LocalResources.GetString("AdditionalSettings");
			ClientSize = new Size(320, 110);
			CheckBox nested = new CheckBox { Text = LocalResources.GetString("AdditionalSettings.Nested"), Location = new Point(12, 12), Width = 296 };
			CheckBox xrefs = new CheckBox { Text = LocalResources.GetString("AdditionalSettings.Xrefs"), Location = new Point(12, 40), Width = 296 };
			// Each box starts from its own bit of the template's current flags.
			nested.Checked = (template.ExtractSettings.ExtractFlags & ExtractFlags.ExtractFromNestedBlocks) != 0;
			xrefs.Checked = (template.ExtractSettings.ExtractFlags & ExtractFlags.ExtractFromExternalRefs) != 0;
			Controls.Add(nested);
			Controls.Add(xrefs);
			FormClosed += (s, e) =>
			{
				// Closing any other way, such as Cancel or the window's close box, leaves the
				// template unchanged.
				if (DialogResult != DialogResult.OK)
					return;
				// Only these two bits are cleared and then set again from the boxes, so any other
				// flag the template holds stays as it was.
				ExtractFlags flags = template.ExtractSettings.ExtractFlags & ~(ExtractFlags.ExtractFromNestedBlocks | ExtractFlags.ExtractFromExternalRefs);
				if (nested.Checked) flags |= ExtractFlags.ExtractFromNestedBlocks;
				if (xrefs.Checked) flags |= ExtractFlags.ExtractFromExternalRefs;
				template.ExtractSettings.ExtractFlags = flags;
			};
		}
	}

	/// <summary>A button showing one image when enabled and another when disabled.</summary>
	public class ImageButton : Button
	{
		private Image m_normal, m_disabled;
		public void SetImage(Image normal, Image hot, Image pressed, Image disabled, Image focused)
		{
			m_normal = normal;
			m_disabled = disabled;
			// The shown image follows the current Enabled state at the moment the images are set.
			Image = Enabled ? m_normal : m_disabled;
		}
		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			// This keeps the image in step when Enabled changes after SetImage.
			Image = Enabled ? m_normal : m_disabled;
		}
	}

	/// <summary>Sheet-set helpers. The host stand-in has no sheet-set manager, so a sheet set lists no drawings.</summary>
	public class AcSmUtils
	{
		public static void GetDrawingsFromSheetSet(string sheetSetFile, Hashtable drawings) { }

		/// <summary>
		/// Both paths are made absolute, relative ones against the current directory, and then
		/// compared ordinally without case, so "dir\..\A.dwg" and "a.dwg" match.
		/// </summary>
		public static bool IsSameFile(string a, string b)
			=> string.Compare(Path.GetFullPath(a), Path.GetFullPath(b), StringComparison.OrdinalIgnoreCase) == 0;
	}
}
