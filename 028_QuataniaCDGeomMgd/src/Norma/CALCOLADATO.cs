/*
 * One function code, 13, for calcolaDato's int funzione parameter.
 */
namespace Quatania.CDGeomMgd.Norma
{
    public enum CALCOLADATO
    {
        F_CalcolaRaggioMinimoProfilo = 13
    }
}
