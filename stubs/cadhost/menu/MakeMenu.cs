// Makes the host stand-in's main customization file (cadhost.cuix beside this file) with the customization model's
// own save (009, AcCustomize): the menu group CADHOST with a few of the host's commands (Save also on Ctrl+S), a
// pull-down menu, a toolbar, a ribbon tab with a panel, and the workspace Drafting (the host's WSCURRENT) showing them. Not part of the build;
// to make the file again (after `dotnet build Quatania.slnx`):
//   mcs -r:bin/AcCustomize.dll -r:bin/cadhost.exe stubs/cadhost/menu/MakeMenu.cs -out:bin/MakeMenu.exe
//   MONO_IOMAP=all xvfb-run -a mono bin/MakeMenu.exe stubs/cadhost/menu/cadhost.cuix && rm bin/MakeMenu.exe
using System.IO;
using Autodesk.AutoCAD.Customization;

static class MakeMenu
{
	static MenuMacro Comando(CustomizationSection cs, string nome, string macro)
	{
		MenuMacro m = cs.CreateNewMenuMacro();
		m.macro.Name = nome;
		m.macro.Command = macro;
		return m;
	}

	static void Main(string[] args)
	{
		File.Delete(args[0]);
		CustomizationSection cs = new CustomizationSection((string)null, "CADHOST");
		MenuMacro select = Comando(cs, "Select", "^C^CSELECT");
		MenuMacro save = Comando(cs, "Save", "^C^CSAVE");
		MenuMacro customize = Comando(cs, "Customize", "^C^CCUI");
		MenuMacro list = Comando(cs, "List Package", "^C^Ccuixlist");

		cs.CreateShortcutKey(save, null);
		((MenuAccelerator)cs.CSection.MenuGroup.MenuRoot.AcceleratorRoot.MenuAccelerators[0]).KeyCombo = new AccelKeyCombo(AccelKeys.CTRL, "S", null);

		PopMenu file = cs.CreatePopMenu(true);
		file.Name = "File";
		foreach (MenuMacro m in new[] { select, save, customize })
			cs.CreatePopMenuItem(file, m, m.macro.Name, null);

		Toolbar standard = cs.CreateToolbar("Standard");
		foreach (MenuMacro m in new[] { select, save })
			cs.CreateToolbarButton(standard, m, m.macro.Name, null);

		RibbonRoot ribbon = cs.MenuGroup.RibbonRoot;
		RibbonPanelSource panel = new RibbonPanelSource(ribbon) { Name = "Customization", Text = "Customization" };
		ribbon.RibbonPanelSources.Add(panel);
		RibbonRow row = new RibbonRow();
		panel.Items.Add(row);
		foreach (MenuMacro m in new[] { customize, list })
			row.Items.Add(new RibbonCommandButton(row) { MacroID = m.ElementID, Text = m.macro.Name, ButtonStyle = RibbonButtonStyle.LargeWithText });
		RibbonTabSource home = new RibbonTabSource(ribbon) { Name = "Home", Text = "Home" };
		ribbon.RibbonTabSources.Add(home);
		home.Items.Add(new RibbonPanelSourceReference(home) { PanelId = panel.ElementID });

		Workspace drafting = cs.CreateWorkspace("Drafting");
		cs.AddWSPopToAllWorkspaces(file, cs);
		cs.AddWSToolbarToAllWorkspaces(standard, cs);
		WSRibbonTabSourceReference tab = WSRibbonTabSourceReference.Create(home);
		tab.SetParent(drafting.WorkspaceRibbonRoot);
		drafting.WorkspaceRibbonRoot.WorkspaceTabs.Add(tab);

		// the product's partial file (021), in the product folder
		cs.PartialCuiFiles.Add("cd-c.cuix");
		cs.SaveAs(args[0]);
	}
}
