/*
 * Checks that a path names a GDB debugger by running it hidden with --version and looking for "GNU
 * gdb" in its standard output. It returns false for a missing file, for output without that text,
 * and for any exception from starting or reading the process.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Teltarex.VsIde.AvrStudio.Utils
{
    public static class GdbVerifier
    {
        public static bool IsValidGdbExecutable(string gdbExePath)
        {
            try
            {
                if (!File.Exists(gdbExePath))
                {
                    return false;
                }

                // try running GDB.
                var gdbProcess = new Process();
                var startInfo = new ProcessStartInfo
                                {
                                    WindowStyle = ProcessWindowStyle.Hidden,
                                    FileName = gdbExePath,
                                    Arguments = "--version",
                                    RedirectStandardOutput = true,
                                    UseShellExecute = false
                                };
                gdbProcess.StartInfo = startInfo;
                gdbProcess.Start();

                // ReadToEnd returns only once the process closes standard output, which normally
                // happens when it exits. Standard error is not redirected, so text written there
                // is ignored.
                var outputStr = gdbProcess.StandardOutput.ReadToEnd();
                gdbProcess.Close();

                if (!string.IsNullOrEmpty(outputStr) && outputStr.Contains("GNU gdb"))
                {
                    return true;
                }
            }
            catch (Exception)
            {
            }

            return false;
        }
    }
}
