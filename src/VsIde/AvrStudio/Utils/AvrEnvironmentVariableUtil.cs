/*
 * Edits the current process's Path environment variable. One method moves or adds a folder to the
 * front of Path, and the other removes it. Both methods first normalize the folder: forward
 * slashes become backslashes and one trailing backslash is dropped. Both read and write only the
 * process-level value, so the change affects this process and the child processes it starts
 * afterwards. Any exception is caught and reported through the studio status service with code
 * 12000, so callers never see it.
 */
using System;
using System.IO;
using System.Linq;
using Teltarex.Studio.Services;

namespace Teltarex.VsIde.AvrStudio.Utils
{
    public class AvrEnvironmentVariableUtil
    {

        public AvrEnvironmentVariableUtil()
        {

        }

        /// <summary>
        /// For example, "C:/tools/bin/" becomes the entry "C:\tools\bin;". If Path is
        /// "C:\x;C:\tools\bin;", the match starts at index 5. That slice is cut out and the entry
        /// is put in front, giving "C:\tools\bin;C:\x;".
        /// </summary>
        public static void SetPathVariable(string path)
		{
			try
			{
				if (!string.IsNullOrEmpty(path))
				{
					string existingValue = Environment.GetEnvironmentVariable(
						Properties.Resources.PathVariableName, EnvironmentVariableTarget.Process);
					path = path.Replace("/", "\\");

                    /* Remove the last '\' in the given path, if any */
                    if (path.EndsWith("\\"))
                    {
                        path = path.Substring(0, (path.Length - 1));
                    }

                    // The separator is appended before searching. A match then needs the entry to
                    // be followed by ";", so an entry that is last in Path with no trailing ";" is
                    // not found, and the folder is added again at the front.
                    path += ";";

				    if (existingValue == null)
				    {
				        AddToPathVariable(path, "");
				    }
				    else if (existingValue.Contains(path))
				    {
				        /* If it is already the first entry, no need to do anything */
				        int startIndex = existingValue.IndexOf(path);
				        // An index of 0 means the folder already comes first, so Path is left as
				        // it is.
				        if (startIndex > 0)
				        {
				            existingValue = existingValue.Remove(startIndex, path.Length);
				            AddToPathVariable(path, existingValue);
				        }
				    }
				    else
				    {
				        /* Not found and hence needs to be added */
				        AddToPathVariable(path, existingValue);
				    }
				}
			}
			catch(Exception ex)
			{
                ATServiceProvider.StatusService.ReportStatus(new Status(12000, StatusSeverity.Error, "Could not set the environment variable 'Path'", ex));
			}
        }

        private static void AddToPathVariable(string pathToAdd, string existingValue)
        {
            // The new entry already ends in ";", so putting it in front of the old value needs no
            // extra separator.
            existingValue = pathToAdd + existingValue;
            Environment.SetEnvironmentVariable(Properties.Resources.PathVariableName, existingValue, EnvironmentVariableTarget.Process);
        }

        public static void RemoveFromEnvironmentPathVariable(string pathToRemove)
        {
            try
            {
                if (!string.IsNullOrEmpty(pathToRemove))
                {
                    var pathVariable = Environment.GetEnvironmentVariable(
                        Properties.Resources.PathVariableName, EnvironmentVariableTarget.Process);
                    pathToRemove = pathToRemove.Replace("/", "\\");

                    /* Remove the last '\' in the given path, if any */
                    if (pathToRemove.EndsWith("\\"))
                    {
                        pathToRemove = pathToRemove.Substring(0, (pathToRemove.Length - 1));
                    }

                    // Only whole entries equal to the folder are removed, each with its separator,
                    // so no empty ";;" slot is left behind.
                    var entries = pathVariable?.Split(';');
                    // Entries are compared exactly and with case. For example, removing "C:\b\"
                    // from "C:\a;C:\b;C:\c" gives "C:\a;C:\c".
                    if (entries != null && entries.Contains(pathToRemove))
                    {
                        pathVariable = string.Join(";", entries.Where(entry => entry != pathToRemove));
                        Environment.SetEnvironmentVariable(Properties.Resources.PathVariableName, pathVariable, EnvironmentVariableTarget.Process);
                    }
                }
            }
            catch (Exception ex)
            {
                ATServiceProvider.StatusService.ReportStatus(new Status(12000, StatusSeverity.Error, "Could remove the given entry from environment variable 'Path'", ex));
            }
        }
    }
}
