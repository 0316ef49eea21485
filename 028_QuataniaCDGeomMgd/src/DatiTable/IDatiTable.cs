/*
 * A table of records that can be enumerated. addNew creates a record and Remove takes one out. It
 * reports its creation and modification dates and an int emptiness result. It raises
 * RecordChanged, RecordAdded and RecordRemoved events.
 */
using System;
using System.Collections.Generic;

namespace Quatania.CDGeomMgd.DatiTable
{
    public interface IDatiTable : ICDObjectMgd, System.Collections.IEnumerable
    {
        int getTipo();
        DateTime getDataCreazione();
        DateTime getDataModifica();
        int isEmpty();
        IDatiRecord addNew();
        int Remove(IDatiRecord record);
        /// <summary>
        /// All three overloads fill the caller's ArrayList with record codes. The longer two also
        /// pass parameters by ref and a CDCommand.
        /// </summary>
        int getCodiciRecord(System.Collections.ArrayList arrayCodici);
        int getCodiciRecord(System.Collections.ArrayList arrayCodici, ref IParametri parametri);
        int getCodiciRecord(System.Collections.ArrayList arrayCodiciMgd, ref IParametri parametriMgd, CDCommand cmd);

        event DatiTableEventHandler RecordChanged;
        event DatiTableEventHandler RecordAdded;
        event DatiTableEventHandler RecordRemoved;
    }
}
