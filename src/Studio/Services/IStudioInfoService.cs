using System;

namespace Teltarex.Studio.Services
{
    public interface SStudioInfoService
    {
    }

    /// <summary>
    /// The product information of the running studio.
    /// </summary>
    public interface IStudioInfoService
    {
        string CompanyName { get; }
        string ProductName { get; }
        string DisplayName { get; }
        Version ProductVersion { get; }
        string IsolatedShellVersion { get; }
        string BuildInfo { get; }
    }
}
