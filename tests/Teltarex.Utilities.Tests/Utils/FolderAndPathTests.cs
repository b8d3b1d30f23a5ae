/*
 * Checks the folder helpers (temporary folders, emptiness checks, deleting trees, resolving and
 * matching paths), making paths relative to a project file, and the name, location and uniqueness
 * checks used when a project is created. Temporary folders are created under the system temp path.
 */
using System;
using System.IO;
using Microsoft.VisualStudio.Shell;
using Teltarex.VsIde.AvrStudio.Utils;
using Xunit;

namespace Teltarex.Utilities.Tests.Utils
{
    public class FolderAndPathTests
    {
        [Fact]
        public void TemporaryFolder_IsCreatedEmptyAndDeletedWithItsContent()
        {
            // The path GetTempFolderPath reports does not already exist as a folder.
            Assert.False(Directory.Exists(DirectoryHelper.GetTempFolderPath()));

            var folder = DirectoryHelper.CreateTemporaryFolder();
            Assert.StartsWith(Path.GetTempPath(), folder);
            Assert.True(DirectoryHelper.IsDirectoryEmpty(folder));

            File.WriteAllText(Path.Combine(folder, "main.c"), "");
            Assert.False(DirectoryHelper.IsDirectoryEmpty(folder));

            DirectoryHelper.DeleteTemporaryFolder(folder);
            Assert.False(Directory.Exists(folder));
            // Once deleted, the emptiness check throws DirectoryNotFoundException instead of
            // returning true.
            Assert.Throws<DirectoryNotFoundException>(() => DirectoryHelper.IsDirectoryEmpty(folder));
        }

        [Fact]
        public void DeleteDirectory_RemovesAFolderTreeAndIgnoresAMissingOne()
        {
            var folder = DirectoryHelper.CreateTemporaryFolder();
            Directory.CreateDirectory(Path.Combine(folder, "src"));

            DirectoryHelper.DeleteDirectory(folder);
            // A second delete of the now missing folder must not throw.
            DirectoryHelper.DeleteDirectory(folder);

            Assert.False(Directory.Exists(folder));
        }

        [Fact]
        public void FilePathRelativeTo_ResolvesAgainstTheFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "proj");

            // ".." is resolved against the folder, so temp\proj plus ..\lib\a.c gives
            // temp\lib\a.c.
            Assert.Equal(Path.Combine(Path.GetTempPath(), "lib", "a.c"), DirectoryHelper.GetFilePathRelativeTo(folder, Path.Combine("..", "lib", "a.c")));
            // A rooted path ignores the given folder, and its "." segment is collapsed.
            Assert.Equal(Path.Combine(folder, "a.c"), DirectoryHelper.GetFilePathRelativeTo("elsewhere", Path.Combine(folder, ".", "a.c")));
            // A path holding a NUL character cannot be resolved and is returned unchanged.
            Assert.Equal("a\0b", DirectoryHelper.GetFilePathRelativeTo(folder, "a\0b"));
        }

        [Fact]
        public void DirectoryPathInList_MatchesWithOrWithoutTheTrailingSlash()
        {
            var list = new[] { "src/", "Lib" };

            // Matching ignores a trailing slash on either side and ignores case: "lib/" matches
            // "Lib".
            Assert.True(DirectoryHelper.DirectoryPathInList("src", list));
            Assert.True(DirectoryHelper.DirectoryPathInList("lib/", list));
            Assert.False(DirectoryHelper.DirectoryPathInList("doc", list));
            // Each null argument is reported under its own parameter name.
            Assert.Throws<ArgumentNullException>("path", () => DirectoryHelper.DirectoryPathInList(null, list));
            Assert.Throws<ArgumentNullException>("listDirectoryPaths", () => DirectoryHelper.DirectoryPathInList("src", null));
        }

        [Fact]
        public void MakeRelative_GivesThePathFromTheBasesFolder()
        {
            var root = Path.GetTempPath();
            var project = Path.Combine(root, "proj", "app.cproj");

            // The result is relative to the folder holding app.cproj, not to the file itself, and
            // the space in "my main.c" stays unescaped.
            Assert.Equal(Path.Combine("src", "my main.c"), PathExtension.MakeRelative(project, Path.Combine(root, "proj", "src", "my main.c")));
            Assert.Equal(Path.Combine("..", "lib", "a.c"), PathExtension.MakeRelativeIfRooted(Path.Combine(root, "lib", "a.c"), new Url(project)));
            // A path that is already relative comes back as given.
            Assert.Equal(Path.Combine("src", "a.c"), PathExtension.MakeRelativeIfRooted(Path.Combine("src", "a.c"), new Url(project)));
            Assert.Throws<ArgumentNullException>("baseUrl", () => PathExtension.MakeRelativeIfRooted("a.c", null));
            Assert.Throws<ArgumentNullException>("targetPath", () => PathExtension.MakeRelative(project, null));
        }

        /// <summary>
        /// Reserved device names such as "con" and "lpt9" are rejected in any case, while "COM10"
        /// is allowed; "#" and the empty name are rejected too.
        /// </summary>
        [Theory]
        [InlineData("Blink", true)]
        [InlineData("COM10", true)]
        [InlineData("con", false)]
        [InlineData("lpt9", false)]
        [InlineData("a#b", false)]
        [InlineData("", false)]
        public void ProjectName_RejectsReservedNamesAndInvalidCharacters(string name, bool valid)
        {
            Assert.Equal(valid, ProjectCreationValidator.ValidateProjectName(name));
        }

        /// <summary>
        /// A location needs a root: a drive with a backslash or a UNC share passes, while the
        /// drive-relative "C:" fails, and so does a '|' character.
        /// </summary>
        [Theory]
        [InlineData(@"C:\Work\Proj", true)]
        [InlineData(@"C:\", true)]
        [InlineData(@"\\server\share", true)]
        [InlineData("C:", false)]
        [InlineData(@"C:\Work\a|b", false)]
        public void ProjectLocation_NeedsARootedFolder(string location, bool valid)
        {
            Assert.Equal(valid, ProjectCreationValidator.ValidateProjectLocation(location));
        }

        [Fact]
        public void ProjectIsUnique_UnlessItsFolderExists()
        {
            var folder = DirectoryHelper.CreateTemporaryFolder();
            Directory.CreateDirectory(Path.Combine(folder, "Blink"));
            File.WriteAllText(Path.Combine(folder, "Notes"), "");

            // Only an existing folder of that name blocks the project; a file named "Notes" does
            // not.
            Assert.False(ProjectCreationValidator.UniqueProjectInProjectDirectory(folder, "Blink"));
            Assert.True(ProjectCreationValidator.UniqueProjectInProjectDirectory(folder, "Notes"));
            Assert.True(ProjectCreationValidator.UniqueProjectInProjectDirectory(folder, "Other"));
        }
    }
}
