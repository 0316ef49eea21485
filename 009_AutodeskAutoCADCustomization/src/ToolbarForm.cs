namespace Autodesk.AutoCAD.Customization
{
  using System.Drawing;
  using System.Windows.Forms;

  /// <summary>
  /// The toolbar preview of the Customize window: the items of the toolbar shown (Toolbar), left to right, as buttons
  /// with their images, drop-down lists for controls and narrow labels for separators; each can be dragged onto
  /// another (DragDropHelper). A clicked item is outlined and its node chosen in the tree, which shows its properties.
  /// </summary>
  public class ToolbarForm : Form
  {
    private Toolbar toolbar;

    public ToolbarForm()
    {
      FormBorderStyle = FormBorderStyle.FixedToolWindow;
      ShowInTaskbar = false;
    }

    /// <summary>The toolbar shown; setting it draws the preview again.</summary>
    public Toolbar Toolbar
    {
      get { return toolbar; }
      set
      {
        toolbar = value;
        Fill();
      }
    }

    public void setTitle(string title)
    {
      Text = title;
    }

    private void Fill()
    {
      SuspendLayout();
      Controls.Clear();
      int x = 0;
      Size size = MainForm.ScaledImageSize + new Size(8, 8);
      if (toolbar != null)
      {
        setTitle(toolbar.Name);
        foreach (ToolbarItemBase item in toolbar.ToolbarItems)
        {
          Control control;
          ToolbarButton button = item as ToolbarButton;
          ToolbarFlyout flyout = item as ToolbarFlyout;
          if (button != null && button.IsSeparator)
            control = new DragDropToolbarButtonSeparator(item) { Size = new Size(6, size.Height), BorderStyle = BorderStyle.Fixed3D };
          else if (item is ToolbarControl)
            control = new DragDropToolBarComboBox(item) { Width = 100 };
          else
          {
            MenuMacro macro = button?.MenuMacroReference;
            Bitmap image = macro != null ? BitmapCache.GetImage(macro.macro.SmallImage, macro.macro.LargeImage, MainForm.IsUsingSmallImage)
              : flyout != null ? BitmapCache.GetImage(flyout.SmallImage, flyout.LargeImage, MainForm.IsUsingSmallImage) : null;
            control = new DragDropToolBarButton(item) { Size = size, Image = image, FlatStyle = FlatStyle.Flat };
            if (image == null)
              control.Text = button?.Name ?? flyout?.FlyoutName;
          }
          control.AllowDrop = true;
          control.Location = new Point(x, 0);
          x += control.Width;
          Controls.Add(control);
        }
      }
      ClientSize = new Size(System.Math.Max(x, size.Width), size.Height);
      ResumeLayout();
    }

    /// <summary>Outlines the item clicked and chooses its node in the Customize window's tree.</summary>
    public void SelectButton(Control button, ToolbarItemBase item, bool select)
    {
      foreach (Control control in Controls)
        control.Invalidate();
      if (!select)
        return;
      Update();
      DragDropHelper.DrawSourceToolbarButtonBorder(button);
      MultiSelectTreeview tree = MainForm.mainTab.TreeViewControl.TreeView;
      TreeNode node = tree.FindTreeNodeTag(item);
      if (node != null)
        tree.SelectedNode = node;
    }
  }
}
