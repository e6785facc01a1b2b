// Stand-in for the host's CCProxy library (help and web pages opened for a product).
// It opens no browser: each page asked for is appended as a line to a record file,
// CCProxy/shown.txt in the temp folder, so that a caller can see what would have opened.
using System;
using System.IO;

namespace Obtato.CommonApp.CCProxy
{
    public class CCProxySetup
    {
        public static bool IsSetup { get; private set; }

        public void Setup() { IsSetup = true; }

        public void Teardown() { IsSetup = false; }
    }

    public class ShowWebHelp
    {
        public void Execute(IntPtr owner, string productPath, int topicId)
        {
            ShownPages.Record("help " + topicId + " " + (productPath ?? string.Empty));
        }
    }

    public class ShowWebHelpByUrl
    {
        public void Execute(IntPtr owner, string url)
        {
            if (string.IsNullOrEmpty(url)) throw new ArgumentException("url");
            ShownPages.Record(url);
        }
    }

    public static class ShownPages
    {
        public static string RecordPath
        {
            get { return Path.Combine(Path.GetTempPath(), "CCProxy", "shown.txt"); }
        }

        internal static void Record(string line)
        {
            if (!CCProxySetup.IsSetup) throw new InvalidOperationException("CCProxySetup.Setup was not called.");
            Directory.CreateDirectory(Path.GetDirectoryName(RecordPath));
            File.AppendAllText(RecordPath, line + Environment.NewLine);
        }
    }
}
