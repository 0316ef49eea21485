using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Quatania.Tests
{
	/// <summary>004's update highlights as the host starts them (bin/cadhost.exe after 004's example set-up), each test
	/// on a registry of its own: the host and the set-up run with HOME (HKCU) and MONO_REGISTRY_PATH (HKLM) in a
	/// temporary folder, deleted at the end.</summary>
	public class SeamlessTests : IDisposable
	{
		static readonly string Bin = Path.GetDirectoryName(new Uri(typeof(SeamlessTests).Assembly.CodeBase).LocalPath);
		static readonly string Example = Path.GetFullPath(Path.Combine(Bin, "..", "..", "004_AutodeskAutoCADAcSeamless", "example"));
		readonly string folder = Path.Combine(Path.GetTempPath(), "seamless-" + Guid.NewGuid().ToString("N"));

		public void Dispose()
		{
			if (Directory.Exists(folder))
				Directory.Delete(folder, true);
		}

		Process Start(string program, string arguments)
		{
			ProcessStartInfo psi = new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
			psi.EnvironmentVariables["HOME"] = folder;
			psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(folder, "machine");
			return Process.Start(psi);
		}

		void SetUp(string highlightsFile = "")
		{
			using (Process setup = Start("/bin/sh", $"\"{Path.Combine(Example, "setup.sh")}\" {highlightsFile}"))
				Assert.Contains("Update 3 installed", CadHost.Output(setup, 30));
		}

		/// <summary>The host started and ended with QUIT: its output.</summary>
		string Session()
		{
			using (Process host = Start("mono", $"\"{Path.Combine(Bin, "cadhost.exe")}\""))
			{
				host.StandardInput.Write("QUIT\n");
				host.StandardInput.Close();
				return CadHost.Output(host);
			}
		}

		/// <summary>A value of an HKCU key as Mono keeps it (null when absent), with its type.</summary>
		string Value(string key, string name, string type = "string")
		{
			string file = Path.Combine(folder, ".mono", "registry", "CurrentUser", key.ToLowerInvariant().Replace('\\', '/'), "values.xml");
			XElement value = XDocument.Load(file).Root.Elements("value").FirstOrDefault(v => (string)v.Attribute("name") == name);
			Assert.True(value == null || (string)value.Attribute("type") == type, name + " is not " + type);
			return value?.Value;
		}

		const string State = @"Software\Quatania\Update\cadhost", Profile = @"Software\Quatania\cadhost\Profiles\<<Unnamed Profile>>";

		[Fact]
		public void AProfileWithoutItsOwnRevisionTakesTheStoredOne()
		{
			SetUp();
			string profile = Path.Combine(folder, ".mono", "registry", "CurrentUser", Profile.ToLowerInvariant().Replace('\\', '/'));
			Directory.CreateDirectory(profile);
			File.WriteAllText(Path.Combine(profile, "values.xml"), "<values>\n</values>\n");
			string output = Session();
			Assert.Contains("  Previous Version:2 Current Version:3", output);
			Assert.Contains("Skipping HighlightItem - ID HL_SAVE", output);
		}

		[Fact]
		public void FirstStartShowsTheNewRevisionsHighlightsAndASecondKeepsThemWithNoNewUpdate()
		{
			SetUp();
			string first = Session();
			Assert.Contains("[Registry] ServicePack Name: \"cadhost Update 3\" Update Version: 3", first);
			Assert.Contains("  Previous Version:2 Current Version:3", first);
			Assert.Contains("Skipping HighlightItem - ID HL_SAVE | MMU_0002 | SAVE - Version 1", first);
			Assert.Contains("Adding HighlightItem - ID HL_LIST_PACKAGE | UIDU_0005 | CUIXLIST - Version 3", first);
			Assert.Contains("Adding HighlightItem - ID HL_PLOT | ID_PLOT | PLOT - Version 3", first);
			Assert.Contains("[Ribbon] New highlights available: True", first);
			Assert.Equal(new[] { "2", "3", "True" }, new[] { Value(State, "PreviousRevision"), Value(State, "CurrentRevision"), Value(State, "IsFirstUpdate") });
			Assert.Equal("3", Value(Profile, "CurrentRevision"));
			string lastUpdate = Value(State, "LastUpdate");
			Assert.NotNull(lastUpdate);
			// stored at QUIT
			Assert.NotNull(Value(State, "VisitedTabs", "bytearray"));

			// Same revision: the window (2, 3] is still the update's what's new, and no new update is recorded.
			string second = Session();
			Assert.Contains("  Previous Version:2 Current Version:3", second);
			Assert.Contains("Adding HighlightItem - ID HL_LIST_PACKAGE", second);
			Assert.Contains("[Ribbon] New highlights available: True", second);
			Assert.Equal(new[] { "2", "3", "True", lastUpdate }, new[] { Value(State, "PreviousRevision"), Value(State, "CurrentRevision"), Value(State, "IsFirstUpdate"), Value(State, "LastUpdate") });
		}

		/// <summary>A highlight file that does not parse gives no list (LoadXML swallows the error); one whose list holds
		/// a nil item takes the logged exception path. Either way the start goes on with no highlight, and the first
		/// update that found none closes its window.</summary>
		[Theory]
		[InlineData("<HighlightList><Items><HighlightItem>", null)]
		[InlineData("<HighlightList xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance'><Items><HighlightItem xsi:nil='true'/></Items></HighlightList>", "  HighlightFeaturedUpdates exception: System.NullReferenceException")]
		public void BrokenHighlightFileShowsNothingAndClosesTheWindow(string content, string logged)
		{
			Directory.CreateDirectory(folder);
			string broken = Path.Combine(folder, "broken.xml");
			File.WriteAllText(broken, content);
			SetUp($"\"{broken}\"");
			string output = Session();
			Assert.Contains("    cadhost Update 3 PrevVer2 CurrVer3", output);
			Assert.DoesNotContain("HighlightItem", output);
			if (logged != null)
				Assert.Contains(logged, output);
			Assert.Contains("[Ribbon] New highlights available: False", output);
			Assert.Contains("Command: QUIT", output);
			Assert.Equal(new[] { "3", "3", "False" }, new[] { Value(State, "PreviousRevision"), Value(State, "CurrentRevision"), Value(State, "IsFirstUpdate") });
		}
	}
}
