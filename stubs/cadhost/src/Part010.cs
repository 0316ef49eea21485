// The host side of the native stand-ins in stubs/native (GestioneDbAcad.arx, GestSistCoordinate.dll),
// which call these methods by name through the runtime (see stubs/native/host.h):
// SelezionaEntita stands in for the host module's entity selection used by 010 ge_exp: the user types the
// ids of the entities (or ALL for the model space) and it returns, in memory the caller frees with
// Marshal.FreeCoTaskMem, nine (count, array) pairs of 64-byte point records (x, y, z, vertex number,
// transparency, blue, green, red, layer, text) for points, lines (two records each), 2D, light-weight
// and 3D polylines (one record a vertex, vertex 0 starting each; a closed one repeats its first vertex),
// 3D faces (four records), texts, mtexts and block references (text: the NOME, CODICE and DESC attributes
// joined by \P, or the block name). A layer missing from the layer table counts as colour 7.
// Chiedi prompts for one typed line for the coordinate-system picker.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

namespace CadHost
{
	public static class Part010
	{
		[StructLayout(LayoutKind.Sequential)]
		private struct Punto
		{
			public double X, Y, Z;
			public int NVert, Trasparenza, Blu, Verde, Rosso;
			public IntPtr Layer, Testo;
		}

		public static string Chiedi(string messaggio)
		{
			PromptResult r = Application.DocumentManager.MdiActiveDocument.Editor.GetString(new PromptStringOptions(messaggio) { AllowSpaces = true });
			return r.Status == PromptStatus.OK ? r.StringResult : null;
		}

		public static IntPtr SelezionaEntita()
		{
			Database db = HostApplicationServices.WorkingDatabase;
			string riga = Chiedi("Select objects (ids or ALL): ");
			if (string.IsNullOrEmpty(riga)) return IntPtr.Zero;
			IEnumerable<ObjectId> ids = riga.Equals("ALL", StringComparison.OrdinalIgnoreCase)
				? ((BlockTableRecord)((BlockTable)db.BlockTableId.Oggetto)[BlockTableRecord.ModelSpace].Oggetto).Cast<ObjectId>()
				: riga.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => new ObjectId(new IntPtr(long.Parse(s))));
			List<Punto>[] gruppi = Enumerable.Range(0, 9).Select(i => new List<Punto>()).ToArray();
			foreach (Entity e in ids.Select(id => id.Oggetto).OfType<Entity>())
			{
				Action<int, IEnumerable<Point3d>, string> agg = (g, punti, testo) =>
					gruppi[g].AddRange(punti.Select((p, i) => NuovoPunto(db, e, p, i, testo)));
				if (e is DBPoint) agg(0, new[] { ((DBPoint)e).Position }, "");
				else if (e is Line) agg(1, new[] { ((Line)e).StartPoint, ((Line)e).EndPoint }, "");
				else if (e is PolylineBase)
				{
					PolylineBase pl = (PolylineBase)e;
					agg(e is Polyline2d ? 2 : e is Polyline ? 3 : 4, pl.Closed ? pl.Vertici.Concat(pl.Vertici.Take(1)) : pl.Vertici, "");
				}
				else if (e is Face) agg(5, Enumerable.Range(0, 4).Select(i => ((Face)e).GetVertexAt((short)i)), "");
				else if (e is DBText) agg(6, new[] { ((DBText)e).Position }, ((DBText)e).TextString);
				else if (e is MText) agg(7, new[] { ((MText)e).Location }, ((MText)e).Contents);
				else if (e is BlockReference)
				{
					BlockReference br = (BlockReference)e;
					List<AttributeReference> attributi = br.AttributeCollection.Id.Select(a => a.Oggetto).OfType<AttributeReference>().ToList();
					agg(8, new[] { br.Position }, attributi.Any(a => a.Tag == "NOME")
						? string.Join("\\P", new[] { "NOME", "CODICE", "DESC" }.Select(t => attributi.FirstOrDefault(a => a.Tag == t)?.TextString ?? ""))
						: br.Name);
				}
			}
			int dim = Marshal.SizeOf(typeof(Punto));
			IntPtr blocco = Marshal.AllocCoTaskMem(9 * 2 * IntPtr.Size);
			for (int g = 0; g < 9; g++)
			{
				IntPtr arr = Marshal.AllocCoTaskMem(Math.Max(1, gruppi[g].Count) * dim);
				for (int i = 0; i < gruppi[g].Count; i++)
					Marshal.StructureToPtr(gruppi[g][i], new IntPtr(arr.ToInt64() + i * dim), false);
				Marshal.WriteInt32(blocco, g * 2 * IntPtr.Size, gruppi[g].Count);
				Marshal.WriteIntPtr(blocco, (g * 2 + 1) * IntPtr.Size, arr);
			}
			return blocco;
		}

		private static Punto NuovoPunto(Database db, Entity e, Point3d p, int vertice, string testo)
		{
			int aci = e.ColorIndex;
			LayerTable lt = (LayerTable)db.LayerTableId.Oggetto;
			if (aci == 256) aci = lt.Has(e.Layer) ? ((LayerTableRecord)lt[e.Layer].Oggetto).Color.ColorIndex : 7;
			int rgb = EntityColor.LookUpRgb((byte)(aci == 0 ? 7 : aci));
			return new Punto
			{
				X = p.X, Y = p.Y, Z = p.Z, NVert = vertice, Trasparenza = 255,
				Blu = rgb & 0xFF, Verde = (rgb >> 8) & 0xFF, Rosso = (rgb >> 16) & 0xFF,
				Layer = Marshal.StringToCoTaskMemAnsi(e.Layer), Testo = Marshal.StringToCoTaskMemAnsi(testo)
			};
		}
	}
}
