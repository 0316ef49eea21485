using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.DataExtraction;
using Autodesk.AutoCAD.DataExtractionUI;
using Autodesk.AutoCAD.EditorInput;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace Autodesk.AutoCAD.DataExtractionWizard
{
	/// <summary>
	/// Holds one extraction: the data set and its template, the block report over it, and where the
	/// result goes; Finish writes it.
	/// </summary>
	public class ExtractionManager
	{
		public ExtractionManager()
		{
			BlockReport = new DxBlockDataReport(DrawingDataSet);
		}

		public DrawingDataSet DrawingDataSet { get; } = new DrawingDataSet();
		public Template Template => DrawingDataSet.Template;
		public DxBlockDataReport BlockReport { get; }
		public TableSettings TableSettings { get; } = new TableSettings();
		public ExtractToFileSettings ExtractToFileSettings { get; } = new ExtractToFileSettings();
		/// <summary>The table the wizard's data page built; the command line writes one row a block reference.</summary>
		public DataTable OutputTable { get; set; }

		/// <summary>The block references among the objects the user selects; null when the selection fails.</summary>
		public static ObjectIdCollection SelectBlocks()
		{
			Editor ed = AcadApp.DocumentManager.MdiActiveDocument.Editor;
			PromptSelectionResult psr = ed.GetSelection();
			if (psr.Status != PromptStatus.OK)
				return null;
			ObjectIdCollection ids = new ObjectIdCollection();
			using (Transaction tr = HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction())
			{
				foreach (ObjectId id in psr.Value.GetObjectIds())
					if (tr.GetObject(id, OpenMode.ForRead) is BlockReference)
						ids.Add(id);
				tr.Commit();
			}
			return ids;
		}

		/// <summary>The template's drawing files that do not exist.</summary>
		public ArrayList ValidateDrawingList()
		{
			ArrayList missing = new ArrayList();
			foreach (object o in Template.ExtractSettings.Drawings)
				if (o is string && !File.Exists((string)o))
					missing.Add(o);
			return missing;
		}

		/// <summary>Inserts the data as a table when asked; writes the output file when one is asked for, or else the
		/// one a loaded template names; messages go to the command line or a box.</summary>
		public bool Finish(bool bCommandLine)
		{
			if (TableSettings.IsInsertTable && OutputTable != null)
				InsertTable(OutputTable);
			if (!ExtractToFileSettings.IsExportFile && !string.IsNullOrEmpty(Template.OutputFileName))
			{
				ExtractToFileSettings.FileName = Template.OutputFileName;
				ExtractToFileSettings.Ext = Template.OutputType;
				ExtractToFileSettings.IsExportFile = true;
			}
			if (!ExtractToFileSettings.IsExportFile)
				return true;
			DataTable table = OutputTable;
			if (table == null)
			{
				BlockReport.Mode = DxBlockDataReport.ReportMode.UseExtractedBlockData;
				BlockReport.Update();
				table = BlockReport.BuildSummaryTable(true);
			}
			string file = ExtractToFileSettings.FileName;
			string msg;
			bool ok = false;
			try
			{
				AdoOutput.Write(table, file, ExtractToFileSettings.Ext);
				msg = string.Format(LocalResources.GetString("IDS_FILE_WRITTEN"), table.Rows.Count, file);
				ok = true;
			}
			catch (System.Exception e) when (e is NotSupportedException || e is IOException || e is UnauthorizedAccessException)
			{
				msg = string.Format(LocalResources.GetString("IDS_FILE_NOT_WRITTEN"), file, e.Message);
			}
			if (bCommandLine)
				AcadApp.DocumentManager.MdiActiveDocument.Editor.WriteMessage(msg);
			else if (!ok)
				MessageBox.Show(msg, LocalResources.GetString("AppName"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
			return ok;
		}

		/// <summary>Builds the table of the data in the current table style, lets the user place it and makes it an
		/// extraction table of the template, which EATTEXTUPDATE refills when the drawing changes.</summary>
		private void InsertTable(DataTable data)
		{
			Database db = HostApplicationServices.WorkingDatabase;
			Table table = new Table();
			table.TableStyle = db.Tablestyle;
			TableInfo info;
			using (Transaction tr = db.TransactionManager.StartTransaction())
			{
				info = new TableInfo(table.TableStyle, data, TableSettings.Title);
				tr.Commit();
			}
			TableBuilder.BuildTable(table, info);
			AcDxTableJig jig = new AcDxTableJig(table);
			if (jig.PlaceTable().Status == PromptStatus.OK)
				DxTableWrapper.Attach(jig.Append(), Template, TableSettings.Title);
		}
	}

	public class TableSettings
	{
		/// <summary>Insert the data as a table in the drawing.</summary>
		public bool IsInsertTable { get; set; }
		public string Title { get; set; } = "";
	}

	public class ExtractToFileSettings
	{
		public AdoOutput.OutputType Ext { get; set; }
		public string FileName { get; set; }
		public bool IsExportFile { get; set; }
	}
}
