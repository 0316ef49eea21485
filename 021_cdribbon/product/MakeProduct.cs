// Makes the product files that CDRIBBON (021) reads from the product folder, beside this file, with the customization
// model's own save (009, AcCustomize): cd-c.cuix, the product's partial customization file (the pop menu Civil Design
// with the product's commands as 016 registers them, their macros and their images in the package), and
// CD_ribbon_template.cuix, the tabs whose panels hold rows of buttons and a split button naming those commands, with
// the blank images of bitmap/. Not part of the build; to make the files again (after `dotnet build Quatania.slnx`):
//   mcs -r:bin/AcCustomize.dll -r:bin/cadhost.exe -r:WindowsBase -r:System.Drawing 021_cdribbon/product/MakeProduct.cs -out:bin/MakeProduct.exe
//   MONO_IOMAP=all xvfb-run -a mono bin/MakeProduct.exe 021_cdribbon/product && rm bin/MakeProduct.exe
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Autodesk.AutoCAD.Customization;

static class MakeProduct
{
	// command, name, tab, panel (null: in the panel's split button)
	static readonly string[][] Comandi =
	{
		new[] { "CDEDIT", "Proprietà tracciato", "Tracciato", "Asse" },
		new[] { "CALCROT", "Rotazioni e allargamenti", "Tracciato", "Asse" },
		new[] { "PROFS", "Profilo di progetto", "Tracciato", "Asse" },
		new[] { "CDSETROAD", "Normative stradali", "Tracciato", null },
		new[] { "CDSETRAIL", "Normative ferroviarie", "Tracciato", null },
		new[] { "CDSEZPEDIT", "Sezioni tipo", "Tracciato", "Sezioni" },
		new[] { "GEEXP", "Esporta in Google Earth", "Rilievo", "Google Earth" },
		new[] { "GEIMP", "Importa da Google Earth", "Rilievo", "Google Earth" },
		new[] { "CDEXIF", "Posizione di una foto", "Rilievo", "Google Earth" },
		new[] { "PCLE", "Nuvola di punti", "Rilievo", "Nuvole di punti" },
		new[] { "PCLS", "Selezioni della nuvola", "Rilievo", "Nuvole di punti" },
		new[] { "PCLT", "Superfici della nuvola", "Rilievo", "Nuvole di punti" },
		new[] { "ZFGEO", "Georeferenzia scansione", "Rilievo", "Nuvole di punti" },
		new[] { "ZFPIC", "Punti da immagine", "Rilievo", "Nuvole di punti" },
		new[] { "CDRIBBON", "Aggiorna barra multifunzione", "Rilievo", "Nuvole di punti" },
	};

	static MenuMacro Comando(CustomizationSection cs, string[] c, bool immagini)
	{
		MenuMacro m = cs.CreateNewMenuMacro();
		m.macro.Name = c[1];
		m.macro.Command = "^C^C" + c[0];
		if (immagini)
		{
			m.macro.SmallImage = c[0].ToLower() + "_16.bmp";
			m.macro.LargeImage = c[0].ToLower() + "_32.bmp";
		}
		return m;
	}

	static void Immagine(string file, int lato)
	{
		using (Bitmap b = new Bitmap(lato, lato))
			b.Save(file, ImageFormat.Bmp);
	}

	static void Main(string[] args)
	{
		string dir = args[0];
		string cdc = Path.Combine(dir, "cd-c.cuix"), modello = Path.Combine(dir, "CD_ribbon_template.cuix");
		File.Delete(cdc);
		File.Delete(modello);

		CustomizationSection cs = new CustomizationSection((string)null, "CD-C");
		PopMenu menu = cs.CreatePopMenu(true);
		menu.Name = "Civil Design";
		foreach (string[] c in Comandi)
			cs.CreatePopMenuItem(menu, Comando(cs, c, true), c[1], null);
		cs.SaveAs(cdc);
		using (MenuPackage p = new MenuPackage())
		{
			p.OpenPackageForWrite(cdc);
			foreach (string[] c in Comandi)
				foreach (int lato in new[] { 16, 32 })
				{
					string f = Path.Combine(Path.GetTempPath(), c[0].ToLower() + "_" + lato + ".bmp");
					Immagine(f, lato);
					using (Stream s = p.CreatePartStream(Path.GetFileName(f)))
					using (FileStream i = File.OpenRead(f))
						i.CopyTo(s);
					File.Delete(f);
				}
		}

		CustomizationSection t = new CustomizationSection((string)null, "CD_RIBBON_TEMPLATE");
		RibbonRoot ribbon = t.MenuGroup.RibbonRoot;
		Dictionary<string, RibbonTabSource> schede = new Dictionary<string, RibbonTabSource>();
		Dictionary<string, RibbonRow> righe = new Dictionary<string, RibbonRow>();
		RibbonSplitButton normative = null;
		foreach (string[] c in Comandi)
		{
			MenuMacro m = Comando(t, c, false);
			RibbonTabSource scheda;
			if (!schede.TryGetValue(c[2], out scheda))
			{
				schede[c[2]] = scheda = new RibbonTabSource(ribbon) { Name = c[2], Text = c[2] };
				ribbon.RibbonTabSources.Add(scheda);
			}
			string nomePanel = c[3] ?? "Asse";
			RibbonRow riga;
			if (!righe.TryGetValue(nomePanel, out riga))
			{
				RibbonPanelSource panel = new RibbonPanelSource(ribbon) { Name = nomePanel, Text = nomePanel };
				ribbon.RibbonPanelSources.Add(panel);
				panel.Items.Add(righe[nomePanel] = riga = new RibbonRow());
				scheda.Items.Add(new RibbonPanelSourceReference(scheda) { PanelId = panel.ElementID });
			}
			if (c[3] == null)
			{
				if (normative == null)
				{
					normative = new RibbonSplitButton(riga) { Text = "Normative", ButtonStyle = RibbonButtonStyle.LargeWithText, SmallImage = "normative_16.bmp", LargeImage = "normative_32.bmp" };
					riga.Items.Add(normative);
				}
				normative.Items.Add(new RibbonCommandButton(normative) { MacroID = m.ElementID, ButtonStyle = RibbonButtonStyle.SmallWithText });
			}
			else
				riga.Items.Add(new RibbonCommandButton(riga) { MacroID = m.ElementID, ButtonStyle = c[2] == "Tracciato" ? RibbonButtonStyle.LargeWithText : RibbonButtonStyle.SmallWithText });
		}
		t.SaveAs(modello);

		Directory.CreateDirectory(Path.Combine(dir, "bitmap"));
		Immagine(Path.Combine(dir, "bitmap", "normative_16.bmp"), 16);
		Immagine(Path.Combine(dir, "bitmap", "normative_32.bmp"), 32);
	}
}
