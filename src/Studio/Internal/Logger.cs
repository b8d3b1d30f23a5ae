/*
 * Static logging helpers that wrap a message, an optional component id and an optional exception
 * into a Status of Info, Warning or Error severity, then send it to the status service. Overloads
 * without a component id use -1. The overloads that also intern the message throw on a null
 * message, since string.Intern rejects null.
 */
using Teltarex.Studio.Services;
using System;

namespace Teltarex.Studio.Internal
{
    public class Logger
    {
        /// <summary>
        /// Component id used by the overloads that take none; it matches LogInfo's default.
        /// </summary>
        private static int unknown = -1;

        public static void LogInfo(string message, int componentId = -1)
        {
            Status status = new Status(componentId, StatusSeverity.Info, string.Intern(message));

            ATServiceProvider.StatusService.ReportStatus(status);
        }

        /// <summary>
        /// Overloads taking a component id pass the message without interning it, except LogInfo.
        /// </summary>
        public static void LogWarning(int componentId, string message)
        {
            Status status = new Status(componentId, StatusSeverity.Warning, message);
            ATServiceProvider.StatusService.ReportStatus(status);
        }
        public static void LogWarning(int componentId, string message, Exception ex)
        {
            Status status = new Status(componentId, StatusSeverity.Warning, message, ex);
            ATServiceProvider.StatusService.ReportStatus(status);
        }

        public static void LogWarning(string message)
        {
            Status status = new Status(unknown, StatusSeverity.Warning, string.Intern(message));
            ATServiceProvider.StatusService.ReportStatus(status);
        }

        public static void LogWarning(string message, Exception ex)
        {
            Status status = new Status(unknown, StatusSeverity.Warning, string.Intern(message), ex);
            ATServiceProvider.StatusService.ReportStatus(status);
        }

        public static void LogError(string message)
        {
            Status status = new Status(unknown, StatusSeverity.Error, string.Intern(message));
            ATServiceProvider.StatusService.ReportStatus(status);
        }

        public static void LogError(int compId, string message)
        {
            Status status = new Status(compId, StatusSeverity.Error, message);
            ATServiceProvider.StatusService.ReportStatus(status);
        }

        public static void LogError(string message, Exception ex)
        {
            Status status = new Status(unknown, StatusSeverity.Error, string.Intern(message), ex);
            ATServiceProvider.StatusService.ReportStatus(status);
        }

        public static void LogError(Status status)
        {
            ATServiceProvider.StatusService.ReportStatus(status);
        }

        /// <summary>
        /// The status message comes from ex.Message, so a null exception throws before anything is
        /// reported.
        /// </summary>
        public static void LogError(Exception ex)
        {
            Status status = new Status(unknown, StatusSeverity.Error, string.Intern(ex.Message), ex);
            ATServiceProvider.StatusService.ReportStatus(status);
        }

        /// <summary>
        /// Reports the Status carried by the exception unchanged, adding no severity or component
        /// id here.
        /// </summary>
        public static void LogError(CoreException ex )
        {            
            ATServiceProvider.StatusService.ReportStatus(ex.Status);
        }
    }
}
