/*
 * Checks the project helpers on mocked projects: output kind, ASF SAM detection, reading and
 * writing properties through the project's Object, parsing the language, finding project items,
 * and closing an open document before import. Moq supplies the project handles, DTE projects, item
 * lists and documents.
 */
using System;
using System.Collections.Generic;
using EnvDTE;
using Moq;
using Teltarex.Studio.Services;
using Teltarex.VsIde.AvrStudio.Utils;
using Xunit;
using Language = Teltarex.Studio.Extensibility.Toolchain.Language;

namespace Teltarex.Utilities.Tests.Utils
{
    using Project = EnvDTE.Project;

    public class ProjectHelperTests
    {
        /// <summary>
        /// The default second name "" means calls with one property also set GetProperty("") to
        /// return "".
        /// </summary>
        private static IProjectHandle Handle(string name, string value, string name2 = "", string value2 = "")
        {
            return Mock.Of<IProjectHandle>(p => p.GetProperty(name) == value && p.GetProperty(name2) == value2);
        }

        [Theory]
        [InlineData("Executable", "exe")]
        [InlineData("StaticLibrary", "lib")]
        [InlineData("Other", "")]
        public void OutputType_IsGivenAsItsFileKind(string outputType, string expected)
        {
            // An output type other than those listed maps to an empty string.
            Assert.Equal(expected, Handle("OutputType", outputType).GetOutputTypeAsString());
        }

        [Theory]
        [InlineData("ATSAMD21G18A", "<framework-data><options><option id=\"common.boards\" /></options></framework-data>", true)]
        [InlineData("ATSAMD21G18A", "<framework-data><options /></framework-data>", false)]
        [InlineData("ATSAMD21G18A", "", false)]
        [InlineData("atsamd21g18a", "<option />", false)]
        public void AsfSamProject_IsASamDeviceWithAsfOptions(string device, string frameworkConfig, bool expected)
        {
            // Only the row whose upper-case SAM device has a common.boards option is an ASF SAM
            // project; the lower-case row lacks both that name and that option.
            Assert.Equal(expected, Handle("avrdevice", device, "AsfFrameworkConfig", frameworkConfig).IsAsfSamProject());
        }

        /// <summary>
        /// What a project's Object is to DteProjectUtils: it gets and sets the project's properties.
        /// </summary>
        public class ProjectObject
        {
            /// <summary>
            /// Backs both accessors; reading a name that was never set throws KeyNotFoundException.
            /// </summary>
            public readonly Dictionary<string, string> Properties = new Dictionary<string, string>();

            public string GetProjectProperty(string name)
            {
                return Properties[name];
            }

            public void SetProjectProperty(string name, string value)
            {
                Properties[name] = value;
            }
        }

        private static Project ProjectWith(ProjectObject projectObject)
        {
            // The mocked project exposes the given instance as its Object, which the property
            // helpers get and set through.
            return Mock.Of<Project>(p => p.Object == projectObject);
        }

        [Fact]
        public void ProjectProperty_IsReadAndWrittenThroughTheProjectsObject()
        {
            var project = ProjectWith(new ProjectObject());

            DteProjectUtils.SetPropertyValue(project, "ToolchainName", "com.Teltarex.AVRGCC8.C");
            Assert.Equal("com.Teltarex.AVRGCC8.C", DteProjectUtils.GetProjectProperty(project, "ToolchainName"));
            // A project whose Object is null reads as an empty string.
            Assert.Equal(string.Empty, DteProjectUtils.GetProjectProperty(ProjectWith(null), "ToolchainName"));
        }

        [Theory]
        [InlineData("cpp", Language.CPP)]
        [InlineData("Pascal", Language.C)]
        public void ProjectLanguage_IsParsedFromItsProperty(string value, Language expected)
        {
            var projectObject = new ProjectObject();
            projectObject.Properties["Language"] = value;

            Assert.Equal(expected, DteProjectUtils.GetProjectLanguage(ProjectWith(projectObject)));
        }

        private static ProjectItems ItemsOf(params ProjectItem[] items)
        {
            var projectItems = new Mock<ProjectItems>();
            // Returns a factory so that each enumeration gets a fresh enumerator; one shared
            // enumerator would be used up after the first lookup.
            projectItems.Setup(i => i.GetEnumerator()).Returns(() => items.GetEnumerator());
            return projectItems.Object;
        }

        [Fact]
        public void ProjectItem_IsFoundByNameAndKind()
        {
            var folder = Mock.Of<ProjectItem>(i => i.Name == "src" && i.Kind == Constants.vsProjectItemKindPhysicalFolder);
            var file = Mock.Of<ProjectItem>(i => i.Name == "main.c" && i.Kind == Constants.vsProjectItemKindPhysicalFile);
            var items = ItemsOf(folder, file);
            bool exists;

            // The name is matched without regard to case, and a null kind accepts any kind.
            Assert.Same(file, DteProjectUtils.GetProjectItem("MAIN.C", items, null, out exists));
            Assert.True(exists);
            Assert.Same(folder, DteProjectUtils.GetProjectItem("src", items, Constants.vsProjectItemKindPhysicalFolder, out exists));
            // A matching name with the wrong kind gives null and sets exists to false.
            Assert.Null(DteProjectUtils.GetProjectItem("src", items, Constants.vsProjectItemKindPhysicalFile, out exists));
            Assert.False(exists);
            Assert.Throws<ArgumentNullException>("projectItems", () => DteProjectUtils.GetProjectItem("src", null, null, out exists));
        }

        [Fact]
        public void ImportedDocument_IsSavedAndClosedWhenOpen()
        {
            var imported = new Mock<Document>();
            // "SRC" differs in case from the path passed in, so document paths are matched without
            // regard to case.
            imported.Setup(d => d.FullName).Returns("/proj/SRC/main.c");
            var other = new Mock<Document>();
            other.Setup(d => d.FullName).Returns("/proj/src/other.c");
            var documents = new Mock<Documents>();
            documents.Setup(d => d.GetEnumerator()).Returns(() => new[] { imported.Object, other.Object }.GetEnumerator());
            // Moq builds the DTE chain so that project.DTE.Documents yields the two documents.
            var project = Mock.Of<Project>(p => p.DTE.Documents == documents.Object);

            DteProjectUtils.CloseImportedDocumentIfOpen(project, "/proj/src/main.c");

            // The matching document is closed with its changes saved; the other document is never
            // closed.
            imported.Verify(d => d.Close(vsSaveChanges.vsSaveChangesYes));
            other.Verify(d => d.Close(It.IsAny<vsSaveChanges>()), Times.Never);

            // A project with nothing set up cannot be searched, and the failure surfaces as
            // Exception with the file path in its message.
            var error = Assert.Throws<Exception>(() => DteProjectUtils.CloseImportedDocumentIfOpen(Mock.Of<Project>(), "/proj/src/main.c"));
            Assert.StartsWith("FailedToCloseOpenDocumentBeforeImport : /proj/src/main.c", error.Message);
        }
    }
}
