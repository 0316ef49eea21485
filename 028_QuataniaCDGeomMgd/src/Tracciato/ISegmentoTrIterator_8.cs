/*
 * A cursor over alignment segments. Next and Prec move it, and IsValido tests its position. IsA
 * checks an int type code, and getDato and setDato go through DatoMgd.
 */
using System.Runtime.InteropServices;

namespace Quatania.CDGeomMgd.Tracciato
{
    public interface ISegmentoTrIterator_8
    {
        void Next();
        void Prec();
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsValido();
        ISegmentoTrIterator_8 getCopia();
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsA(int tipo);
        int getDato(DatoMgd dato);
        int setDato(DatoMgd dato);
    }
}
