// Stand-in for YmUtil's Launcher (outside code): starts a program with quoted arguments.
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Obtato.YmUtil.Toolkit
{
    public static class Launcher
    {
        public static Process Start(string path)
        {
            return Start(path, new List<string>());
        }

        public static Process Start(string path, List<string> args)
        {
            string arguments = string.Join(" ", args.Select(a => "\"" + a + "\""));
            return Process.Start(new ProcessStartInfo(path, arguments) { UseShellExecute = false });
        }
    }
}
