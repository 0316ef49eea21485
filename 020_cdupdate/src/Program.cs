using System;
using System.Windows.Forms;

namespace cdupdate
{
	static class Program
	{
		/// <summary>Starts the updater; the argument "/r" restores the last backup.</summary>
		[STAThread]
		static void Main(string[] args)
		{
			Application.Run(new Form1(args.Length > 0 ? args[0] : ""));
		}
	}
}
