using Teltarex.Studio.Extensibility.Toolchain;

namespace Teltarex.Studio.Services
{
    public interface SToolchainService
    {
    }

    /// <summary>
    /// The toolchain manager: the toolchains installed in the studio.
    /// </summary>
    public interface IToolchainService
    {
        IToolchain GetToolchain(string name, string flavour);
    }
}
