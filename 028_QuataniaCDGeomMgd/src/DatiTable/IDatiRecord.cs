/*
 * A record is a managed CD object and a non-generic enumerator, and it reports its type code.
 */
using System.Collections.Generic;

namespace Quatania.CDGeomMgd.DatiTable
{
    public interface IDatiRecord : ICDObjectMgd, System.Collections.IEnumerator
    {
        int getTipo();
    }
}
