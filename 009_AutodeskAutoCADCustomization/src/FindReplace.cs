namespace Autodesk.AutoCAD.Customization
{
  using System;
  using System.Windows.Forms;

  /// <summary>
  /// The Find and Replace dialog of the Customize window (one open at a time, Instance). It holds what to find, what
  /// to put in its place, the case rule and the files searched; its buttons ask FindReplaceInterface, through
  /// EventHandler, for the next hit (or, for a command, the next place it is used), a replacement or all of them, and
  /// a changed search asks it to start over. Closing it gives the Customize window back its input.
  /// </summary>
  public class FindReplace : Form
  {
    public enum RestrictTo { All, Main, Enterprise, Partial }

    public enum Action { FindNext, FindCommand, Replace, ReplaceAll, Restart }

    public delegate void FindReplaceEventHandler(object dlg, Action action);

    public event FindReplaceEventHandler EventHandler;

    /// <summary>The open dialog, or null.</summary>
    public static FindReplace Instance { get; private set; }

    private readonly TextBox findBox = new TextBox { Width = 260 };
    private readonly TextBox replaceBox = new TextBox { Width = 260 };
    private readonly CheckBox ignoreCaseBox = new CheckBox { Text = "Ignore case", Checked = true, AutoSize = true };
    private readonly ComboBox restrictBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 160 };
    private readonly Button findButton = new Button { Text = "Find Next", AutoSize = true };
    private readonly Button replaceButton = new Button { Text = "Replace", AutoSize = true, Enabled = false };
    private readonly Button replaceAllButton = new Button { Text = "Replace All", AutoSize = true };
    private readonly Label info = new Label { AutoSize = true, MaximumSize = new System.Drawing.Size(420, 0) };
    /// <summary>The command whose uses the dialog steps through, until the text is changed.</summary>
    private string commandName;

    public FindReplace(bool replace, string name, bool restrictToEnabled, bool readOnly)
    {
      Text = replace ? "Replace" : "Find";
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = MinimizeBox = false;
      ShowInTaskbar = false;
      AutoSize = true;
      AutoSizeMode = AutoSizeMode.GrowAndShrink;
      commandName = name;
      findBox.Text = name ?? "";
      restrictBox.Items.AddRange(new object[] { RestrictTo.All, RestrictTo.Main, RestrictTo.Enterprise, RestrictTo.Partial });
      restrictBox.SelectedItem = RestrictTo.All;
      restrictBox.Enabled = restrictToEnabled;
      replaceAllButton.Enabled = !readOnly;
      Button close = new Button { Text = "Close", AutoSize = true, DialogResult = DialogResult.Cancel };

      TableLayoutPanel layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill, Padding = new Padding(8) };
      layout.Controls.Add(new Label { Text = "Find what:", AutoSize = true, Anchor = AnchorStyles.Left });
      layout.Controls.Add(findBox);
      if (replace)
      {
        layout.Controls.Add(new Label { Text = "Replace with:", AutoSize = true, Anchor = AnchorStyles.Left });
        layout.Controls.Add(replaceBox);
      }
      layout.Controls.Add(new Label { Text = "Look in:", AutoSize = true, Anchor = AnchorStyles.Left });
      layout.Controls.Add(restrictBox);
      layout.Controls.Add(ignoreCaseBox);
      FlowLayoutPanel buttons = new FlowLayoutPanel { AutoSize = true };
      buttons.Controls.Add(findButton);
      if (replace)
      {
        buttons.Controls.Add(replaceButton);
        buttons.Controls.Add(replaceAllButton);
      }
      buttons.Controls.Add(close);
      layout.Controls.Add(buttons);
      layout.Controls.Add(info);
      layout.SetColumnSpan(info, 2);
      Controls.Add(layout);
      AcceptButton = findButton;
      CancelButton = close;

      findButton.Click += (s, e) => Raise(commandName != null ? Action.FindCommand : Action.FindNext);
      replaceButton.Click += (s, e) => Raise(Action.Replace);
      replaceAllButton.Click += (s, e) => Raise(Action.ReplaceAll);
      close.Click += (s, e) => Close();
      findBox.TextChanged += (s, e) =>
      {
        commandName = null;
        Raise(Action.Restart);
      };
      ignoreCaseBox.CheckedChanged += (s, e) => Raise(Action.Restart);
      restrictBox.SelectedIndexChanged += (s, e) => Raise(Action.Restart);
      Instance = this;
    }

    private void Raise(Action action)
    {
      if (action != Action.Restart && action != Action.FindCommand && FindText.Length == 0)
        return;
      EventHandler?.Invoke(this, action);
    }

    /// <summary>The text to find; in lower case when the case is ignored, as the searches compare it.</summary>
    public string FindText => IgnoreCase ? findBox.Text.ToLower() : findBox.Text;

    public string ReplaceText => replaceBox.Text;

    public bool IgnoreCase => ignoreCaseBox.Checked;

    public RestrictTo RestrictToCui => (RestrictTo)restrictBox.SelectedItem;

    public void showInfo(string text)
    {
      info.Text = text;
    }

    /// <summary>Whether the hit shown may be replaced.</summary>
    public void allowReplace(bool allow)
    {
      replaceButton.Enabled = allow && replaceAllButton.Enabled;
    }

    protected override void OnFormClosed(FormClosedEventArgs e)
    {
      Instance = null;
      MainForm.mainTab.Enabled = true;
      base.OnFormClosed(e);
    }
  }
}
