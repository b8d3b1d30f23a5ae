/*
 * Gathers file-system helpers for temporary folders, recursive deletion, path resolution and
 * path-list checks, and reads the IDE's default projects location through DTE. The methods share
 * no state and can be called in any order. Their failure behavior differs. DeleteDirectory
 * swallows every exception. DeleteTemporaryFolder and IsDirectoryEmpty let exceptions from
 * System.IO propagate. GetProjectsLocation returns an empty string when the setting cannot be
 * read.
 */
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Teltarex.Studio.Utilities.Shell;
using EnvDTE;


namespace Teltarex.VsIde.AvrStudio.Utils
{
    public static class DirectoryHelper
    {
        /// <summary>
        /// SetLastError lets a caller read the Win32 error code through Marshal.GetLastWin32Error
        /// after a false result.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern bool MoveFileEx(string lpExistingFileName, string pNewFileName, MoveFileFlags dwFlags);

        /// <summary>
        /// This only builds a random name under the user's temp folder. Nothing is created on disk.
        /// </summary>
        public static string GetTempFolderPath()
        {
            var path = Path.GetTempPath();
            var name = Path.GetRandomFileName();
            return Path.Combine(path, name);
        }

        public static string CreateTemporaryFolder()
        {
            var fileName = GetTempFolderPath();
            Directory.CreateDirectory(fileName);

            return fileName;
        }

        public static void DeleteTemporaryFolder(string tempFolderPath)
        {
            if ( !string.IsNullOrEmpty(tempFolderPath) && Directory.Exists(tempFolderPath) )
            {
                // The deletion is recursive, so all files and subfolders go with the folder.
                Directory.Delete(tempFolderPath, true);
            }
        }

        /// <summary>
        /// An empty string is returned when DTE or either property is not available.
        /// </summary>
        public static string GetProjectsLocation()
        {
            var dte = ShellServices.DTE();
            if ( dte == null )
            {
                return string.Empty;
            }

            var properties = dte.Properties["Environment", "ProjectsAndSolution"];
            if ( properties != null )
            {
                var projectLocation = properties.Item("Projectslocation");
                if ( projectLocation != null )
                {
                    return projectLocation.Value.ToString();
                }
            }

            return string.Empty;
        }

        static bool IsPathValid(System.Collections.Generic.IEnumerable<char> filePath)
        {
            // The path counts as valid only if it contains none of the characters that
            // Path.GetInvalidPathChars reports.
            return System.IO.Path.GetInvalidPathChars().All(invalidChar => !filePath.Contains(invalidChar));
        }

        /// <summary>
        /// The result is an absolute path, not a relative one. With folder "C:\proj", "src\a.c"
        /// gives "C:\proj\src\a.c", and ".." segments are resolved. Rooted paths are only
        /// normalized. A path with invalid characters is returned unchanged.
        /// </summary>
        public static string GetFilePathRelativeTo(string folder, string filePath)
        {
            if (IsPathValid(filePath))
            {
                if (!System.IO.Path.IsPathRooted(filePath))
                {
                    return System.IO.Path.GetFullPath(System.IO.Path.Combine(folder, filePath));
                }

                return System.IO.Path.GetFullPath(filePath);
            }

            return filePath;
        }

        public static bool DirectoryPathInList(string path, System.Collections.Generic.IList<string> listDirectoryPaths)
        {
            var found = false;
            if (listDirectoryPaths == null)
            {
                throw new System.ArgumentNullException("listDirectoryPaths");
            }
            if (path == null)
            {
                throw new System.ArgumentNullException("path");
            }

            // The path also matches with one trailing "/" added or removed, so "C:/a" matches
            // "C:/a/" and the reverse. Only forward slashes are handled this way. For "/" alone,
            // the alternative stays empty.
            var alternativePath = string.Empty;
            if (!path.EndsWith("/"))
            {
                alternativePath = path + "/";
            }
            else if (path.Length > 1)
            {
                alternativePath = path.Substring(0, path.Length - 1);
            }

            // The matching ignores case.
            if (listDirectoryPaths.Contains(path, System.StringComparer.InvariantCultureIgnoreCase) || listDirectoryPaths.Contains(alternativePath, System.StringComparer.InvariantCultureIgnoreCase))
            {
                found = true;
            }

            return found;
        }

        public static void DeleteDirectory(string directoryPath)
        {
            try
            {
                if( !string.IsNullOrWhiteSpace(directoryPath) && Directory.Exists(directoryPath))
                {
                    Directory.Delete(directoryPath, true);
                }
            }
            catch{}
        }

        public static bool IsDirectoryEmpty(string folderPath)
        {
            // Subfolders count as entries, so a folder that holds only empty subfolders is not
            // empty. A missing folder makes the enumeration throw.
            return !Directory.EnumerateFileSystemEntries(folderPath).Any();
        }
    }
}
