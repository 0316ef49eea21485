/*
 * A managed vertical profile. It can be copied, checked, selected interactively, loaded by a long
 * id and drawn on a layer. Data is read and written per vertex through DatoMgd. Vertices and their
 * curves can be inserted or removed, and all curves can change type together. The profile can be
 * verified, optionally against a standard and an alignment. It carries a cartiglio, an internal
 * name, a layer and a standard. IProfiloMgd_0810 adds procedure retrieval.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace Quatania.CDGeomMgd.Profilo
{
    public interface IProfiloMgd
    {
        IProfiloMgd getCopia();
        [return: MarshalAs(UnmanagedType.U1)]
        bool isValido();
        [return: MarshalAs(UnmanagedType.U1)]
        bool seleziona(out long profIdLong);
        int caricaDaId(long profIdLong);
        long disegna(string layer);
        /// <summary>
        /// Both getDato and setDato work on the vertex passed in. DatoMgd carries the value, and
        /// the int is the result code.
        /// </summary>
        int getDato(IVerticeMgd vert, DatoMgd dato);
        int setDato(IVerticeMgd vert, DatoMgd dato);
        /// <summary>
        /// Returns a vertex cursor; IVerticeMgd's Next, Prec and IsValido then move through the
        /// vertices.
        /// </summary>
        IVerticeMgd getPrimoVertice();
        [return: MarshalAs(UnmanagedType.U1)]
        bool verifica();
        int verificaNormativa(string cdPath, Quatania.CDGeomMgd.Tracciato.ITracciatoMgd trac);
        void liberaPtr();
        Quatania.CDGeomMgd.GestOggetto.IGestioneOggettoMgd getCartiglio();
        void setCartiglio(Quatania.CDGeomMgd.GestOggetto.IGestioneOggettoMgd cartiglio);
        int trasla(Punto3dMgd vettoreTraslazione);
        void setNomeInterno(string nomeInterno);
        string getNomeInterno();
        string getLayer();
        Quatania.CDGeomMgd.Norma.INormaMgd getNorma();
        void setNorma(Quatania.CDGeomMgd.Norma.INormaMgd INorma);
        int inserisciVertice(IVerticeMgd vert, Punto3dMgd punto);
        int eliminaVertice(IVerticeMgd vert);
        /// <summary>
        /// The curve type is an int and the radius a double, and both apply at the given vertex.
        /// </summary>
        int inserisciRaccordo(IVerticeMgd vert, int tipo, double raggio);
        int eliminaRaccordo(IVerticeMgd vert);
        int cambiaTipoTuttiRaccordi(int nuovoTipo);
        void setFlagCoordinateLocali(int coordinateLocali);
    }
    /// <summary>
    /// Adds getIProcedures on top of every IProfiloMgd member.
    /// </summary>
    public interface IProfiloMgd_0810 : IProfiloMgd
    {
        /// <summary>
        /// Fills the caller's procedures ArrayList for an int procedure code and appends to the
        /// stylepath StringBuilder. The int riempi_serie is passed alongside.
        /// </summary>
        int getIProcedures(int GraphViewType_ProcedureCode, System.Collections.ArrayList procedures, int riempi_serie, System.Text.StringBuilder stylepath);
    }
}
