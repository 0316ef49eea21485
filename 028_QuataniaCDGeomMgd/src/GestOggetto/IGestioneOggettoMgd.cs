/*
 * A managed object that can be loaded by a long id and checked with isValido. It exposes an origin
 * point, initial and final chainages, reference and maximum heights, a name and a cartiglio type.
 * It also returns its associated alignment, a group of polylines and a single polyline looked up
 * by name.
 */
using System.Runtime.InteropServices;

namespace Quatania.CDGeomMgd.GestOggetto
{
    public interface IGestioneOggettoMgd
    {
        /// <summary>
        /// The MarshalAs U1 attribute makes the return value cross the interop boundary as a
        /// one-byte bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool isValido();
        int caricaDaId(long objIdLong);
        Punto3dMgd getOrigine();
        double getProgressivaIniziale();
        double getProgressivaFinale();
        double getQuotaRiferimento();
        double getQuotaMax();
        string getNome();
        int getTipoCartiglio();
        void liberaPtr();
        Quatania.CDGeomMgd.Tracciato.ITracciatoMgd getTracciatoAssociato();
        Quatania.CDGeomMgd.DatiTable.IGroup GetGruppoICPolilinee();
        IPolilinea GetICPolilinea(string nome);
    }
}
