using System;

namespace Teltarex.Studio.Services
{
    public enum StatusSeverity
    {
        Info,
        Warning,
        Error
    }

    /// <summary>
    /// One report for the status window: who reports it, how severe it is, and what happened.
    /// </summary>
    public class Status
    {
        public Status(int componentId, StatusSeverity severity, string message, Exception exception = null)
        {
            ComponentId = componentId;
            Severity = severity;
            Message = message;
            Exception = exception;
        }

        public int ComponentId { get; private set; }
        public StatusSeverity Severity { get; private set; }
        public string Message { get; private set; }
        public Exception Exception { get; private set; }
    }

    /// <summary>
    /// An exception that carries the Status to report for it.
    /// </summary>
    public class CoreException : Exception
    {
        public CoreException(Status status)
            : base(status.Message, status.Exception)
        {
            Status = status;
        }

        public Status Status { get; private set; }
    }
}
