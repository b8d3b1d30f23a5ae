/*
 * Declares a toolchain, whose Info gives the toolchain's type as a string.
 */
namespace Teltarex.Studio.Extensibility.Toolchain
{
    public interface IToolchain
    {
        IToolchainInfo Info { get; }
    }

    public interface IToolchainInfo
    {
        string ToolchainType { get; }
    }
}
