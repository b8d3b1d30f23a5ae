/*
 * Runs the logging, settings-file, branding, help-viewer and active-project helpers against the
 * services that the shared Host registered. Results are read back from Host's StatusWindow
 * reports, from files, or from the Host's container. Because Host and its container are shared by
 * every test in the collection, each test clears or restores what it changes.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.Shell.Interop;
using Moq;
using Teltarex.Studio.Internal;
using Teltarex.Studio.Services;
using Teltarex.VsIde.AvrStudio.Utils;
using Teltarex.VsIde.AvrStudio.Utils.Help;
using Xunit;

namespace Teltarex.Utilities.Tests.Services
{
    [Collection(Host.Collection)]
    public class HostServiceTests
    {
        private readonly Host host;

        public HostServiceTests(Host host)
        {
            this.host = host;
            // xUnit builds a new instance per test but shares Host, so clearing here leaves only
            // this test's reports to assert on.
            host.StatusWindow.Reports.Clear();
        }

        [Fact]
        public void Logger_ReportsEachSeverityWithItsComponentId()
        {
            var core = new CoreException(new Status(9, StatusSeverity.Warning, "core"));

            // LogInfo takes the message first and LogWarning the id first. LogError with a string
            // is expected to report under component id -1.
            Logger.LogInfo("info", 5);
            Logger.LogWarning(7, "warning");
            Logger.LogError("error");
            Logger.LogError(core);

            var reports = host.StatusWindow.Reports;
            Assert.Equal(new[] { "Info 5 info", "Warning 7 warning", "Error -1 error" },
                         reports.Take(3).Select(s => s.Severity + " " + s.ComponentId + " " + s.Message));
            // A CoreException's own Status object is reported, not a copy.
            Assert.Same(core.Status, reports[3]);
        }

        [Fact]
        public void SettingsFile_GivesItsPropertiesWithTheirConfiguration()
        {
            // ToolchainFlavour has no Configuration attribute, so its ConfigName is expected to be
            // empty.
            var file = WriteTemporaryFile("<Properties schemaVersion=\"1.0\"><ToolchainFlavour>Native</ToolchainFlavour>"
                                        + "<OutputType Configuration=\"Debug\">Executable</OutputType></Properties>");

            var properties = ProjectSettingsFileParser.GetProjectProperties(file)
                .Select(p => p.Item1 + "=" + p.Item2.Value + "@" + p.Item2.ConfigName);

            Assert.Equal(new[] { "ToolchainFlavour=Native@", "OutputType=Executable@Debug" }, properties);
        }

        [Fact]
        public void SettingsFile_OfAnotherSchemaGivesNoneAndAMalformedOneReportsAnError()
        {
            // A schema other than 1.0 yields nothing and reports nothing.
            Assert.Empty(ProjectSettingsFileParser.GetProjectProperties(WriteTemporaryFile("<Properties schemaVersion=\"2.0\"><A>1</A></Properties>")));
            Assert.Empty(host.StatusWindow.Reports);

            // Truncated XML also yields nothing, but reports exactly one Error.
            Assert.Empty(ProjectSettingsFileParser.GetProjectProperties(WriteTemporaryFile("<Properties schemaVersion=\"1.0\"><A>")));
            var report = Assert.Single(host.StatusWindow.Reports);
            Assert.Equal(StatusSeverity.Error, report.Severity);
            Assert.Equal("Unable to load the ProjectSettings file", report.Message);
        }

        [Fact]
        public void Branding_ComesFromTheStudioInfo()
        {
            // Every value comes from the StudioInfo that Host registered.
            Assert.Equal("Teltarex", Branding.CompanyName);
            Assert.Equal("Teltarex Studio", Branding.ProductName);
            Assert.Equal("Teltarex Studio 7.0", Branding.DisplayName);
            Assert.Equal(new Version(7, 0, 2542), Branding.Version);
            Assert.Equal("14.0", Branding.IsolatedShellVersion);
            Assert.Equal("build 2542", Branding.BuildInfo);
        }

        [Fact]
        public void HelpViewer_IsStartedWithTheCatalogTheQueryAndTheLaunchingApp()
        {
            Assert.Equal(HelpManagerConfiguration.DefaultHelpCatalog, HelpManagerConfiguration.HelpCatalogBase);
            var log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Stubs.HlpViewer.Program.LogFileName);
            // Deleting the old log first means the wait below only succeeds once this call's
            // viewer has written it.
            File.Delete(log);

            // The expected query shows the surrounding spaces and the quotes removed.
            HelpViewer.OpenFromId(" teltarex;device:\"ATmega328P\" ");

            // The viewer runs as a separate process and writes the log from its own base
            // directory. The test waits up to 100 polls of 100 ms, that is 10 s.
            for (int i = 0; i < 100 && !File.Exists(log); i++)
            {
                System.Threading.Thread.Sleep(100);
            }
            Assert.Equal("/catalogName TeltarexStudio70 /helpQuery method=page&id=teltarex;device:ATmega328P /launchingApp Teltarex,Teltarex Studio,7.0",
                         File.ReadAllText(log).Trim());
        }

        [Fact]
        public void ActiveProject_IsTheFirstOfTheDteRegisteredByTheHost()
        {
            // With no SDTE service in the container, GetActiveProject throws.
            Assert.Throws<InvalidOperationException>(() => ProjectHelper.GetActiveProject());

            var project = Mock.Of<EnvDTE.Project>();
            var dte = new Mock<EnvDTE.DTE>();
            dte.Setup(d => d.ActiveSolutionProjects).Returns(new object[] { project });
            // dte.As<SDTE>() makes the same mock also implement SDTE, so it can be registered
            // under that key.
            host.Services.AddService(typeof(SDTE), dte.As<SDTE>().Object);
            try
            {
                Assert.Same(project, ProjectHelper.GetActiveProject());
            }
            finally
            {
                // Removing it in finally keeps the shared container unchanged for the other tests
                // in the collection.
                host.Services.RemoveService(typeof(SDTE));
            }
        }

        private static string WriteTemporaryFile(string text)
        {
            // GetTempFileName creates an empty file, which is then overwritten.
            var file = Path.GetTempFileName();
            File.WriteAllText(file, text);
            return file;
        }
    }
}
