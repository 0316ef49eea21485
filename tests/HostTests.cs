/*
 * Exercises the CAD factory's point, entity, layer and block utilities inside a running host, plus
 * one test that starts cadhost.exe as its own process and types a script into it. The in-process
 * tests answer prompts by queuing text with SendStringToExecute before the call that prompts. They
 * check results by opening the returned ids through Apri in a read transaction.
 */
using System.Diagnostics;
using System.IO;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Quatania.CADFactoryMgd;
using Quatania.CADInterfaceMgd;
using Quatania.ProjectManager;
using Xunit;

namespace Quatania.Tests
{
	public class HostTests
	{
		/// <summary>
		/// Shared by every test and by ProvaLinea; all points and ids come from it.
		/// </summary>
		static readonly CADFactoryClass F = CADFactoryClass.GetFactory(CadType.Autocad);
		static Database Db => Application.DocumentManager.MdiActiveDocument.Database;

		static IPoint3DMgd P(double x, double y, double z)
		{
			// Points are made by the factory and filled field by field through the interface's x,
			// y and z.
			IPoint3DMgd p = F.GetNewCADPoint3D();
			p.x = x; p.y = y; p.z = z;
			return p;
		}

		static T Apri<T>(IObjectIdMgd id) where T : DBObject
		{
			// The ObjectId is rebuilt from the unmanaged pointer the id wraps, and the object is
			// opened for reading only.
			using (Transaction tr = Db.TransactionManager.StartTransaction())
				return (T)tr.GetObject(new ObjectId(id.ToUnmanagedPtr()), OpenMode.ForRead);
		}

		/// <summary>Typed into the host as a user does: picks a point, then draws a line from it.</summary>
		[CommandMethod("PROVALINEA")]
		public static void ProvaLinea()
		{
			IPoint3DMgd p = F.GetNewCADPoint3D();
			// GetPoint returns 1 when a point was entered and fills p; only then is a line drawn
			// from the origin to p on layer STRADA.
			if (F.GetGeneralUtils().GetPoint(null, "Punto: ", p) == 1)
				F.GetEntityUtils().DrawLine(P(0, 0, 0), p, "STRADA", "", 1, 0);
		}

		[Fact]
		public void TypedCommandRunsItsMethodAndItsPromptReadsTheNextLine()
		{
			string dir = Path.GetDirectoryName(typeof(HostTests).Assembly.Location);
			ProcessStartInfo psi = new ProcessStartInfo("mono", Path.Combine(dir, "cadhost.exe"))
			{ UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
			using (Process host = Process.Start(psi))
			{
				// The host reads each line as input: PROVALINEA runs ProvaLinea, "3,4" answers its
				// prompt, NONCE is an unknown command, and QUIT ends the host.
				host.StandardInput.Write("PROVALINEA\n3,4\nNONCE\nQUIT\n");
				host.StandardInput.Close();
				string output = CadHost.Output(host);
				// The host prints each added entity as a tab-separated line, so this pattern
				// checks the type, layer and both endpoints, with z filled in as 0.
				Assert.Matches(@"added\t\d+\tLine\t\d+\t0\tSTRADA\t1\tByLayer\t0,0,0\t3,4,0", output);
				Assert.Contains("Unknown command \"NONCE\".", output);
			}
		}

		/// <summary>
		/// Set by Segna, which InvokeMethod reaches only through its assembly file name and full
		/// method name.
		/// </summary>
		public static bool Chiamato;
		public static void Segna() { Chiamato = true; }

		[Fact]
		public void InvokeMethodRunsTheMethodOfAnAssemblyBesideIt()
		{
			// The project manager is set up before InvokeMethod is used.
			CDProjectManager.inizializza(System.IntPtr.Zero);
			CDProjectManager.InvokeMethod("Quatania.Tests.dll", "Quatania.Tests.HostTests.Segna");
			Assert.True(Chiamato);
		}

		[Fact]
		public void GetPointFillsTheTypedPointAndAnEmptyAnswerGivesNothing()
		{
			IPoint3DMgd p = F.GetNewCADPoint3D();
			// Queued before GetPoint prompts, so the prompt reads this line; all three coordinates
			// are taken as typed.
			Application.DocumentManager.MdiActiveDocument.SendStringToExecute("1.5,-2,7\n", false, false, false);
			Assert.Equal(1, F.GetGeneralUtils().GetPoint(null, "Punto: ", p));
			Assert.Equal(new[] { 1.5, -2, 7 }, new[] { p.x, p.y, p.z });
			// An empty answer makes GetPoint return 0.
			Application.DocumentManager.MdiActiveDocument.SendStringToExecute("\n", false, false, false);
			Assert.Equal(0, F.GetGeneralUtils().GetPoint(null, "Punto: ", P(0, 0, 0)));
		}

		[Fact]
		public void DrawLinePutsALineOnTheLayerAddingTheLayer()
		{
			// DrawLine creates layer ASSE, so FindLayer finds it afterwards.
			Line l = Apri<Line>(F.GetEntityUtils().DrawLine(P(1, 2, 0), P(5, 6, 0), "ASSE", "", 3, 0));
			Assert.Equal("ASSE", l.Layer);
			Assert.Equal(6, l.EndPoint.Y);
			Assert.True(F.GetLayerUtils().FindLayer("ASSE"));
		}

		[Fact]
		public void Create3DpolyOnCurrentLayerForAnEmptyName()
		{
			System.Collections.ArrayList punti = new System.Collections.ArrayList { P(0, 0, 1), P(10, 0, 2), P(10, 10, 3) };
			// An empty layer name puts the polyline on layer "0".
			Polyline3d p = Apri<Polyline3d>(F.GetEntityUtils().Create3Dpoly(punti, 5, "", 1, "", System.IntPtr.Zero, System.IntPtr.Zero, System.IntPtr.Zero, null));
			Assert.True(p.Closed);
			Assert.Equal("0", p.Layer);
		}

		[Fact]
		public void AddBlockCDPUNTOInsertsThePointBlockWithItsAttributes()
		{
			IObjectIdMgd id = F.GetNewCADObjectId();
			// Returns 1 and fills id with the inserted CDPUNTO block.
			Assert.Equal(1, F.GetEntityUtils().addBlockCDPUNTO(P(3, 4, 12.3456), "PUNTI", 2.0, "a", "P1", "C", "pozzo", id, 2));
			BlockReference br = Apri<BlockReference>(id);
			Assert.Equal("CDPUNTO", br.Name);
			Assert.True(F.GetBlockUtils().setBlockAttrText(id, "NOME", "P2"));
			// A tag the block lacks gives false.
			Assert.False(F.GetBlockUtils().setBlockAttrText(id, "NESSUNO", "x"));
		}

		[Fact]
		public void SelectEntReadsAnIdAndEraseObjectErasesItOnce()
		{
			IObjectIdMgd linea = F.GetEntityUtils().DrawLine(P(0, 0, 0), P(1, 1, 0), "", "", 256, 0);
			IObjectIdMgd scelta = F.GetNewCADObjectId();
			IPoint3DMgd punto = F.GetNewCADPoint3D();
			// The first line, 999999, is not taken as the selection, and the prompt reads the next
			// line: the line's id followed by a pick point.
			Application.DocumentManager.MdiActiveDocument.SendStringToExecute("999999\n" + linea.asInt64() + " 0.5,0.5\n", false, false, false);
			Assert.Equal(1, F.GetEntityUtils().selectEnt("Entita: ", scelta, punto));
			Assert.Equal(linea.asInt64(), scelta.asInt64());
			Assert.Equal(0.5, punto.x);
			Assert.Equal(1, F.GetEntityUtils().EraseObject(scelta));
			// Erasing the same id a second time returns 0.
			Assert.Equal(0, F.GetEntityUtils().EraseObject(scelta));
		}
	}
}
