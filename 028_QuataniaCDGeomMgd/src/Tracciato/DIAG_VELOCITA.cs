/*
 * A speed-diagram cursor moved with next and prec and checked with isValido. getDato reads
 * DIAG_VELOCITA codes: PROGRESSIVA 0 and VELOCITA 1.
 */
using System.Runtime.InteropServices;

namespace Quatania.CDGeomMgd.Tracciato
{
    public interface IDiagVelocitaIterator_8
    {
        int getDato(DatoMgd dato);
        [return: MarshalAs(UnmanagedType.U1)]
        bool isValido();
        void next();
        void prec();
    }
    public enum DIAG_VELOCITA
    {
        PROGRESSIVA = 0,
        VELOCITA = 1
    }
}
