/*
 * Thin helper over the project manager wrapper: GetCDPath asks it once and caches a non-null path,
 * while GetOggettoAttivo queries the active object on every call.
 */
using Quatania.CADInterfaceMgd;
using System.Windows.Forms;
using Quatania.projectManagerWrapper;

namespace Quatania.ProjectManager
{
	public class CDUtils
	{
        private ICDProjectManagerWrapper _projManager;
        private string _cdPath;

        public CDUtils(ICDProjectManagerWrapper projManager)
        {
            _projManager = projManager;
        }
        public string GetCDPath()
        {
            if (_cdPath != null)
                return _cdPath;
            _cdPath = _projManager.getCdPath();
            return _cdPath;
        }

        public IObjectIdMgd GetOggettoAttivo()
        {
            return _projManager.getOggettoAttivo();
        }


    }
}
