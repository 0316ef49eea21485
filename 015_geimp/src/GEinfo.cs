/*
 * Checks whether a process named googleearth is running by scanning the machine's process list.
 * The property repeats the scan on every read, so each read reflects the current state.
 */
using System.Diagnostics;

namespace geimp
{
    class GEinfo
    {
        public bool GErunningOK
        {
            get
            {
                return geRunning();
            }
        }

        public  GEinfo(){}

        public bool geRunning()
        {
            bool result = false;
            Process[] pros = Process.GetProcesses();

            foreach (Process p in pros)
            {
                // ProcessName has no file extension, and this comparison is exact and
                // case-sensitive.
                if (p.ProcessName == "googleearth")
                {
                    result = true;
                    break;
                }
            }
            return result;
        }
    }
}
