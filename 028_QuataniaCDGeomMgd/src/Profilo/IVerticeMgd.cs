/*
 * A cursor over profile vertices. Next and Prec move it, and IsValido reports whether it still
 * points at a vertex. getCopia returns another cursor. It fills ArrayLists with verifications and
 * tests for a curve type.
 */
using System.Runtime.InteropServices;

namespace Quatania.CDGeomMgd.Profilo
{
    public interface IVerticeMgd
    {
        void Next();
        void Prec();
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsValido();
        IVerticeMgd getCopia();
        int getVerificheLivSucc(System.Collections.ArrayList verifiche);
        int getVerificheRaccordo(System.Collections.ArrayList verifiche);
        [return: MarshalAs(UnmanagedType.U1)]
        bool hasRaccordo(int tipoRaccordo);
    }
}
