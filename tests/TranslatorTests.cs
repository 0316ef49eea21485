/*
 * Writes a dictionary file beside the translator assembly and selects English through CD_LANGUAGE.
 * It then checks that a listed entry is translated and an unlisted one comes back unchanged.
 */
using System;
using System.IO;
using Quatania.CDTranslatorMgd;
using Xunit;

namespace Quatania.Tests
{
	public class TranslatorTests
	{
		[Fact]
		public void TrMsgTranslatesAnEntryAndKeepsTextWithout()
		{
			string dir = Path.GetDirectoryName(typeof(IDizionarioMgd).Assembly.Location);
			File.WriteAllText(Path.Combine(dir, "provaTr.en.dic"), "Strada\tRoad\n");
			Environment.SetEnvironmentVariable("CD_LANGUAGE", "en");
			try
			{
				IDizionarioMgd diz = IDizionarioFactoryMgd.getFactory().getDizionario("provaTr.dll");
				Assert.Equal("Road", diz.TrMsg("Strada"));
				Assert.Equal("Ferrovia", diz.TrMsg("Ferrovia"));
			}
			finally
			{
				// Cleared in finally so that later tests do not run with English selected.
				Environment.SetEnvironmentVariable("CD_LANGUAGE", null);
			}
		}
	}
}
