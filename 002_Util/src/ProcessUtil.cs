using System.Diagnostics;
using System.Reflection;

namespace Util
{
    public class ProcessUtil
    {
        public static bool IsApplicationAlreadyRunning()
        {
            bool toReturn = false;

            // Get the current process and additionally search for the
            // process name
            Process[] process = Process.GetProcessesByName(
                            Assembly.GetExecutingAssembly().GetName().Name);

            // If the process has more than one instance running 
            // return true
            if (process != null && process.Length > 1)
            {
                toReturn = true;
            }

            return toReturn;
        }
    }
}
