using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization
{
	/// <summary>
	/// The tree pane of the Customize tab: a list of the customization files over the tree (all of them,
	/// the main file, each loaded partial file, and Open to load another partial file) and the tree
	/// showing the file chosen in the list.
	/// </summary>
	public class CustomizeTreeView : UserControl
	{
		private ComboBox FileNavList;
		private TreeViewControl treeViewControl;

		public CustomizeTreeView()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			FileNavList = new ComboBox();
			treeViewControl = new TreeViewControl();
			SuspendLayout();
			FileNavList.Dock = DockStyle.Top;
			FileNavList.DropDownStyle = ComboBoxStyle.DropDownList;
			FileNavList.Name = "FileNavList";
			FileNavList.SelectionChangeCommitted += FileNavList_SelectionChangeCommitted;
			treeViewControl.Dock = DockStyle.Fill;
			treeViewControl.Name = "treeViewControl";
			Controls.Add(treeViewControl);
			Controls.Add(FileNavList);
			Name = "CustomizeTreeView";
			ResumeLayout(false);
		}

		public TreeViewControl TreeViewControl
		{
			get { return treeViewControl; }
		}

		/// <summary>The file list: rows of a title and a file name (empty for All and Open).</summary>
		public ComboBox TheFileNavList
		{
			get { return FileNavList; }
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// container nodes fill their children when they are expanded
			treeViewControl.TreeView.BeforeExpand += TreeView_BeforeExpand;
			OnRepopulate();
		}

		private void TreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			CUITreeNode node = e.Node as CUITreeNode;
			if (node != null)
				node.OnBeforeExpand(e);
		}

		/// <summary>Lists the files again, keeping the chosen row where it is still listed.</summary>
		public void updateMRU()
		{
			string chosen = FileNavList.SelectedItem is DataRowView row ? row.Row.ItemArray[0] as string : null;
			DataTable files = new DataTable();
			files.Columns.Add("Title", typeof(string));
			files.Columns.Add("FileName", typeof(string));
			string all = LocalResources.GetString("DLG_AllCustomizationFiles");
			files.Rows.Add(all, string.Empty);
			if (Document.MainCuiDoc != null)
				files.Rows.Add(Path.GetFileName(Document.MainCuiDoc.Filename), Document.MainCuiDoc.Filename);
			foreach (Document doc in Document.PartialDocuments)
				files.Rows.Add(Path.GetFileName(doc.Filename), doc.Filename);
			files.Rows.Add(LocalResources.GetString("DLG_Open"), string.Empty);
			FileNavList.DataSource = files.DefaultView;
			FileNavList.DisplayMember = "Title";
			int index = chosen == null ? -1 : FileNavList.FindStringExact(chosen);
			FileNavList.SelectedIndex = index < 0 ? 0 : index;
		}

		/// <summary>Lists the files again and shows all of them in the tree.</summary>
		public void OnRepopulate()
		{
			updateMRU();
			FileNavList.SelectedIndex = 0;
			showChosenFile();
		}

		/// <summary>Lists the files again and shows the file still chosen in the list.</summary>
		public void OnRepopulateKeepCurrent()
		{
			updateMRU();
			showChosenFile();
		}

		/// <summary>Loads a file the user picks as a partial file of the main file; null when none was loaded.</summary>
		public Document OnReopen()
		{
			Document doc = Document.OpenFileForPartial();
			if (doc != null && Document.MainCuiFile != null)
				Document.MainCuiFile.AddPartialMenu(doc.CUIFile);
			return doc;
		}

		/// <summary>Loads a partial file and shows it with the others.</summary>
		public void OnOpen()
		{
			if (OnReopen() != null)
				OnRepopulate();
		}

		private void FileNavList_SelectionChangeCommitted(object sender, EventArgs e)
		{
			DataRowView row = FileNavList.SelectedItem as DataRowView;
			if (row != null && row.Row.ItemArray[0] as string == LocalResources.GetString("DLG_Open"))
				OnOpen();
			else
				showChosenFile();
		}

		/// <summary>Shows in the tree the file chosen in the list: all files, the main file or a partial file.</summary>
		private void showChosenFile()
		{
			DataRowView row = FileNavList.SelectedItem as DataRowView;
			if (row == null || Document.MainCuiFile == null)
				return;
			string fileName = row.Row.ItemArray[1] as string;
			if (string.IsNullOrEmpty(fileName))
			{
				treeViewControl.PopulateAllCustomizationFiles(Document.MainCuiFile);
				return;
			}
			treeViewControl.ClearTree();
			if (fileName == Document.MainCuiDoc.Filename)
				treeViewControl.PopulateAsMainCUIFile(Document.MainCuiFile);
			else if (Document.GetPartialDocument(fileName) != null)
				treeViewControl.PopulateAsStandAloneCUIFile(Document.GetPartialDocument(fileName).CUIFile);
		}
	}
}
