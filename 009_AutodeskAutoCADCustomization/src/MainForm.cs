namespace Autodesk.AutoCAD.Customization
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.IO;
  using System.Windows.Forms;
  using acad = Autodesk.AutoCAD.ApplicationServices.Core.Application;

  /// <summary>
  /// The Customize User Interface window: a customize page (the tree of the open files, the command list, the
  /// properties, the button image, the shortcut keys) and a transfer page (two files side by side). This file holds
  /// its command entries and the members that need no pane of the window; the window itself is MainForm.Window.cs.
  /// </summary>
  public partial class MainForm : Form
  {
    /// <summary>The pages of the window.</summary>
    public enum TabPageIndex
    {
      CustomizeTab,
      TransferTab
    }

    /// <summary>The open Customize window; null while none is open.</summary>
    public static MainForm mainTab;

    static readonly ComponentResourceManager Texts = new ComponentResourceManager(typeof(MainForm));

    /// <summary>The host's main customization file: MENUNAME (the file without its extension) as a .cuix.</summary>
    public static string MainCUIPath => Path.ChangeExtension((string)Autodesk.AutoCAD.ApplicationServices.Application.GetSystemVariable("MENUNAME"), CustomizationSection.EXTENSION_OPC);

    /// <summary>The host's enterprise customization file: none is set.</summary>
    public static string EnterpriseCUIPath => string.Empty;

    /// <summary>The workspace made current in the window; set from the host's WSCURRENT when the window opens.</summary>
    public static Workspace WSCURRENT { get; set; }

    /// <summary>Whether the ribbon's contextual tab states list only the states in use.</summary>
    public static bool ShowEmptyRibbonTabSelector { get; set; }

    /// <summary>Buttons show small images: the host stand-in's toolbars have no large buttons.</summary>
    public static bool IsUsingSmallImage => true;

    /// <summary>The size of the images in the button image pane and the command list.</summary>
    public static Size ScaledImageSize => IsUsingSmallImage ? new Size(16, 16) : new Size(32, 32);

    /// <summary>Commands of the product's own files can be edited in a build environment only: the host is none.</summary>
    public static bool IsBldEnv() => false;

    public static void ShowAlert(string message) => ShowMessageBox(message, MessageBoxButtons.OK, MessageBoxIcon.Warning);

    public static DialogResult ShowMessageBox(string message, MessageBoxButtons buttons, MessageBoxIcon icon = MessageBoxIcon.None, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1)
    {
      return MessageBox.Show(mainTab, message, Texts.GetString("$this.Text"), buttons, icon, defaultButton);
    }

    public static void ReportException(Exception ex) => ShowMessageBox(ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);

    /// <summary>The workspace of the main file (or the enterprise file) that the host has current.</summary>
    public static void initWSCURRENT()
    {
      string name = (string)Autodesk.AutoCAD.ApplicationServices.Application.GetSystemVariable("WSCURRENT");
      WSCURRENT = Document.MainCuiFile?.getWorkspace(name) ?? Document.EnterpriseCUIFile?.getWorkspace(name);
    }

    /// <summary>The main file, the enterprise file and the partial files of each.</summary>
    public static List<CustomizationSection> GetCustomizationSections()
    {
      List<CustomizationSection> sections = new List<CustomizationSection>();
      foreach (CustomizationSection cui in new[] { Document.MainCuiFile, Document.EnterpriseCUIFile })
      {
        if (cui == null)
          continue;
        sections.Add(cui);
        foreach (CustWrap partial in cui.getPartialCUIs())
          if (partial is CustomizationSection section)
            sections.Add(section);
      }
      return sections;
    }

    /// <summary>An image id as the image cache holds it for one file: the file's name, a colon, the id.</summary>
    public static string decoratedName(string resourceId, CustomizationSection cui)
    {
      return Path.GetFileNameWithoutExtension(cui.CUIFileName) + ":" + resourceId;
    }

    /// <summary>The image id of a decorated name or of a package path and image name: what follows the last colon or
    /// backslash.</summary>
    public static string unDecoratedName(string name)
    {
      return name.Substring(name.LastIndexOfAny(new[] { ':', '\\' }) + 1);
    }

    /// <summary>
    /// Saves a file; a file with no name yet is saved under a name the user picks. With prompt, an unchanged file is
    /// left as it is and the user is asked first. False when the user cancels or the save fails.
    /// </summary>
    public static bool SaveDocument(Document doc, bool prompt)
    {
      if (prompt)
      {
        if (!doc.IsModified)
          return true;
        string name = doc.IsNewFile ? Texts.GetString("Untitled") : doc.Filename;
        DialogResult answer = ShowMessageBox(string.Format(Texts.GetString("SaveChanges"), name), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        if (answer == DialogResult.Cancel)
          return false;
        if (answer == DialogResult.No)
          return true;
      }
      if (doc.IsNewFile)
        return SaveDocumentAs(doc);
      return doc.Save();
    }

    /// <summary>Saves a file under a name the user picks; false when the user cancels.</summary>
    public static bool SaveDocumentAs(Document doc)
    {
      using (SaveFileDialog dialog = new SaveFileDialog())
      {
        dialog.Filter = Texts.GetString("SaveFilter");
        dialog.FileName = doc.IsNewFile ? string.Empty : Path.GetFileName(doc.CUIFile.CUIFileName);
        if (dialog.ShowDialog(mainTab) != DialogResult.OK)
          return false;
        return doc.SaveAs(dialog.FileName);
      }
    }

    /// <summary>Opens the window on the page asked for: the window is MainForm.Window.cs.</summary>
    static void Open(TabPageIndex page, bool quick, bool export) => OpenWindow(page, quick, export);

    /// <summary>CUI: the window on its customize page.</summary>
    public static void CUICommand() => Open(TabPageIndex.CustomizeTab, false, false);

    /// <summary>QUICKCUI: the window reduced to the tree of the open files and the command list.</summary>
    public static void QUICKCUICommand() => Open(TabPageIndex.CustomizeTab, true, false);

    /// <summary>CUIIMPORT: the transfer page with a file the user picks on the left and the main file on the right.</summary>
    public static void ImportCUICommand() => Open(TabPageIndex.TransferTab, false, false);

    /// <summary>CUIEXPORT: the transfer page with the main file on the left and a new file on the right.</summary>
    public static void ExportCUICommand() => Open(TabPageIndex.TransferTab, false, true);

    /// <summary>cuihighlight: names the main customization file the window edits.</summary>
    public static void HighlightCUICommand() => acad.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n" + MainCUIPath + "\n");
  }
}
