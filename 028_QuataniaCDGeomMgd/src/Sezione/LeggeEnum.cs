/*
 * Law codes 2750 to 2777, with no gaps. LEGGE is the base, and the rest are parameter codes
 * grouped by prefix. The prefixes (PAD, PPAD, P2P, POP, ET, V, XR, YR, X, Y) match the TipoLegge
 * flag names.
 */
namespace Quatania.CDGeomMgd.Sezione
{
    public enum LeggeEnum
    {
        LEGGE			= 2750,
        PAD_NOME_PT		= 2751,
        PAD_DISTANZA	= 2752,
        PAD_PENDENZA	= 2753,
        PPAD_NOME_PT1	= 2754,
        PPAD_NOME_PT2	= 2755,
        PPAD_DISTANZA	= 2756,
        PPAD_PENDENZA	= 2757,
        P2P_NOME_PT1	= 2758,
        P2P_NOME_PT2	= 2759,
        P2P_PENDENZA1	= 2760,
        P2P_PENDENZA2	= 2761,
        POP_NOME_PT1	= 2762,
        POP_NOME_PT2	= 2763,
        POP_NOME_PT3	= 2764,
        POP_DISTANZA	= 2765,
        POP_PENDENZA	= 2766,
        ET_NOME_PT		= 2767,
        ET_PENDENZA		= 2768,
        V_NOME_POL		= 2769,
        XR_NOME_PT		= 2770,
        XR_VALORE		= 2771,
        YR_NOME_PT		= 2772,
        YR_VALORE		= 2773,
        X_NOME_POL		= 2774,
        Y_NOME_POL		= 2775,
        Y_SOPRAEL		= 2776,
        /// <summary>
        /// ET_LAYER is numbered after the Y codes, apart from ET_NOME_PT and ET_PENDENZA.
        /// </summary>
        ET_LAYER		= 2777
    }
}
