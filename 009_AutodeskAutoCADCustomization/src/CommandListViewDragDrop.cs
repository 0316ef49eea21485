/*
 * A list view of customization commands that acts both as a drag source and as a drop target. On
 * an item drag, OnItemDrag packs the selected macros into one DataObject in several formats and
 * then runs DoDragDrop. The formats are a length-prefixed binary record list for toolbars, the uid
 * list as text, the parent's entries for those uids, and a JSON list for the ribbon.
 * OnQueryContinueDrag runs during that call and raises a flag when the pointer is over a toolbar;
 * after the drag returns, that flag chooses between starting a toolbar drag and handing selection
 * back to the parent. The mouse-up that follows a drag is swallowed, and a dropped CommandList is
 * passed to the parent.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Collections.Specialized;
using Autodesk.AutoCAD.Internal;
using Autodesk.AutoCAD.Internal.Windows;
using Autodesk.AutoCAD.Windows;
using Autodesk.Windows;


namespace Autodesk.AutoCAD.Customization
{
public class CommandListViewDragDrop : CommandListView
{
    /// <summary>
    /// Set by OnQueryContinueDrag while DoDragDrop is running; OnItemDrag reads it and clears it
    /// once the drag has returned.
    /// </summary>
    private bool mDragToAutoCADToolbar;
    private bool mIgnoreMouseUp;   // set after a drag, so the mouse-up that follows is not taken as a click

    public CommandListViewDragDrop()
    {
        DragOver += HandleDragOver;
        DragDrop += HandleDragDrop;
        // Without AllowDrop the DragOver and DragDrop handlers hooked up above never fire.
        AllowDrop = true;
    }

    /// <summary>
    /// Writes a 32-bit byte count followed by the UTF-16 bytes, so "AB" becomes the int 4 followed
    /// by four bytes; a null string is written as count 0 with no bytes.
    /// </summary>
    private void writeString(BinaryWriter bw, UnicodeEncoding uniEncoding, string str)
    {
        if (str == null)
        {
            str = "";
        }

        byte[] bytes = uniEncoding.GetBytes(str);
        bw.Write(bytes.Length);
        bw.Write(bytes, 0, bytes.Length);
    }

    /// <summary>
    /// Always writes 8 bytes, so each handle field in a record has the same size whatever the
    /// bitness of the process.
    /// </summary>
    private void writeIntPtr64(BinaryWriter bw, System.IntPtr ptr)
    {
        bw.Write(ptr.ToInt64());
    }

    protected override void OnQueryContinueDrag(QueryContinueDragEventArgs qcdevent)
    {
        base.OnQueryContinueDrag(qcdevent);

        // While the pointer is still inside the tab area, the drag is left as the base class
        // decided.
        System.Drawing.Rectangle rect = MainForm.mainTab.ClientRectangle;
        rect = RectangleToScreen(rect);
        if (rect.Contains(Control.MousePosition))
        {
            return;
        }

        // Over a toolbar the drag is kept going, and the flag makes OnItemDrag take the toolbar
        // path once DoDragDrop returns.
        if (Utils.IsPointOverToolbar(Control.MousePosition.X, Control.MousePosition.Y))
        {
            qcdevent.Action = DragAction.Continue;
            mDragToAutoCADToolbar = true;
        }
    } 

    protected override void OnItemDrag(ItemDragEventArgs e)
    {
        SelectedUidList uidList = SelectedUids;
        string uidListString = uidList.ToString();

        // An empty selection drags nothing; this early return also leaves mIgnoreMouseUp
        // unchanged.
        if (uidList.Count == 0)
        {
            return;
        }

        // Buffer layout: an int total length and an int item count, then for each item an int
        // mode, seven length-prefixed strings (name, element id, command, help, small image, large
        // image, resource file) and two 64-bit bitmap handles.
        DataObject transferData = new DataObject();

        UnicodeEncoding uniEncoding = new UnicodeEncoding();
        MemoryStream buffer = new MemoryStream();
        BinaryWriter bw = new BinaryWriter(buffer);

        // write header data for toolbar macro data which will be transfer to toolbar.

        int bufferSize = 4949;   //  buffer size
        // Both header ints are written here only to take up their space; they are overwritten
        // after the loop, once the real values are known.
        bw.Write(bufferSize);

        int countToolbarItems = this.SelectedIndices.Count;
        bw.Write(countToolbarItems);
        Collection<MenuMacro> dragMacroList = new Collection<MenuMacro>();
        for (int lvgItemID = 0; lvgItemID < this.SelectedIndices.Count; lvgItemID++)
        {
            int index = this.SelectedIndices[lvgItemID];
            // Indices outside Items, and rows with no macro, are skipped and taken off the count.
            // For example, three selected rows with one lacking a macro leave a header count of 2.
            if (index < 0 || index >= this.Items.Count)
            {
                countToolbarItems--;
                continue;
            }
            CommandListEntry entry = (CommandListEntry)EntryFor(index);
            if (entry == null || entry.MenuMacro == null)
            {
                countToolbarItems--;
                continue;
            }
            Macro macro = entry.MenuMacro.macro;

            dragMacroList.Add(entry.MenuMacro);

            int toolbarItemMode = 1;  // 1 = RegularButton; 0=Flyout
            bw.Write(toolbarItemMode);
            writeString(bw, uniEncoding, macro.Name);
            writeString(bw, uniEncoding, ((CustomizationElement)entry.MenuMacro).ElementID);
            writeString(bw, uniEncoding, macro.Command);
            writeString(bw, uniEncoding, macro.HelpString);
            writeString(bw, uniEncoding, macro.SmallImage);
            writeString(bw, uniEncoding, macro.LargeImage);

            string resourceFile = getResourseFile(entry.MenuMacro);
            writeString(bw, uniEncoding, resourceFile);
            
            // don't pass HBitmap of embedded image to avoid HBitmap marshalling, which leads to crash clash when we don't release it properly (e.g. dragging into ribbon does not release it)
            // HBitmap for package loose image is ok but Bitmap transferred via Clipboard leads to crash clash
            IntPtr hbmSmall = IntPtr.Zero;
            IntPtr hbmLarge = IntPtr.Zero;
            if( IsPackageLooseImage(macro.CustomizationSection.CUIFileName, macro.SmallImage))
                hbmSmall = GetMacroHBITMAP(macro, true);
            if(IsPackageLooseImage(macro.CustomizationSection.CUIFileName, macro.LargeImage))
                hbmLarge = GetMacroHBITMAP(macro, false);
            writeIntPtr64(bw, hbmSmall);
            writeIntPtr64(bw, hbmLarge);
        }

        // Seeks back to offset 0 to overwrite the two header ints with the final stream length and
        // the number of records actually written, then returns to the end of the stream.
        bufferSize = (int)buffer.Length;
        buffer.Seek(0, SeekOrigin.Begin);
        bw.Write(bufferSize);
        bw.Write(countToolbarItems);

        buffer.Seek(0, SeekOrigin.End);

        // The toolbar format is offered only when at least one record was written; the uid text
        // and the entry list are attached either way.
        if (countToolbarItems > 0)
        {
            transferData.SetData("CF_ACTCUI_TOOLBAR_ITEM", buffer);
        }

        transferData.SetData(uidListString);
        transferData.SetData(this.Parent.entriesForUids(this.SelectedUids));

        if (dragMacroList.Count > 0)
        {   // for ribbon 
            // Each element id is paired with its menu group name, and the list is serialized as
            // JSON under the ribbon drag format.
            var jsonData = new List<System.Tuple<string, string>>();
            for (int i = 0; i < dragMacroList.Count; i++)
                jsonData.Add(new System.Tuple<string, string>(dragMacroList[i].ElementID, dragMacroList[i].CustomizationSection.MenuGroupName));
            transferData.SetData(ComponentManager.RibbonItemDragFormat, new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(jsonData));

            // for ribbon and dashboard to get macro object in DragOver().
            RibbonContent.setDragDropMenuMacros(dragMacroList);
        }

        // 	Host drag-drop operation
        DragDropEffects dde = DoDragDrop(transferData, DragDropEffects.Copy | DragDropEffects.Move);

        // True only if the pointer was over a toolbar at some point while the drag was running.
        if (mDragToAutoCADToolbar)
        {
            mDragToAutoCADToolbar = false;

            var groupNames = new StringCollection();
            var names = new StringCollection();
            var uids = new StringCollection();
            var commands = new StringCollection();
            var helpStrings = new StringCollection();
            var smallImages = new StringCollection();
            var largeImages = new StringCollection();
            var fileFullPaths = new StringCollection();

            // Rebuilds the same macros as parallel string collections. Rows are skipped in every
            // collection at once, so index i names the same macro in all eight.
            for (int lvgItemID = 0; lvgItemID < this.SelectedIndices.Count; lvgItemID++)
            {
                int index = this.SelectedIndices[lvgItemID];
                if (index < 0 || index >= this.Items.Count)
                {
                    continue;
                    
                }
                CommandListEntry entry = (CommandListEntry)EntryFor(index);
                if (entry == null || entry.MenuMacro == null)
                {
                    continue;
                }

                Macro macro = entry.MenuMacro.macro;

                groupNames.Add(macro.CustomizationSection.MenuGroupName);
                names.Add(macro.Name);
                uids.Add(((CustomizationElement)entry.MenuMacro).ElementID);
                commands.Add(macro.Command);
                helpStrings.Add(macro.HelpString);
                fileFullPaths.Add(getResourseFile(entry.MenuMacro));

                string cuiFileName = macro.CustomizationSection.CUIFileName;
                // Images that are parts of the package are given as the CUI file path joined with
                // the image name; any other image name is passed through unchanged.
                if (IsPackageLooseImage(cuiFileName, macro.SmallImage))
                    smallImages.Add(Path.Combine(cuiFileName, macro.SmallImage));
                else 
                    smallImages.Add(macro.SmallImage);

                if (IsPackageLooseImage(cuiFileName, macro.LargeImage))
                    largeImages.Add(Path.Combine(cuiFileName, macro.LargeImage));
                else
                    largeImages.Add(macro.LargeImage);
                
            }

            Utils.StartToolbarDragDrop(groupNames, names, uids, commands, helpStrings, smallImages, largeImages, fileFullPaths);
        }
        else
        {
            // The ribbon's dragged item is cleaned up after the drag operation.

            // can't use rect.Contains as the rect is recalculated after the mouse button lifted
            // after the mouse button is lifted the tab control is now back to normal settings
            System.Drawing.Rectangle rect = MainForm.mainTab.ClientRectangle;
            rect = MainForm.mainTab.RectangleToScreen(rect);

            // The parent re-runs its selection handling when the drag had no effect, or when a
            // copy ended outside the tab.
            if (dde == DragDropEffects.None || (dde == DragDropEffects.Copy && !rect.Contains(Control.MousePosition)))
            {
                //if drop in customize section then no poin to remove rows here because there is 
                //nothing to indicate to the section that it needs to remove a command from itself

                this.Parent.CommandSelected();
            }
        }

        // Reached by every drag with a non-empty selection, whichever of the two paths above ran.
        mIgnoreMouseUp = true;
    }

    /// <summary>
    /// True only when the image name is non-empty, is classed as a package part, and the package
    /// opens and contains that part; every other case returns false.
    /// </summary>
    bool IsPackageLooseImage(string packageFileName, string imageName)
    {
        if( string.IsNullOrEmpty(imageName))
            return false;
        
        if (MenuPackage.GetImageType(imageName, packageFileName) != MenuPackage.ImageType.Part)
            return false;

        using (MenuPackage p = new MenuPackage())
        {
            if (p.OpenPackageForRead(packageFileName))
                return p.HasPart(imageName);
        }

        return false;
    }

    /// <summary>
    /// Returns IntPtr.Zero when the macro has no bitmap of the requested size or when the
    /// conversion throws. Bitmap.GetHbitmap creates a new GDI handle on each call, and this class
    /// does not delete it.
    /// </summary>
    IntPtr GetMacroHBITMAP(Macro macro, bool bSmallImage)
    {
        System.Drawing.Bitmap bmp = bSmallImage ? macro.SmallImageBitmap : macro.LargeImageBitmap;
        if (bmp != null)
        {
            try
            {
                return bmp.GetHbitmap();
            }
            catch (System.Exception)
            {
                // commonly fails if the image file is 32 bits per pixel.
            }
        }
        return System.IntPtr.Zero;
    }

    /// <summary>
    /// Skips exactly one mouse-up after a drag and then resets the flag, so the next click reaches
    /// the base handler as usual.
    /// </summary>
    protected override void OnMouseUp(MouseEventArgs e)
    {
        if (!mIgnoreMouseUp)
        {
            base.OnMouseUp(e);
        }
        mIgnoreMouseUp = false;
    }

    /// <summary>
    /// Looks for a DLL named after the CUI file in three places, in order. The first is beside the
    /// CUI file (menu.cuix gives menu.dll in the same folder). The second is the CustomIconPath
    /// preference, unless that is empty or ".". The third is HostServices.FindFile with the bare
    /// file name. The result is an empty string when HostServices is null, and otherwise whatever
    /// FindFile returns.
    /// </summary>
    private string getResourseFile(MenuMacro menuMacro)
    {
        CustomizationSection baseCui = ((MacroGroup)menuMacro.Parent).CustomizationSection;
        string strAssemblyFileName = Path.ChangeExtension(baseCui.CUIFileName, "dll");

        if (File.Exists(strAssemblyFileName))
            return strAssemblyFileName;

        //Read from the path defined in preference//
        string strFileName = Path.GetFileName(baseCui.CUIFileName);
        strFileName = Path.ChangeExtension(strFileName, "dll");
        var prefs = (Autodesk.AutoCAD.Interop.AcadPreferences)Autodesk.AutoCAD.ApplicationServices.Application.Preferences;
        if (!Util.IsEmpty(prefs.Files.CustomIconPath) && prefs.Files.CustomIconPath != ".")
        {
            strAssemblyFileName = Path.Combine(prefs.Files.CustomIconPath, strFileName);
            if (File.Exists(strAssemblyFileName))
                return strAssemblyFileName;
        }

        strAssemblyFileName = "";

        if (CustomizationSection.HostServices != null)
            strAssemblyFileName = CustomizationSection.HostServices.FindFile(strFileName);

        return strAssemblyFileName;
    }

    /// <summary>
    /// Only CommandList data is given the Move effect; any other data leaves the effect unchanged.
    /// </summary>
    void HandleDragOver(object sender, DragEventArgs e)
    {
        if (e.Data.GetDataPresent(typeof(CommandList)))
        {
            e.Effect = DragDropEffects.Move;
        }
    }

    void HandleDragEnter(object sender, DragEventArgs e)
    {
        if (e.Data.GetDataPresent(typeof(CommandList)))
        {
            e.Effect = DragDropEffects.Move;
        }
    }

    /// <summary>
    /// A dropped CommandList is passed whole to the parent's CommandDropped; any other data is
    /// ignored.
    /// </summary>
    void HandleDragDrop(object sender, DragEventArgs e)
    {
        System.Type t = typeof(CommandList);
        if (e.Data.GetDataPresent(t))
        {
            CommandList cl = (CommandList)e.Data.GetData(t);
            Parent.CommandDropped(cl);
        }
    }
}    
}
