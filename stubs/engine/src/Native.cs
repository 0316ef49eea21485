// Stand-in for the native road-design engine's C++ classes that 028 CDGeomMgd holds by pointer.
// Each struct carries only a handle to its managed stand-in object (CDEngine.EngObj); the static
// factories and the one instance call (CNorma::getCopia) are those 028 makes.
using System;
using CDEngine;

public unsafe struct ICDObject { public IntPtr h; public static ICDObject* factory() { return (ICDObject*)Engine.Ptr(new EngObj(Engine.OT_SEZIONETIPO, 0)); } }
public unsafe struct ICDObject_Group { public IntPtr h; public static ICDObject_Group* factory(int type) { return (ICDObject_Group*)Engine.Ptr(new EngObj(Engine.OT_GROUP, type)); } }
public struct ICDObject_GroupMember { public IntPtr h; }
public struct ICBitDato { public IntPtr h; }
public struct ICParametri { public IntPtr h; }
public unsafe struct ICGestioneOggetto { public IntPtr h; public static ICGestioneOggetto* getGestioneOggetto() { return (ICGestioneOggetto*)Engine.Ptr(new EngObj(Engine.OT_GESTIONEOGGETTO, 4)); } }
public struct ICPROFILO_STRADALE_I { public IntPtr h; }
public struct ICVertice { public IntPtr h; }
public unsafe struct IDataPointFactory { public IntPtr h; public static SERIE_Namespace.ICDataPoint* factory() { return (SERIE_Namespace.ICDataPoint*)Engine.Ptr(new EngObj(Engine.OT_DATAPOINT, 0)); } }
public struct ICSezioneTipo { public IntPtr h; }
public struct ICSezioneTipoAmbiente { public IntPtr h; }
public struct ICSezioneTipoBlocco { public IntPtr h; }
public struct puntivelocita { public IntPtr h; }
public struct ICSegmentoTr { public IntPtr h; }
public struct ICTRACCIATO { public IntPtr h; }

namespace DATOVIEWPROPERTY
{
	public struct ICCombo { public IntPtr h; }
	public struct ICImage { public IntPtr h; }
	public struct ICRange { public IntPtr h; }
	public struct ICText { public IntPtr h; }
}
namespace NORME_NAMESPACE
{
	public unsafe struct CNorma
	{
		public IntPtr h;
		public static CNorma* factory(int type, int flag) { return (CNorma*)Engine.Ptr(Engine.Norma(type)); }
		public CNorma* getCopia() { return (CNorma*)Engine.Ptr(Engine.Of(h).Copia()); }
	}
}
namespace SERIE_Namespace
{
	public struct ICDataPoint { public IntPtr h; }
	public struct ICProcedure { public IntPtr h; }
	public unsafe struct ICSerie { public IntPtr h; public static ICSerie* factory(int tipo, int colore, int linea) { EngObj s = new EngObj(Engine.OT_SERIE, tipo); s.Set(2, new Val { tipo = 2, intero = colore }); s.Set(3, new Val { tipo = 2, intero = linea }); return (ICSerie*)Engine.Ptr(s); } }
	public unsafe struct IProcedureFactory { public IntPtr h; public static ICProcedure* factory(int codice, int flag) { EngObj p = new EngObj(Engine.OT_PROCEDURE, codice); p.Set(1, new Val { tipo = 2, intero = codice }); return (ICProcedure*)Engine.Ptr(p); } }
}
namespace ASSE_PUNTI_CONTROLLO { public struct ICAsseCPoint { public IntPtr h; } }
namespace ICPOLILINEA_NAMESPACE { public struct ICPolilinea { public IntPtr h; } }
