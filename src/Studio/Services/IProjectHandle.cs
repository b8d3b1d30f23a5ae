namespace Teltarex.Studio.Services
{
    /// <summary>
    /// A project of the studio, as its properties are read.
    /// </summary>
    public interface IProjectHandle
    {
        string GetProperty(string propertyName);
    }
}
