using System;
using System.IO;
using System.Windows.Forms;
using Autodesk.AutoCAD.DataExtraction;

namespace Autodesk.AutoCAD.DataExtractionWizard
{
	/// <summary>
	/// The wizard's last page: the extracted data as the block summary (DxListView, whose right-click menu
	/// renames, hides, shows and filters columns), the table that will be written (AcDxDataGrid), the
	/// output file, whose extension chooses the format, and whether the data goes into a table of the drawing.
	/// </summary>
	public class ReviewDataPanel : WizardPanelWithNavigation
	{
		public DxListView DataList = new DxListView { Dock = DockStyle.Top, Height = 150, FullRowSelect = true };
		public AcDxDataGrid Preview = new AcDxDataGrid { Dock = DockStyle.Fill, ReadOnly = true };
		public TextBox OutputFile = new TextBox { Dock = DockStyle.Fill };
		public CheckBox InsertTable = new CheckBox { Dock = DockStyle.Left, Width = 200, Text = LocalResources.GetString("ReviewData.InsertTable") };
		public TextBox TableTitle = new TextBox { Dock = DockStyle.Fill };

		public ReviewDataPanel(WizardManager wManager, string name, string previous, string next, bool finish, bool banner)
			: base(wManager, name, previous, next, finish, banner)
		{
			ContextMenu menu = new ContextMenu();
			menu.MenuItems.Add(LocalResources.GetString("ReviewData.Rename"), (s, e) => DataList.EditColumnLabel(DataList.LastRightClickedColumn));
			menu.MenuItems.Add(LocalResources.GetString("ReviewData.Hide"), (s, e) => { DataList.HideColumn(DataList.LastRightClickedColumn); RefreshPreview(); });
			menu.MenuItems.Add(LocalResources.GetString("ReviewData.ShowAll"), (s, e) => { DataList.ShowAllColumns(); RefreshPreview(); });
			menu.MenuItems.Add(LocalResources.GetString("ReviewData.Filter"), (s, e) => { DataList.FilterRows(DataList.LastRightClickedColumn); RefreshPreview(); });
			menu.MenuItems.Add(LocalResources.GetString("ReviewData.ResetFilters"), (s, e) => { DataList.ResetAllFilters(); RefreshPreview(); });
			DataList.HeaderContextMenu = menu;
			DataList.SortOnColumnClick = true;

			Button browse = new Button { Text = "...", Dock = DockStyle.Right, Width = 32 };
			browse.Click += (s, e) =>
			{
				Autodesk.AutoCAD.Windows.SaveFileDialog dlg = new Autodesk.AutoCAD.Windows.SaveFileDialog(LocalResources.GetString("Export"), OutputFile.Text, "csv;txt;xls;mdb", "AcDxExport", Autodesk.AutoCAD.Windows.SaveFileDialog.SaveFileDialogFlags.NoTestFileCreate);
				if (dlg.ShowDialog() == DialogResult.OK)
					OutputFile.Text = dlg.Filename;
			};
			Panel output = new Panel { Dock = DockStyle.Bottom, Height = 26 };
			output.Controls.Add(OutputFile);
			output.Controls.Add(browse);
			output.Controls.Add(new Label { Text = LocalResources.GetString("ReviewData.Output"), Dock = DockStyle.Left, Width = 90 });
			Panel table = new Panel { Dock = DockStyle.Bottom, Height = 26 };
			table.Controls.Add(TableTitle);
			table.Controls.Add(new Label { Text = LocalResources.GetString("ReviewData.TableTitle"), Dock = DockStyle.Left, Width = 50 });
			table.Controls.Add(InsertTable);
			Controls.Add(Preview);
			Controls.Add(DataList);
			Controls.Add(output);
			Controls.Add(table);
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			if (Parent != wizardManager.WizardBase.UIRoot)
				return;
			DataList.Init(wizardManager);
			RefreshPreview();
		}

		/// <summary>The table that Finish writes, as the list shows it (its columns styled afresh).</summary>
		public void RefreshPreview()
		{
			Preview.TableStyles.Clear();
			Preview.DataSource = DataList.BuildTableFromDisplay();
			Preview.AutoSizeCol();
		}

		/// <summary>Hands the shown table, the table setting and the output file to the extraction manager; the
		/// extension gives the format (Csv when there is none).</summary>
		public override bool TryNext()
		{
			wizardManager.DataExtractionManager.OutputTable = DataList.BuildTableFromDisplay();
			wizardManager.DataExtractionManager.TableSettings.IsInsertTable = InsertTable.Checked;
			wizardManager.DataExtractionManager.TableSettings.Title = TableTitle.Text.Trim();
			ExtractToFileSettings settings = wizardManager.DataExtractionManager.ExtractToFileSettings;
			string file = OutputFile.Text.Trim();
			settings.IsExportFile = file.Length > 0;
			if (!settings.IsExportFile)
				return true;
			string ext = Path.GetExtension(file).TrimStart('.');
			AdoOutput.OutputType type;
			if (!Enum.TryParse(ext, true, out type))
			{
				type = AdoOutput.OutputType.Csv;
				file += "." + LocalResources.GetString("csvSystemDefaultExt");
			}
			settings.Ext = type;
			settings.FileName = file;
			return true;
		}
	}
}
