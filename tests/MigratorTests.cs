using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using CustomMigrator;
using Microsoft.Win32;
using Xunit;

namespace Quatania.Tests
{
	/// <summary>The example of 005 (005_CustomMigrator/example) made by its own script in a temporary folder, once for the
	/// tests: Mono keeps the registry keys it has read, so the script must not rewrite them afterwards.</summary>
	public class MigratorExample : IDisposable
	{
		public readonly string Folder = Path.Combine(Path.GetTempPath(), "migrate-" + Guid.NewGuid().ToString("N"));

		public MigratorExample()
		{
			Assert.Equal(0, MigratorTests.Run("/bin/sh", "setup.sh " + Folder, out _));
		}

		public void Dispose()
		{
			Directory.Delete(Folder, true);
		}
	}

	/// <summary>005's migration utility (CustomMigrator.exe, run as a user runs it) on its example.</summary>
	public class MigratorTests : IClassFixture<MigratorExample>
	{
		static readonly string Example = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(new Uri(typeof(MigratorTests).Assembly.CodeBase).LocalPath), "..", "..", "005_CustomMigrator", "example"));
		const string Source = @"Software\Example\Cad\R16.2\CAD-07", Destination = @"Software\Example\Cad\R17.1\CAD-09";
		readonly string folder;

		public MigratorTests(MigratorExample example)
		{
			folder = example.Folder;
		}

		/// <summary>Runs a program in the example's folder; its exit code, and its output in output.</summary>
		internal static int Run(string program, string arguments, out string output)
		{
			Process process = Process.Start(new ProcessStartInfo(program, arguments) { WorkingDirectory = Example, UseShellExecute = false, RedirectStandardOutput = true });
			output = process.StandardOutput.ReadToEnd();
			Assert.True(process.WaitForExit(60000), program + " did not end");
			return process.ExitCode;
		}

		/// <summary>The utility in its own process, which writes the registry back when it ends.</summary>
		static int Migrate(string instructions, string log, out string output)
		{
			string exe = typeof(Migrator).Assembly.Location;
			return Run("mono", $"\"{exe}\" \"{instructions}\" \"{Source}\" \"{Destination}\" \"{log}\"", out output);
		}

		[Fact]
		public void ExampleProfileMigratesByEachRuleKindWithItsSupportFiles()
		{
			string log = Path.Combine(folder, "log.xml");
			Assert.Equal(0, Migrate(Path.Combine(Example, "migrate.xml"), log, out _));

			using (RegistryKey general = Registry.CurrentUser.OpenSubKey(Destination + @"\Profiles\<<Unnamed Profile>>\General"))
			{
				Assert.Equal("Metric", general.GetValue("Units"));  // MIGRATE: differs from the installed profile's default
				Assert.Equal(folder + "/src/local/Drawings/site.dwg", general.GetValue("LastDrawing"));  // COPY: kept though it names a source folder
				Assert.Equal(12, general.GetValue("DefaultFormatForSave"));  // an old save format becomes one the destination saves
				Assert.Equal(5, general.GetValue("GridStep"));  // no rule: a number is copied
				Assert.Null(general.GetValue("PrinterStyleSheetDir"));  // MIGRATE of the source's default folder: the destination's own stands
			}
			Assert.Null(Registry.CurrentUser.OpenSubKey(Destination + @"\Profiles\<<Unnamed Profile>>\Drawing Window"));  // IGNORE
			using (RegistryKey palettes = Registry.CurrentUser.OpenSubKey(Destination + @"\Profiles\<<Unnamed Profile>>\Palettes"))
				Assert.Equal(new object[] { 300, "Left" }, new[] { palettes.GetValue("Width"), palettes.GetValue("Dock") });  // COPY of a key: its values as they are
			Assert.NotNull(Registry.CurrentUser.OpenSubKey(Destination + @"\Profiles\<<Cad 2009 Unnamed Profile>>\General"));  // the installed profile, kept

			Assert.True(File.Exists(folder + "/dst/roaming/Plot Styles/roads.ctb"));
			Assert.True(File.Exists(folder + "/dst/local/Template/road.dwt"));
			string pc3 = folder + "/src/custom/plotters/Cad 2009 PC3 Files/";
			Assert.True(File.Exists(pc3 + "A3 inkjet.pc3"));
			Assert.Contains("TargetPath=" + folder + "/dst/install/AddPlWiz.exe", File.ReadAllLines(pc3 + "Add-A-Plotter Wizard.lnk"));

			XElement[] entries = XDocument.Load(log).Descendants("Entry").ToArray();
			Assert.Equal(3, entries.Count(e => e.Attribute("Category").Value == "DESC_FileCopy"));
			Assert.Contains(entries, e => e.Attribute("Category").Value == "DESC_DetailInfo" && e.Value == "Units: Metric (in Cad 2009)");
		}

		[Fact]
		public void InstructionFileWithSyntaxErrorIsReported()
		{
			string bad = Path.Combine(folder, "bad.xml"), log = Path.Combine(folder, "bad-log.xml");
			File.WriteAllText(bad, File.ReadAllText(Path.Combine(Example, "migrate.xml")).Replace("</Migration>", ""));
			Assert.Equal(1, Migrate(bad, log, out string output));
			Assert.StartsWith("Syntax error in the instruction file " + bad + ": There is an error in XML document", output);
			XElement entry = Assert.Single(XDocument.Load(log).Descendants("Entry"));
			Assert.Equal("DESC_Error", entry.Attribute("Category").Value);
			Assert.StartsWith("Syntax error in the instruction file " + bad + ": There is an error in XML document", entry.Value);
		}
	}
}
