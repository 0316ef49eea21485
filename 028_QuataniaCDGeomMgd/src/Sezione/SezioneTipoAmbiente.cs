using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd;
using System.Collections;


namespace  Quatania.CDGeomMgd.Sezione
{
    internal unsafe class SezioneTipoAmbiente : CDObjectMgd, ISezioneTipoAmbiente
    {
        public SezioneTipoAmbiente(ICSezioneTipoAmbiente* sez)
            : base((ICDObject*)sez)
        {
        }
        new public ICSezioneTipoAmbiente* getPtr()
        {
            return (ICSezioneTipoAmbiente*)this._cdObj;
        }

        /// <summary>
        /// Turns the typed requester enum into the int code the base overload takes.
        /// </summary>
        public override int getCodici(ArrayList arrayCodiciMgd, out IParametri parametriMgd, ISezioneTipoAmbiente.GetCodici richiedente)
        {
            return base.getCodici(arrayCodiciMgd, out parametriMgd, (int)richiedente);
        }

    }
}
