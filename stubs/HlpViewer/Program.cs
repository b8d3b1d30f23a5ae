// Stand-in for HlpViewer.exe, the viewer of the host's help system. It shows no help page: it
// appends the command line it was started with to HlpViewer.log beside itself.
using System;
using System.IO;

namespace Teltarex.Stubs.HlpViewer
{
    public static class Program
    {
        public const string LogFileName = "HlpViewer.log";

        public static void Main(string[] args)
        {
            File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, LogFileName),
                               string.Join(" ", args) + Environment.NewLine);
        }
    }
}
