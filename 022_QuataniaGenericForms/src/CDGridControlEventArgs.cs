/*
 * Event data holding a row, a Tipo code and a record. All three are set once in the constructor
 * and exposed through read-only properties.
 */
using System;
using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd.DatiTable;

namespace Quatania.GenericForms
{
    public class CDGridControlEventArgs : EventArgs
    {
        private IDatiRecord record;
        private int riga;
        private int tipo;
        public CDGridControlEventArgs(int _riga, int _tipo, IDatiRecord _record) :
            base() 
        {
            riga = _riga;
            tipo = _tipo;
            record = _record;
        }

        public IDatiRecord Record { get { return record; } }
        public int Riga { get { return riga; } }
        public int Tipo { get { return tipo; } }
    }
}
