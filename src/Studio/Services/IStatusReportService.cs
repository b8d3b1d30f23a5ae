namespace Teltarex.Studio.Services
{
    public interface SStatusReportService
    {
    }

    /// <summary>
    /// The studio's status and output window.
    /// </summary>
    public interface IStatusReportService
    {
        void ReportStatus(Status status);

        void ReportError(string message);
    }
}
