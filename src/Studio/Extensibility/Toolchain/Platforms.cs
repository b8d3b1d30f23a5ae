namespace Teltarex.Studio.Extensibility.Toolchain
{
    /// <summary>
    /// AVR8 comes first: it is the platform a legacy toolchain name maps by when no device is given.
    /// </summary>
    public enum Platforms
    {
        AVR8,
        AVR32,
        ARM
    }

    /// <summary>
    /// The values of a project's "Language" property.
    /// </summary>
    public enum Language
    {
        C,
        CPP,
        Assembly
    }
}
