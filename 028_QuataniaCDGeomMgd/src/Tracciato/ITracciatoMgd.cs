/*
 * An alignment. It reports validity, an int type code, whether a speed diagram exists, the
 * standard at a chainage and data through DatoMgd. It also computes speed at a chainage into a ref
 * double.
 */
using System.Runtime.InteropServices;

namespace Quatania.CDGeomMgd.Tracciato
{
    public interface ITracciatoMgd
    {
        [return: MarshalAs(UnmanagedType.U1)]
        bool isValido();
        void liberaPtr();
        int getTipoTracciato();
        int hasDiagrammaVelocita();
        Quatania.CDGeomMgd.Norma.INormaMgd getNormativa(double prog);
        int getDato(DatoMgd datoMgd);
        /// <summary>
        /// The speed is written into vel, and the int return is a separate result code.
        /// </summary>
        int calcolaVelDaProg(ref double vel, double prog);
    }
}
