using System.Runtime.InteropServices;
using Quatania.CDGeomMgd;



namespace Quatania.CDGeomMgd
{
	public unsafe abstract class ICivilDesignMgd
	{
	
		/// <summary>
		/// Allocates on the unmanaged heap with Marshal.StringToHGlobalUni; the caller must release
		/// it with Marshal.FreeHGlobal.
		/// </summary>
		public static unsafe char *StringToUnmanaged(string str)
		{
			return (char*) Marshal.StringToHGlobalUni(str).ToPointer();
		}

	}
}
