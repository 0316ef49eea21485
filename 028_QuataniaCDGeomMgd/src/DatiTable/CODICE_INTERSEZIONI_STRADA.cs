/*
 * Single-bit codes, so several can be combined in one int. Lanes and shoulders each get a start,
 * end and change bit, and intersections get a start and an end bit. For example,
 * COD_CORSIA_DX_INIZ | COD_CORSIA_DX_FINE = 0x8 | 0x10 = 0x18.
 */
namespace Quatania.CDGeomMgd.DatiTable
{
    public enum CODICE_INTERSEZIONI_STRADA
    {
        COD_CORSIA_CENTRALE_INIZ		= 0x1,
        COD_CORSIA_CENTRALE_FINE		= 0x2,
        COD_CORSIA_CENTRALE_CAMBIO		= 0x4,
        COD_CORSIA_DX_INIZ				= 0x8,
        COD_CORSIA_DX_FINE				= 0x10,
        COD_CORSIA_DX_CAMBIO			= 0x20,
        COD_CORSIA_SX_INIZ				= 0x40,
        COD_CORSIA_SX_FINE				= 0x80,
        COD_CORSIA_SX_CAMBIO			= 0x100,
        COD_BANCHINA_DX_INIZ			= 0x200,
        COD_BANCHINA_DX_FINE			= 0x400,
        COD_BANCHINA_DX_CAMBIO			= 0x800,
        COD_BANCHINA_SX_INIZ			= 0x1000,
        COD_BANCHINA_SX_FINE			= 0x2000,
        COD_BANCHINA_SX_CAMBIO			= 0x4000,
        COD_INTERSEZIONE_INIZ			= 0x8000,
        COD_INTERSEZIONE_FINE			= 0x10000

    }
}
