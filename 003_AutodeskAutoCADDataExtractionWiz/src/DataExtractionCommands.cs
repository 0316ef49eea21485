using System.Collections;
using System.Data;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.DataExtraction;
using Autodesk.AutoCAD.DataExtractionUI;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace Autodesk.AutoCAD.DataExtractionWizard
{
	/// <summary>The part's commands as the host registers them.</summary>
	public class DataExtractionCommands
	{
		/// <summary>Opens the data-extraction wizard.</summary>
		[CommandMethod("EATTEXT")]
		public static void ExtractWithWizard()
		{
			new WizardManager().Run();
		}

		/// <summary>The same extraction from command-line prompts.</summary>
		[CommandMethod("-EATTEXT")]
		public static void ExtractFromCommandLine()
		{
			new DXCommandLineInterface().DoUiAndExtract();
		}

		/// <summary>Refills the extraction tables of the pick-first selection, or else every out-of-date one, with
		/// the data the drawing holds now.</summary>
		[CommandMethod("EATTEXTUPDATE")]
		public static void UpdateTables()
		{
			Editor ed = AcadApp.DocumentManager.MdiActiveDocument.Editor;
			ArrayList tables = Commands.SelectDxTables();
			bool picked = tables != null && tables.Count > 0;
			if (!picked)
			{
				tables = new ArrayList();
				foreach (DxTableMonitor monitor in DxApplication.CurrentDocument().DirtyList(true))
					tables.Add(monitor.Table);
			}
			if (tables.Count == 0)
			{
				ed.WriteMessage(LocalResources.GetString("IDS_NO_TABLE_TO_UPDATE"));
				return;
			}
			Database db = HostApplicationServices.WorkingDatabase;
			foreach (ObjectId id in tables)
			{
				DxTableWrapper dxTable = new DxTableWrapper(id);
				DataTable data = dxTable.BuildDataTable();
				using (Transaction tr = db.TransactionManager.StartTransaction())
				{
					Table table = (Table)tr.GetObject(id, OpenMode.ForWrite);
					TableBuilder.BuildTable(table, new TableInfo(table.TableStyle, data, dxTable.Title));
					tr.Commit();
				}
			}
			// The tables picked for the command are not kept selected after it.
			if (picked)
				ed.SetImpliedSelection(new ObjectId[0]);
			ed.WriteMessage(string.Format(LocalResources.GetString("IDS_TABLES_UPDATED"), tables.Count));
		}
	}
}
