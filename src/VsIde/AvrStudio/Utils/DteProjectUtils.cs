/*
 * Static helpers that drive the development environment through the DTE automation object: closing
 * open documents by path, reading and writing project properties through a late-bound project
 * object, finding project items by name and kind, and closing, showing or creating solutions and
 * projects. The methods that need the DTE fetch it from the global service provider on each call,
 * so the class holds no state beyond the config folder name. CreateNewProject runs a project
 * template wizard, then saves the solution and returns the solution file path.
 */
using Teltarex.Studio.Extensibility.Toolchain;
using Teltarex.Studio.Services;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace Teltarex.VsIde.AvrStudio.Utils
{
	using Project = EnvDTE.Project;
	using Language = Teltarex.Studio.Extensibility.Toolchain.Language;
	
	public static class DteProjectUtils
	{
		
		public static void CloseImportedDocumentIfOpen(Project project, string destinationPathInProjectFolder)
		{
			try
			{
				// Forward slashes become the platform separator so the path can match
				// Document.FullName; the match ignores case, and every matching document is saved
				// before it closes.
				string destinationPath = destinationPathInProjectFolder.Replace('/', Path.DirectorySeparatorChar);
				foreach (Document document in project.DTE.Documents)
				{
					if (string.Compare(document.FullName, destinationPath, true) == 0)
					{
						document.Close(vsSaveChanges.vsSaveChangesYes);
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure, including one from Close, surfaces as a plain Exception carrying
				// the requested path and the original message.
				throw new Exception(string.Format("FailedToCloseOpenDocumentBeforeImport : {0} {1}", destinationPathInProjectFolder, ex.Message));
			}
		}
		
		/// <summary>
		/// The call is resolved at run time on the project's Object, and the result is an empty
		/// string when the project or its Object is null.
		/// </summary>
		public static string GetProjectProperty(dynamic project, string propertyName)
		{
			if (project != null && project.Object != null)
			{
				return (string)project.Object.GetProjectProperty(propertyName);
			}
			return string.Empty;
		}

		
		/// <summary>
		/// Does nothing when the project or its Object is null.
		/// </summary>
		public static void SetPropertyValue(dynamic project, string propertyName, string propertyValue)
		{
			if (project != null && project.Object != null)
			{
				project.Object.SetProjectProperty(propertyName, propertyValue);
			}
		}

		
		public static ProjectItem GetProjectItem(string itemName, ProjectItems projectItems, string projectItemType, out bool exists)
		{
			if (itemName == null)
			{
				throw new ArgumentNullException("itemName");
			}
			if (projectItems == null)
			{
				throw new ArgumentNullException("projectItems");
			}
			ProjectItem result = null;
			exists = false;
			// The first item whose name matches, ignoring case, wins; a null or empty
			// projectItemType accepts any kind. With no match the result is null and exists stays
			// false.
			foreach (ProjectItem projectItem in projectItems)
			{
				bool kindMatches = true;
				if (!string.IsNullOrEmpty(projectItemType))
				{
					kindMatches = (string.Compare(projectItem.Kind, projectItemType, true) == 0);
				}
				if (kindMatches && (string.Compare(projectItem.Name, itemName, true) == 0))
				{
					result = projectItem;
					exists = true;
					break;
				}
			}
			return result;
		}
		
		public static Language GetProjectLanguage(Project project)
		{
			string projectProperty = DteProjectUtils.GetProjectProperty(project, "Language");
			Language result;
			// If the Language property is empty or names no member, TryParse leaves result at the
			// enum's default value, and that value is returned.
			Enum.TryParse<Language>(projectProperty, true, out result);
			return result;
		}
		
		public static string GetLanguageSrcFileExtension(Project project)
		{
			DteProjectUtils.GetProjectLanguage(project);
			return ".c";
		}
		
		public static string ProjectConfigFolderName = "Config";
		
		public static string GetSolutionName()
		{
			string solutionName = string.Empty;
			DTE dte = Package.GetGlobalService(typeof(DTE)) as DTE;
			if (dte != null && dte.Solution != null)
			{
				// Gives the solution file name without its extension, so Demo.atsln gives Demo.
				solutionName = Path.GetFileNameWithoutExtension(dte.Solution.FullName);
			}
			return solutionName;
		}

		
		public static void CloseExistingSolution()
		{
			try
			{
				DTE dte = (DTE)Package.GetGlobalService(typeof(DTE));
				if (dte == null)
				{
					throw new Exception("Could not get DTE object from DTE global service.");
				}
				if (dte.Solution != null && dte.Solution.IsOpen)
				{
					// Passing false closes the solution without saving it first.
					dte.Solution.Close(false);
				}
			}
			catch (Exception ex)
			{
				throw new Exception(string.Format("Failed to close existing solution. {0}", ex.Message), ex.InnerException);
			}
		}
		
		public static void OpenSolutionExplorer()
		{
			try
			{
				DTE dte = (DTE)Package.GetGlobalService(typeof(DTE));
				if (dte == null)
				{
					throw new Exception("Could not get DTE object from DTE global service.");
				}
				dte.ExecuteCommand("View.SolutionExplorer", "");
			}
			catch (Exception ex)
			{
				// Failures are not rethrown: they become a warning status with code 21500 when the
				// status service is available, and are dropped otherwise.
				IStatusReportService statusService = Package.GetGlobalService(typeof(SStatusReportService)) as IStatusReportService;
				if (statusService != null)
				{
					statusService.ReportStatus(new Status(21500, StatusSeverity.Warning, string.Format("Could not open the Solution Explorer. {0}", ex.Message), ex.InnerException));
				}
			}
		}
		
		public static string CreateNewProject(string projectTemplateFileName, string projectLanguageName, string createProjDirectory, string projectName, string solutionName, bool addToSolution)
		{
			DTE dte = (DTE)Package.GetGlobalService(typeof(DTE));
			if (dte == null)
			{
				throw new Exception("Could not get DTE object from DTE global service.");
			}
			string projectTemplate = ((Solution2)dte.Solution).GetProjectTemplate(projectTemplateFileName, projectLanguageName);
			string projectDirectory;
			string solutionFilePath = string.Empty;
			// Example: createProjDirectory Work, solutionName Demo, projectName Blink. Adding to
			// the open solution puts the project in Work\Blink; otherwise the solution file is
			// Work\Demo\Demo.atsln and the project goes to Work\Demo\Blink.
			string solutionFileName = solutionName + ".atsln";
			if (addToSolution)
			{
				projectDirectory = Path.Combine(createProjDirectory, projectName);
			}
			else
			{
				string solutionDirectory = Path.Combine(createProjDirectory, solutionName);
				solutionFilePath = Path.Combine(solutionDirectory, solutionFileName);
				projectDirectory = Path.Combine(solutionDirectory, projectName);
			}
			// The fifth entry is true only when a new solution is being created; the project name
			// and the directory computed above are the second and third entries.
			object[] wizardParameters = new object[]
			{
				"{0F90E1D0-4999-11D1-B6D1-00A0C90F2744}",
				projectName,
				projectDirectory,
				"",
				!addToSolution,
				solutionFileName,
				true
			};
			dte.LaunchWizard(projectTemplate, ref wizardParameters);
			if (addToSolution)
			{
				// When the project is added to an existing solution it becomes the startup
				// project, and the returned path is read back from the solution after the wizard
				// has run.
				dte.Solution.Properties.Item("StartupProject").Value = projectName;
				solutionFilePath = dte.Solution.FileName;
			}
			IVsSolution vsSolution = Package.GetGlobalService(typeof(IVsSolution)) as IVsSolution;
			if (vsSolution != null)
			{
				// The save is skipped without error when the IVsSolution service cannot be
				// obtained.
				vsSolution.SaveSolutionElement(0U, null, 0U);
			}
			return solutionFilePath;
		}
	}
}
