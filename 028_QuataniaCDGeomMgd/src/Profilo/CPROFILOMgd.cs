/*
 * Holds a native ICPROFILO_STRADALE_I pointer and returns it from getPtr. Rilascia only suppresses
 * the wrapper's finalizer and leaves the pointer alone.
 */
using System;
using Quatania.CDGeomMgd;

using Quatania.CDGeomMgd;
using Quatania.CDGeomMgd.Profilo;

namespace Quatania.CDGeomMgd.Profilo
{
    internal unsafe partial class CPROFILOMgd : IProfiloMgd_0810
    {
        private ICPROFILO_STRADALE_I* prof;

        public CPROFILOMgd(ICPROFILO_STRADALE_I* p)
        {
            prof = p;
        }
        new public ICPROFILO_STRADALE_I* getPtr()
        {
            return prof;
        }
        public void Rilascia()
        {
            System.GC.SuppressFinalize(this);
        }
    }
}
