using System;
using System.Diagnostics;

namespace TextButton
{
	public class Helper
	{
		private Helper()
		{
		}

		/// <summary>
		/// Calls to this method are removed at compile time unless the calling build defines
		/// QUATANIA4_0_TRACE.
		/// </summary>
		[Conditional("QUATANIA4_0_TRACE")]
		static public void Trace(params object[] list)
		{
			Console.Write( DateTime.Now.ToString("mm:ss.fff ") );
			for (int i = 0; i < list.Length; ++i)
				Console.Write("{0} ", list[i]);
			Console.WriteLine();
		}
	}
}
