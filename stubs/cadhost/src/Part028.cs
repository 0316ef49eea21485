// The road-design product's own objects in the drawing (alignments, profiles, title blocks…, kept by the
// engine stand-in in stubs/engine): an entity kind whose one field holds the object's engine data (XML),
// refreshed from the engine when the drawing is written.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.AutoCAD.DatabaseServices
{
	public partial class CDOggetto : Entity
	{
		public string Dati { get; set; } = "";
		/// <summary>Set by the engine's host module: the object's current engine data (null: keep Dati).</summary>
		public static Func<CDOggetto, string> Aggiorna;
		internal override IEnumerable<string> Campi() => base.Campi().Concat(new[] { (Aggiorna == null ? null : Aggiorna(this)) ?? Dati });
		internal override void Leggi(Queue<string> f) { base.Leggi(f); Dati = f.Dequeue(); }
	}
}
