/*
 * Queries the running environment: whether code is executing inside an automation call, and
 * whether the IDE was started from the command line to build, rebuild or clean.
 */
using System;
using EnvDTE;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace Teltarex.VsIde.AvrStudio.Utils
{
	public class EnvironmentUtils
	{
		
		public static bool IsInAutomationMode()
		{
			IVsExtensibility3 vsExtensibility = Package.GetGlobalService(typeof(IVsExtensibility)) as IVsExtensibility3;
			if (vsExtensibility == null)
			{
				throw new InvalidOperationException();
			}
			int inAutomation = 0;
			// A failing HRESULT becomes an exception; any nonzero flag means automation mode.
			ErrorHandler.ThrowOnFailure(vsExtensibility.IsInAutomationFunction(out inAutomation));
			return inAutomation != 0;
		}

		public static bool IsBuildStudioInvokedforCommandLine()
		{
			DTE dte = Package.GetGlobalService(typeof(DTE)) as DTE;
			// Lowercasing makes the switch check ignore case, so /Rebuild matches too.
			string cmdArgs = dte.CommandLineArguments.ToLower();
			if (cmdArgs.Contains("/build"))
				return true;
			if (cmdArgs.Contains("/rebuild"))
				return true;
			if (cmdArgs.Contains("/clean"))
				return true;

			return false;
		}
	}
}
