/*
 * Registers AutoCAD commands that open the customization dialogs and, for debug testing, build,
 * list and extend .cuix menu packages. The four customization commands hand off to MainForm and
 * then run a full garbage collection once the dialog work returns. The three package commands use
 * file dialogs to pick a package and source files, then use MenuPackage to create, open or write
 * into the package, copying each file into a part named after the file. Each package command must
 * open the package and check IsOpen before touching parts, and disposes the package at the end.
 */
namespace Autodesk.AutoCAD.Customization
{
  using System;
  using System.Diagnostics;
  using System.Drawing;
  using System.Diagnostics.CodeAnalysis;
  using Autodesk.AutoCAD.Runtime;
  using acad = Autodesk.AutoCAD.ApplicationServices.Core.Application;
  using System.Windows.Forms;
  using Autodesk.AutoCAD.Internal;

  // In order for the .NET command invoked by the
  // command name to be recognized by AutoCAD, we
  // need to ensure we mark our method as a
  // CommandMethod: an attribute centric for current
  // .NET implementation of a command. Command flagging
  // is optional per command.

  /// <summary>
  /// Customization commands - CUI, QUICKCUI, CUIIMPORT, CUIEXPORT and the debug-only CUIX tests
  /// </summary>
  public class Commands
  {
    /// <summary>
    /// CommandMethod of the CUI command
    /// </summary>
    [CommandMethod("CustomizationCommands", "cui", "cui", CommandFlags.NoBlockEditor)]
    public static void CUICommand()
    {
      // Switches AutoCAD to the graphics screen before the dialog opens.
      CoreUtils.GraphScr();
      MainForm.CUICommand();
      // Collect, wait for finalizers, then collect again: objects whose finalizers ran during the
      // wait are only reclaimed by the second pass, so memory held by the closed dialog is freed
      // before the command ends.
      GC.Collect();
      GC.WaitForPendingFinalizers();
      GC.Collect();
    }

    /// <summary>
    /// Commandmethod the QUICKCUI command
    /// </summary>
    [CommandMethod("CustomizationCommands", "quickcui", "quickcui", CommandFlags.NoBlockEditor)]
    public static void QUICKCUICommand()
    {
      CoreUtils.GraphScr();
      MainForm.QUICKCUICommand();
      GC.Collect();
      GC.WaitForPendingFinalizers();
      GC.Collect();
    }

    /// <summary>
    /// CommandMethod of the CUIIMPORT command
    /// </summary>
    [CommandMethod("CustomizationCommands", "cuiimport", "cuiimport", CommandFlags.NoBlockEditor)]
    public static void ImportCUICommand()
    {
      MainForm.ImportCUICommand();
      GC.Collect();
      GC.WaitForPendingFinalizers();
      GC.Collect();
    }

    /// <summary>
    /// CommandMethod of the CUIEXPORT command
    /// </summary>
    [CommandMethod("CustomizationCommands", "cuiexport", "cuiexport", CommandFlags.NoBlockEditor)]
    public static void ExportCUICommand()
    {
      MainForm.ExportCUICommand();
      GC.Collect();
      GC.WaitForPendingFinalizers();
      GC.Collect();
    }

    /// <summary>
    /// CommandMethod to highlight the current cui from an accore/cad product
    /// </summary>
    [CommandMethod("CustomizationCommands", "cuihighlight", "cuihighlight", CommandFlags.NoBlockEditor)]
    [Conditional("DEBUG")]
    public static void HighlightCUICommand()
    {
      MainForm.HighlightCUICommand();
      GC.Collect();
      GC.WaitForPendingFinalizers();
      GC.Collect();
    }

    /// <summary>
    /// CommandMethod for cuixcreate - part of the cui file validation tests
    /// </summary>
    [CommandMethod("CustomizationCommands", "cuixcreate", CommandFlags.NoBlockEditor)]
    [Conditional("DEBUG")]
    public static void CreateMenuPackage()
    {
      SaveFileDialog newMenuPackage = new SaveFileDialog();
      newMenuPackage.Filter = @"AutoCAD menu package files (*.cuix)|*.cuix";
      newMenuPackage.OverwritePrompt = true;
      newMenuPackage.RestoreDirectory = true;
      newMenuPackage.ValidateNames = true;
      newMenuPackage.Title = @"New Menu Package File to Create";
      // Cancelling either dialog ends the command before any package file is created.
      if (newMenuPackage.ShowDialog() != DialogResult.OK)
        return;
      string newFile = newMenuPackage.FileName;
      OpenFileDialog menuParts = new OpenFileDialog();
      menuParts.Filter = @"Menu-related files (*.cui;*.bmp)|*.cui;*.bmp";
      menuParts.RestoreDirectory = true;
      menuParts.CheckFileExists = true;
      menuParts.Multiselect = true;
      menuParts.Title = @"Select Files to Add to CUIX Package";
      if (menuParts.ShowDialog() != DialogResult.OK ||
          menuParts.FileNames.Length < 1)
        return;
      // The package is created first and then checked with IsOpen; if creation failed, it is
      // disposed and nothing is written.
      MenuPackage mp = new MenuPackage();
      mp.CreatePackage(newFile);
      if (!mp.IsOpen)
      {
        mp.Dispose();
        return;
      }
      foreach (string s in menuParts.FileNames)
      {
        // Strips the directory, accepting either separator, so the part is named by the bare file
        // name, e.g. "C:\menus\acad.cui" gives "acad.cui".
        string fn = s;
        if (fn.LastIndexOf('/') >= 0)
          fn = fn.Remove(0, fn.LastIndexOf('/') + 1);
        if (fn.LastIndexOf('\\') >= 0)
          fn = fn.Remove(0, fn.LastIndexOf('\\') + 1);
        // A selected path that ends in a separator leaves an empty name, and this stops the whole
        // command with an exception.
        if (fn.Length < 1)
          throw new UriFormatException("CreateMenuPackage(), invalid filename");
        System.IO.Stream s1 = mp.CreatePartStream(fn);
        // A null part stream means the part could not be created; that file is skipped without a
        // message.
        if (null != s1)
        {
          const int bufSize = 4096;
          using (var fs = new System.IO.FileStream(s, System.IO.FileMode.Open, System.IO.FileAccess.Read))
          {
            byte[] data = new byte[bufSize];
            int i;
            // Copies in 4096-byte blocks, writing only the count actually read: a 10000-byte file
            // is copied as 4096, 4096 and 1808 bytes, and the next read returns 0, which ends the
            // loop.
            while ((i = fs.Read(data, 0, bufSize)) > 0)
              s1.Write(data, 0, i);
          }
          // The part stream is closed after the copy so its contents are completed in the package
          // before the next part is added.
          s1.Close();
        }
      }
      mp.Dispose();
    }

    /// <summary>
    /// CommandMethod for cuixlist - part of the cui file validation tests
    /// </summary>
    [CommandMethod("CustomizationCommands", "cuixlist", CommandFlags.NoBlockEditor)]
    [Conditional("DEBUG")]
    public static void ListCUIContents()
    {
      OpenFileDialog ofd = new OpenFileDialog();
      ofd.Filter = @"AutoCAD menu package files (*.cuix)|*.cuix";
      ofd.RestoreDirectory = true;
      ofd.CheckFileExists = true;
      ofd.Multiselect = false;
      ofd.Title = @"Select Menu Package to List";
      if (ofd.ShowDialog() != DialogResult.OK)
        return;
      string cuixfile = ofd.FileName;
      AutoCAD.EditorInput.Editor ed = acad.DocumentManager.MdiActiveDocument.Editor;
      MenuPackage mp = new MenuPackage();
      mp.OpenPackageForRead(cuixfile);
      if (!mp.IsOpen)
      {
        mp.Dispose();
        return;
      }
      ed.WriteMessage("\nAll parts in this package file: \n\n");
      foreach (string s in mp.GetPartList())
        ed.WriteMessage("{0} {1}\n", s, mp.PartModifiedDate(s).ToString());
      ed.WriteMessage("\nImages only, in this package file: \n\n");
      // Second pass lists only the parts whose type is "Image".
      foreach (string s in mp.GetPartListByType("Image"))
        ed.WriteMessage("{0} {1}\n", s, mp.PartModifiedDate(s).ToString());
      mp.Dispose();
    }

    /// <summary>
    /// CommandMethod for cuixappend - part of the cui file validation tests
    /// </summary>
    [CommandMethod("CustomizationCommands", "cuixappend", CommandFlags.NoBlockEditor)]
    [Conditional("DEBUG")]
    public static void AppendImagesToCUI()
    {
      OpenFileDialog ofd = new OpenFileDialog();
      ofd.Filter = @"AutoCAD menu package files (*.cuix)|*.cuix";
      ofd.RestoreDirectory = true;
      ofd.CheckFileExists = true;
      ofd.Multiselect = false;
      ofd.Title = @"Select Menu Package to List";
      if (ofd.ShowDialog() != DialogResult.OK)
        return;
      string cuixfile = ofd.FileName;
      // The same dialog is reused for the image selection, so each property is set again for the
      // second prompt.
      ofd.Filter = @"Image files (*.bmp;*.dib;*.rle)|*.bmp;*.dib;*.rle";
      ofd.RestoreDirectory = true;
      ofd.CheckFileExists = true;
      ofd.Multiselect = true;
      ofd.Title = @"Select Images to add to the CUIX File";
      if (ofd.ShowDialog() != DialogResult.OK ||
          ofd.FileNames.Length < 1)
        return;
      MenuPackage mp = new MenuPackage();
      // Opens the existing package for writing rather than creating a new one, so the added images
      // join the parts it already holds.
      mp.OpenPackageForWrite(cuixfile);
      if (!mp.IsOpen)
      {
        mp.Dispose();
        return;
      }
      foreach (string s in ofd.FileNames)
      {
        string fn = s;
        // Here a separator is stripped only when it appears after the first character, and there
        // is no check for an empty name.
        if (fn.LastIndexOf('/') > 0)
          fn = fn.Remove(0, fn.LastIndexOf('/') + 1);
        if (fn.LastIndexOf('\\') > 0)
          fn = fn.Remove(0, fn.LastIndexOf('\\') + 1);
        System.IO.Stream s1 = mp.CreatePartStream(fn);
        if (null != s1)
        {
          const int bufSize = 4096;
          using (var fs = new System.IO.FileStream(s, System.IO.FileMode.Open, System.IO.FileAccess.Read))
          {
            byte[] data = new byte[bufSize];
            int i;
            while ((i = fs.Read(data, 0, bufSize)) > 0)
              s1.Write(data, 0, i);
          }
          s1.Close();
        }
      }
      mp.Dispose();
    }
  }
}
