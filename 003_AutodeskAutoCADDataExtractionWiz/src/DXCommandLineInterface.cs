/*
 * Runs block-attribute extraction from the command line. DoUiAndExtract() asks a fixed series of
 * keyword and string prompts, writes each answer into the ExtractionManager held in dxMan, and
 * then runs the extraction. The first prompt picks the source: the current drawing, selected block
 * references, a list of drawing files, or a saved .blk template. Unless a template was loaded at
 * that step, further prompts ask about external references, nested blocks, an optional template,
 * the output format and the output file. The helper methods check typed paths, load templates and
 * show file dialogs; their false results make the caller either prompt again or end the command.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Internal;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.DataExtraction;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;
using OpenFileDialog = Autodesk.AutoCAD.Windows.OpenFileDialog;
using SaveFileDialog = Autodesk.AutoCAD.Windows.SaveFileDialog;

namespace Autodesk.AutoCAD.DataExtractionWizard
{
	public class DXCommandLineInterface
	{
		/// <summary>
		/// Each keyword string is also the value that PromptResult.StringResult is compared against
		/// in the switch statements. Renaming one changes both the input that is accepted and the
		/// case that matches it.
		/// </summary>
		internal const string ObjectsKW = "Objects";
		internal const string CurrentdwgKW = "Currentdwg";
		internal const string SelectdwgKW ="Selectdwg";
		internal const string TemplateKW = "Template";
		//Yes/No Keywords
		internal const string NoKW = "No";
		internal const string YesKW = "Yes";
		//Output Format Keywords
		internal const string CsvKW = "Csv";
		internal const string TxtKW = "Txt";
		internal const string XlsKW = "Xls";
		internal const string MdbKW = "Mdb";


		//Source and Output Keyword Lists
		internal const string KeywordsSource = ObjectsKW + " " + CurrentdwgKW + " " + SelectdwgKW + " " + TemplateKW;
		/// <summary>
		/// Keywords in each list are joined by single spaces. These lists are passed to the prompts
		/// as their keyword strings.
		/// </summary>
		internal const string KeywordsYesNo = YesKW + " " +NoKW;
		internal const string KeywordsOutput = CsvKW + " " +TxtKW + " " +XlsKW + " " +MdbKW; 
		
		
		//Data Members
		internal ExtractionManager dxMan = null;
		
		//Constructors
		public DXCommandLineInterface()
		{
			// The manager is created once per instance, and every answer changes its settings. If
			// the instance is reused, the settings from one call carry over into the next.
			dxMan = new ExtractionManager();
			// By default, do not insert a table, but
			// make sure it stays off for Express Tools interface
			dxMan.TableSettings.IsInsertTable = false;
		}

		//Do Extraction
		public void DoUiAndExtract()
		{
			// The first prompt defaults to Currentdwg, so pressing Enter extracts from the current
			// drawing.
			Editor ed = AcadApp.DocumentManager.MdiActiveDocument.Editor;
			PromptKeywordOptions pko = new PromptKeywordOptions(
				LocalResources.GetString("IDS_MAIN_EATTEXT_PROMPT"),
				KeywordsSource);
			pko.Keywords.Default = CurrentdwgKW;
			// Only the Template source choice sets this flag. When it is true, the xref,
			// nested-block, template, format and output-file prompts are all skipped.
			bool bLoadedTemplate=false;
			PromptResult pr = ed.GetKeywords(pko);
			if(pr.Status != PromptStatus.OK)
				return;
			switch(pr.StringResult)
			{
				case DXCommandLineInterface.CurrentdwgKW:
					dxMan.Template.ExtractSettings.Drawings.CurrentDwgOnly = true;
					DxBlockReferenceEnumerator dxBlockEnum_Current = new DxBlockReferenceEnumerator();
                    // Clearing the list first leaves a single default enumerator. The Objects case
                    // below adds its enumerator without clearing.
                    dxMan.Template.ExtractSettings.DwgObjectEnumerators.Clear();
					dxMan.Template.ExtractSettings.DwgObjectEnumerators.Add(dxBlockEnum_Current);
					break;
				case DXCommandLineInterface.ObjectsKW:
					dxMan.Template.ExtractSettings.Drawings.CurrentDwgOnly = true;
					// A null or empty selection prints an error and ends the command.
					ObjectIdCollection blkColl = ExtractionManager.SelectBlocks();
					if(blkColl==null || blkColl.Count==0)
					{
						ed.WriteMessage(LocalResources.GetString("IDS_ERROR_NO_BLOCK_SELECTED"));
						return;
					}
					DxBlockReferenceEnumerator dxBlockEnum_Obj = new DxBlockReferenceEnumerator(blkColl);
					dxMan.Template.ExtractSettings.DwgObjectEnumerators.Add(dxBlockEnum_Obj);
					break;
				case DXCommandLineInterface.SelectdwgKW:
					bool bDwgLoop=false;
					// The loop repeats until the drawing list is accepted. Empty input asks again.
					// A "~" opens the file dialog, and if the dialog fails the command ends. Any
					// other input is split on commas and checked by checkMultipleFiles.
					while(!bDwgLoop)
					{
						PromptStringOptions strDwg = 
                            new PromptStringOptions(LocalResources.GetString("IDS_GETDWG_PROMPT"));
						strDwg.AllowSpaces = true;
						pr = ed.GetString(strDwg);
						if(pr.Status!=PromptStatus.OK)
							return;
						//Empty file path
						if(pr.StringResult.Length==0)
							continue;
						//Browse
						else if((pr.StringResult.Length==1)&&(pr.StringResult=="~"))
						{
							if(BrowseLoadDwg())
								bDwgLoop = true;
							else
								return;
							continue;
						}
                        else
                        {
                            string strSeparator = ",";
                            // checkMultipleFiles needs every token to name an existing file. It
                            // drops duplicates that differ only in case and then replaces the
                            // drawing list.
                            ArrayList astring = Util.ConvertStringToTokens(pr.StringResult,strSeparator);
                            if((astring.Count!=0)&&(checkMultipleFiles(astring)))
                                bDwgLoop = true;
                        }
					} //while
					break;
				case DXCommandLineInterface.TemplateKW:
					// The loop repeats until a template loads. A "~" browses for one, an existing
					// path is loaded by loadTemplateFile, and a missing path prints an error
					// through checkFile.
					while(!bLoadedTemplate)
					{
						PromptStringOptions strBlk = new PromptStringOptions(LocalResources.GetString("IDS_GETBLK_PROMPT"));
						strBlk.AllowSpaces = true;
						pr = ed.GetString(strBlk);
						if(pr.Status!=PromptStatus.OK)
							return;
						//Empty file path
						if(pr.StringResult.Length==0)
							continue;
						else if((pr.StringResult.Length==1)&&(pr.StringResult=="~"))
						{
							if(BrowseLoadTemplate())
								bLoadedTemplate = true;
							else
								return;
						}
						//Template from file
						else if (checkFile(pr.StringResult))
						{
							if(loadTemplateFile(pr.StringResult)) 
								bLoadedTemplate = true;
							else
								ed.WriteMessage(LocalResources.GetString("TemplateBad"));
						}

						// This check runs after every non-empty answer, including a missing path,
						// so it reads whatever template dxMan holds at that moment. If the
						// template has no drawings and is not set to the current drawing, there is
						// nothing to extract, so the flag is cleared and the user is prompted
						// again.
						if(dxMan.DrawingDataSet.Template.ExtractSettings.Drawings.Count == 0 &&
							!dxMan.DrawingDataSet.Template.ExtractSettings.Drawings.CurrentDwgOnly)
						{
							ed.WriteMessage(LocalResources.GetString("Template.FilesNotFound.CommandLine"));
							bLoadedTemplate = false;
							continue;
						}
					} //while
					break;

				default:
					return;
			} //switch
			
			//XRef
			if(!bLoadedTemplate)
			{
				// pko is reused for each later prompt. SetMessageAndKeywords replaces both the
				// text and the keywords, so Default has to be set again each time.
				pko.SetMessageAndKeywords(LocalResources.GetString("IDS_XREF_PROMPT") +
					LocalResources.GetString("IDS_YESNO_KEYWORDS_PROMPT"),
					DXCommandLineInterface.KeywordsYesNo);
				pko.Keywords.Default = DXCommandLineInterface.YesKW;
				pr = ed.GetKeywords(pko);
				if(pr.Status!=PromptStatus.OK)
					return;
				switch(pr.StringResult)
				{
					case DXCommandLineInterface.YesKW:
						// Yes sets and No clears only the external-reference bit, so the other
						// ExtractFlags bits keep their values.
						dxMan.Template.ExtractSettings.ExtractFlags |= ExtractFlags.ExtractFromExternalRefs;
						break;
					case DXCommandLineInterface.NoKW:
						dxMan.Template.ExtractSettings.ExtractFlags &= ~ExtractFlags.ExtractFromExternalRefs;
						break;
					default: 
						return;

				} //switch

			//Nested Block
			pko.SetMessageAndKeywords(LocalResources.GetString("IDS_NESTED_BLOCKS_PROMPT") +
				LocalResources.GetString("IDS_YESNO_KEYWORDS_PROMPT"),
				DXCommandLineInterface.KeywordsYesNo);
			pko.Keywords.Default = DXCommandLineInterface.YesKW;
			pr = ed.GetKeywords(pko);

			if(pr.Status!=PromptStatus.OK)
				return;
			switch(pr.StringResult)
			{
				case DXCommandLineInterface.YesKW:
					// The nested-block bit is handled the same way, leaving the other flags alone.
					dxMan.Template.ExtractSettings.ExtractFlags |= ExtractFlags.ExtractFromNestedBlocks;
					break;
				case DXCommandLineInterface.NoKW:
					dxMan.Template.ExtractSettings.ExtractFlags &= ~ExtractFlags.ExtractFromNestedBlocks;
					break;
				default: 
					return;
			} //switch

			//Template
			pko.SetMessageAndKeywords(LocalResources.GetString("IDS_TEMPLATE_PROMPT") +
				LocalResources.GetString("IDS_YESNO_KEYWORDS_PROMPT"),
				DXCommandLineInterface.KeywordsYesNo);
			pko.Keywords.Default = DXCommandLineInterface.YesKW;
			pr = ed.GetKeywords(pko);

			// Unlike the other prompts, cancelling this one does not end the command. It skips the
			// template step and goes on to the output prompts.
			if(pr.Status==PromptStatus.OK)
			{
			switch(pr.StringResult)
			{
				case DXCommandLineInterface.YesKW:
					bool bFinished=false;
					// loadTemplateFile carries the drawing list, the current-drawing flag and the
					// extract flags into the new template only when dxMan.DrawingDataSet.Template
					// already lists drawings. Otherwise the loaded template's own values are used.
					while (!bFinished)
					{
						PromptStringOptions strBlk = new PromptStringOptions(LocalResources.GetString("IDS_TEMPLATE_PATH_PROMPT"));
						strBlk.AllowSpaces = true;
						pr = ed.GetString(strBlk);
						if(pr.Status!=PromptStatus.OK)
							return;

						//Empty file path
						if(pr.StringResult.Length==0)
							continue;

						//Browse
						else if((pr.StringResult.Length==1)&&(pr.StringResult=="~"))
						{
							if(BrowseLoadTemplate())
								bFinished = true;
							else
								return;
						}
						//Template from file
						else if (checkFile(pr.StringResult))
						{
							if(loadTemplateFile(pr.StringResult)) 
								bFinished = true;
							else
								ed.WriteMessage(LocalResources.GetString("TemplateBad"));
						}
					} //while
					break;
				case DXCommandLineInterface.NoKW:
					break;
				default: 
					return;

			} //switch
			}

			//Output
			pko.SetMessageAndKeywords(LocalResources.GetString("IDS_OUTPUT_TYPE_PROMPT"),
				DXCommandLineInterface.KeywordsOutput);
			pko.Keywords.Default = DXCommandLineInterface.CsvKW;
			pr = ed.GetKeywords(pko);
			if(pr.Status!=PromptStatus.OK)
				return;
			// The keyword text (Csv, Txt, Xls or Mdb) is kept and later passed to the save dialog
			// as its default extension.
			string strExtension = pr.StringResult;
			switch(pr.StringResult)
			{
				case DXCommandLineInterface.CsvKW:
					dxMan.ExtractToFileSettings.Ext = Autodesk.AutoCAD.DataExtraction.AdoOutput.OutputType.Csv;
					break;
				case DXCommandLineInterface.TxtKW:
					dxMan.ExtractToFileSettings.Ext = Autodesk.AutoCAD.DataExtraction.AdoOutput.OutputType.Txt;
					break;
				case DXCommandLineInterface.XlsKW:
					dxMan.ExtractToFileSettings.Ext = Autodesk.AutoCAD.DataExtraction.AdoOutput.OutputType.Xls;
					break;
				case DXCommandLineInterface.MdbKW:
					dxMan.ExtractToFileSettings.Ext = Autodesk.AutoCAD.DataExtraction.AdoOutput.OutputType.Mdb;
					break;
				default: 
					return;
			} //switch

			//Output Path and FileName
			bool bExpLoop=false;
			// The loop repeats until an output name is accepted. Empty input asks again. A "~"
			// opens the save dialog, and cancelling it ends the command. A typed name goes to
			// ValidateOutputFilename, which stores the name on success and returns false to ask
			// again.
			while (!bExpLoop)
			{
				PromptStringOptions strOut = new PromptStringOptions(LocalResources.GetString("IDS_OUTPUT_PATH_PROMPT"));
				strOut.AllowSpaces = true;
				pr = ed.GetString(strOut);
				if(pr.Status!=PromptStatus.OK)
					return;

				//Empty file path
				if(pr.StringResult.Length==0)
					continue;

				//Browse
				else
					if((pr.StringResult.Length==1)&&(pr.StringResult=="~"))
				{
					if(BrowseOutputType(strExtension))
						bExpLoop = true;
					else
						return;
				}
				else
					bExpLoop = ValidateOutputFilename(pr.StringResult);
					
			} //while
			// This path always exports to a file and never inserts a table. The template-source
			// path skips these lines and keeps the current values of both settings.
			dxMan.ExtractToFileSettings.IsExportFile = true;
			dxMan.TableSettings.IsInsertTable = false;
			} //!bLoadedTemplate

				//we need to validate the list of drawings at this point
				ArrayList badDrawings = dxMan.ValidateDrawingList();
				if(badDrawings.Count > 0)
				{
				 // display error message and exit
					ed.WriteMessage(LocalResources.GetString("Template.FilesNotFound.CommandLine"));
					return;
				}

            // The block report is refreshed from the extracted data only when table insertion is
            // on, and the non-template path has already switched it off.
            dxMan.DrawingDataSet.Extract(true);
			if (dxMan.TableSettings.IsInsertTable)
			{
			  DxBlockDataReport blockDataReport = dxMan.BlockReport;
			  blockDataReport.Mode = DxBlockDataReport.ReportMode.UseExtractedBlockData;
			  blockDataReport.Update();
			}
			// Finish is called only when the extraction produced rows. An empty table prints a
			// message instead.
			if (dxMan.DrawingDataSet.ExtractedDataTable.Rows.Count>0)
				dxMan.Finish(true);
			else
				ed.WriteMessage(LocalResources.GetString("NoBlocksInSelectedFilesErrorText"));
		} //DoUiAndExtract

//*******Helper Methods********//
        public enum CharTypeFlags : uint
        {
            /// <summary>
            /// These values match the bit flags returned by the shlwapi PathGetCharType function.
            /// Only Wildcard is tested below.
            /// </summary>
            Invalid = 0,
            LongFileName = 1 << 0,     // valid within the proper FS
            ShortFileName = 1 << 1,     // valid only when no LFNs
            Wildcard = 1 << 2,
            Separator = 1 << 3,
        }
        [DllImport("shlwapi.dll")]
        private static extern CharTypeFlags PathGetCharType(char ch);
        
        /// <summary>
        /// A typed output path is accepted when none of its characters is a wildcard, the file-name
        /// part is non-empty, and the path calls do not throw. A name without an extension gets one
        /// from the chosen format. For example, "out" with Csv becomes "out." plus the localized
        /// csv extension, and "out" with Xls becomes "out.Xls".
        /// </summary>
        private bool ValidateOutputFilename(string sUserInput)
        {
            Editor ed= AcadApp.DocumentManager.MdiActiveDocument.Editor;

            string outFile;
            try
            {
                // check for extension
                string fileExt = Path.GetExtension(sUserInput);
                outFile = sUserInput;
                
                foreach(char ch in sUserInput.ToCharArray())
                {
                    CharTypeFlags flags = PathGetCharType(ch);
                    if((flags & CharTypeFlags.Wildcard) != 0)
                        return false;
                } //foreach
                
                FileInfo fInfo = new FileInfo(outFile);
                // A path that ends in a directory separator, such as "C:\out\", has an empty Name
                // and is rejected.
                if( fInfo.Name.Length == 0 )
                    return false;

                if(fileExt.Length == 0)
                {
                    if(dxMan.ExtractToFileSettings.Ext == Autodesk.AutoCAD.DataExtraction.AdoOutput.OutputType.Csv)
                        outFile = sUserInput + "."+LocalResources.GetString("csvSystemDefaultExt");
                        else if(dxMan.ExtractToFileSettings.Ext == Autodesk.AutoCAD.DataExtraction.AdoOutput.OutputType.Txt)
                        outFile  = sUserInput + "."+LocalResources.GetString("tabSystemDefaultExt");
                    else
                        outFile = sUserInput + "."+dxMan.ExtractToFileSettings.Ext;
                    }
            } //try
            
            catch(PathTooLongException)
            {
                return false;
            }
            catch(ArgumentException)
            {
                return false;
            }
            catch(UnauthorizedAccessException)
            {
                return false;
            }
            catch(IOException)
            {
                return false;
            }
            
            // The name is stored only on success. Every rejection returns false before this line
            // and leaves the previous file name in place.
            dxMan.ExtractToFileSettings.FileName = outFile;
            return true;
        }
        //special method for checking templates

		internal bool checkFile(string strFileName)
		{
			// A missing path prints InvalidName and returns false, and the caller's loop then
			// carries on.
			Editor ed= AcadApp.DocumentManager.MdiActiveDocument.Editor;
			if(!File.Exists(strFileName))
			{
				ed.WriteMessage(LocalResources.GetString("InvalidName"));
				return false;
			}
			return true;
		} //checkFile


        /// <summary>
        /// One missing file rejects the whole list and leaves the old drawing list untouched.
        /// Duplicates are then dropped by upper-case comparison, keeping first occurrences. For
        /// example, [A.dwg, a.DWG, B.dwg] stores A.dwg and B.dwg.
        /// </summary>
        internal bool checkMultipleFiles (ArrayList strFilesArray)
        {
            Editor ed= AcadApp.DocumentManager.MdiActiveDocument.Editor;
            for(int i=0; i<strFilesArray.Count; i++)
            {
	            //File not found
	            if(File.Exists(strFilesArray[i] as string)==false)
	            {
		            ed.WriteMessage(LocalResources.GetString("InvalidName"));
		            return false;
	            }
            } //for

            //Check the list for duplicates
            ArrayList tempFilesArray = new ArrayList();
            for(int i=0; i<strFilesArray.Count; i++)
            {
	            DebugUtil.Assert((strFilesArray[i] as string).Length>0);
	            bool bFound=false;
	            for(int j=0; j<tempFilesArray.Count; j++)
	            {
		            DebugUtil.Assert((tempFilesArray[j] as string).Length>0);
		            if((strFilesArray[i] as string).ToUpper().CompareTo((tempFilesArray[j] as string).ToUpper())==0)
		            {
			            bFound=true;
			            break;
		            }
	            }
	            if(bFound==false)
		            tempFilesArray.Add(strFilesArray[i]);
            } //for

            // An empty input list returns false here without changing the drawing list.
            if(tempFilesArray.Count == 0)
	            return false;

            dxMan.Template.ExtractSettings.Drawings.Clear();
            foreach(object strTemp in tempFilesArray)
			{
				dxMan.Template.ExtractSettings.Drawings.Add(strTemp as string);
			}

            return true;
        } //checkMultipleFiles
		
		internal bool loadTemplateFile(string sResult)
		{
			Editor ed = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor;
			FileInfo sFilename = new FileInfo(sResult);
			// Only a file whose extension is exactly ".blk" is loaded, and the comparison is
			// case-sensitive. Any other extension returns false here without a message.
			if(sFilename.Extension==".blk")
			{
				try
				{
					Template templTempOut = Template.FromFile(sResult);
					if(templTempOut != null)
					{
						// The drawing list and flags chosen at the prompts survive only when that
						// list is non-empty. With an empty list, the template's own drawings and
						// flags take over.
						if(dxMan.DrawingDataSet.Template.ExtractSettings.Drawings.Count > 0)
						{
							templTempOut.ExtractSettings.Drawings.CurrentDwgOnly = dxMan.DrawingDataSet.Template.ExtractSettings.Drawings.CurrentDwgOnly;
							templTempOut.ExtractSettings.Drawings = dxMan.DrawingDataSet.Template.ExtractSettings.Drawings;
							templTempOut.ExtractSettings.ExtractFlags = dxMan.DrawingDataSet.Template.ExtractSettings.ExtractFlags;
						}
						dxMan.DrawingDataSet.Template = templTempOut;
						return true;
					} //if
						return false;
				} //try
				catch(FileLoadException fleex)
				{
					// Load errors print TemplateBad and fall through to return false, the same
					// result that a null template gives.
					if(fleex!=null)
						ed.WriteMessage(LocalResources.GetString("TemplateBad"));
				} //catch
				catch(System.Exception ex)
				{
					if(ex!=null)
						ed.WriteMessage(LocalResources.GetString("TemplateBad"));
				} //catch
			} //if
			return false;
		} //loadTemplateFile

		/// <summary>
		/// The dialog allows several drawings to be picked. OK returns checkMultipleFiles's verdict
		/// on the chosen names, and cancel returns false, which makes the caller end the command.
		/// </summary>
		private bool BrowseLoadDwg()
		{
			OpenFileDialog.OpenFileDialogFlags flags = OpenFileDialog.OpenFileDialogFlags.AllowMultiple | 
				OpenFileDialog.OpenFileDialogFlags.DoNotTransferRemoteFiles |
				OpenFileDialog.OpenFileDialogFlags.RestrictNavigation;
			
			OpenFileDialog dxbrowseDlg = new OpenFileDialog( 
				LocalResources.GetString("Select Files"),"", //title
				"dwg", //default ext
				"AcDxBeginPanel", //cmd btn
				flags);
			while(true)
			{
				if(dxbrowseDlg.ShowDialog()==DialogResult.OK)
				{
					ArrayList fileArray = new ArrayList();
					foreach(string file in dxbrowseDlg.GetFilenames())
					{
						fileArray.Add(file);
					}
					return(checkMultipleFiles(fileArray));
				}
				else
					break;
			} //while
			return false;
		} //BrowseLoadDwg

		/// <summary>
		/// After each file that fails to load, a message box titled with the product name is shown
		/// and the dialog opens again. The method returns true on the first successful load and
		/// false on cancel.
		/// </summary>
		private bool BrowseLoadTemplate()
		{
			DialogResult result;
			OpenFileDialog.OpenFileDialogFlags flags = OpenFileDialog.OpenFileDialogFlags.NoTestFileCreate | 
				OpenFileDialog.OpenFileDialogFlags.DoNotTransferRemoteFiles |
				OpenFileDialog.OpenFileDialogFlags.RestrictNavigation;
			
			OpenFileDialog tempbrowseDlg = new OpenFileDialog( 
				LocalResources.GetString("OpenDialog"),"", //title
				"blk", //default ext
				"AcDxBeginPanel", //cmd btn
				flags);
			bool bLoopAgain=true;
			while(bLoopAgain)
			{
				result = tempbrowseDlg.ShowDialog(); 
				if(result==DialogResult.OK)
				{
					if(loadTemplateFile(tempbrowseDlg.Filename))
					{
						bLoopAgain = false;
						return true;
					}
					else
						MessageBox.Show(LocalResources.GetString("TemplateBad"),
							string.Format(LocalResources.GetString("MsgTitle"),
							HostApplicationServices.Current.Product.ToString()),
							MessageBoxButtons.OK);
				} //if
				else
				{
					bLoopAgain = false;
				} //else
			} //while
			return false;
			
		} //BrowseLoadTemplate

		/// <summary>
		/// The dialog starts in the Personal folder, with a trailing backslash added if it is
		/// missing. On OK the chosen name is stored directly, without going through
		/// ValidateOutputFilename. Cancel returns false.
		/// </summary>
		private bool BrowseOutputType(string sExtension)
		{
			DialogResult result;
			SaveFileDialog.SaveFileDialogFlags flags = SaveFileDialog.SaveFileDialogFlags.RestrictNavigation | 
				SaveFileDialog.SaveFileDialogFlags.NoTestFileCreate;
			
			string strDefPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			if(!strDefPath.EndsWith(@"\"))
				strDefPath = strDefPath + @"\";
			
			SaveFileDialog browseExpDlg = new SaveFileDialog( 
				LocalResources.GetString("Export"),
                strDefPath, //default path
				sExtension, //default ext
				"AcDxExport", //cmd btn
				flags);
			bool bLoopAgain = true;
			while(bLoopAgain)
			{
				result = browseExpDlg.ShowDialog(); 
				if(result==DialogResult.OK)
				{
					dxMan.ExtractToFileSettings.FileName = browseExpDlg.Filename;
					bLoopAgain = false;
					return true;
				} //if
				else
				{
					bLoopAgain = false;
				} //else
			} //while
			return false;
		} //BrowseOutputType
//******End Helper Methods*******//
	} //clns

} //ns
