// Stand-in for the studio's status and output window, which belongs to the host. It writes each
// status to the console and keeps what was reported.
using System;
using System.Collections.Generic;
using Teltarex.Studio.Services;

namespace Teltarex.Stubs
{
    public class StatusWindow : SStatusReportService, IStatusReportService
    {
        public StatusWindow()
        {
            Reports = new List<Status>();
        }

        public IList<Status> Reports { get; private set; }

        public void ReportStatus(Status status)
        {
            Reports.Add(status);
            Console.WriteLine("{0} [{1}] {2}", status.Severity, status.ComponentId, status.Message);
        }

        public void ReportError(string message)
        {
            ReportStatus(new Status(-1, StatusSeverity.Error, message));
        }
    }
}
