using System.Diagnostics;
using Xunit;

namespace Quatania.Tests
{
	/// <summary>The typed session of a started host (bin/cadhost.exe): one that does not end in time is killed and fails its test.</summary>
	static class CadHost
	{
		public static string Output(Process host, int seconds = 120)
		{
			System.Threading.Tasks.Task<string> output = host.StandardOutput.ReadToEndAsync();
			if (!host.WaitForExit(seconds * 1000)) { host.Kill(); Assert.Fail("the host did not end in " + seconds + " s: " + output.Result); }
			return output.Result;
		}
	}
}
