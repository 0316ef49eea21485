/*
 * Wraps a native ICSezioneTipoAmbiente and adds a getCodici overload that lets the caller name who
 * is asking.
 */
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
        /// Passes the requester as the int command of the base getCodici, in place of the
        /// CM_DEFAULT that the short overload uses. It skips the isValido check that the short
        /// overload makes.
        /// </summary>
        public virtual int getCodici(ArrayList arrayCodiciMgd, ref IParametri parametriMgd, ISezioneTipoAmbiente.GetCodici richiedente)
        {
            return base.getCodici(arrayCodiciMgd, ref parametriMgd, (int)richiedente);
        }

    }
}
