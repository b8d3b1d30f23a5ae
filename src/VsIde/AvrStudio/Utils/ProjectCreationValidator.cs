/*
 * Checks the fields of a new-project dialog, each method on its own. ValidateProjectName rejects
 * names with certain characters, COM or LPT port names and a few reserved words.
 * ValidateProjectLocation accepts only paths that start with a drive letter and colon or with a
 * backslash. UniqueProjectInProjectDirectory reports whether the project's folder does not exist
 * yet.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.IO;

namespace Teltarex.VsIde.AvrStudio.Utils
{
    /// <summary>
    /// Contains utility to validate project creation related details such as project name, relative location.
    /// </summary>
    public static class ProjectCreationValidator
    {
        /// <summary>
        /// Validates the project name.
        /// </summary>
        /// <param name="projectName"></param>
        /// <returns>Whether the project name is valid or not.</returns>
        public static bool ValidateProjectName(string projectName)
        {
            var reservedKeywords = new[] { "CON", "AUX", "PRN", ".", ".."};
            var invalidCharactersExpression = new Regex("^[^/?:&\\\\*<>|#%]*$");
            // {1} means exactly one digit, so "com3" is rejected but "COM10" passes this test.
            var legacyComPortsLpt1_9 = new Regex("^((COM[0-9]{1})|(LPT[0-9]{1}))$", RegexOptions.IgnoreCase);

            var result = false;

            if (!string.IsNullOrEmpty(projectName) && invalidCharactersExpression.Match(projectName).Success)
            {
                // Any needs at least one character that is neither a control character nor a
                // surrogate, so a name made only of control characters fails. Matching the
                // reserved words ignores case, so "con" and ".." are rejected.
                result = projectName.ToCharArray().Any(c => !char.IsControl(c) && !char.IsSurrogate(c))
                        && !legacyComPortsLpt1_9.Match(projectName).Success
                        && System.Array.FindAll(reservedKeywords, s => s.Equals(projectName, System.StringComparison.InvariantCultureIgnoreCase)).Count() == 0;
            }

            return result;
        }

        public static bool ValidateProjectLocation(string projectSavePath)
        {
            // "C:\Projects\Demo", "C:\" and "\\server\share" match. "Projects\Demo" and "C:" do
            // not, because there is no drive prefix or backslash root, or nothing follows the
            // drive.
            var regexPath = new Regex(@"^((?<driveName>[a-zA-Z]\:)|(\\))(\\{1}|((\\{1})[^\\]([^/:*?<>""|]*))+)$");

            var result = false;

            if (!string.IsNullOrEmpty(projectSavePath))
            {
                result = regexPath.Match(projectSavePath).Success;
            }

            return result;
        }

        /// <summary>
        /// Path.Combine throws on null arguments. Only an existing directory makes the result
        /// false; a file with the project's name does not.
        /// </summary>
        public static bool UniqueProjectInProjectDirectory(string projectDirectory, string projectName)
        {
            var updatedLocation = Path.Combine(projectDirectory, projectName);
            var result = true;

            if (!string.IsNullOrEmpty(updatedLocation) && Directory.Exists(updatedLocation))
            {
                result = false;
            }

            return result;
        }
    }
}
