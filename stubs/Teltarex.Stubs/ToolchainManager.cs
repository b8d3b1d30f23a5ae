// Stand-in for the studio's toolchain manager, which belongs to the host. It holds the
// toolchains its host registers, each by name and flavour.
using System;
using System.Collections.Generic;
using Teltarex.Studio.Extensibility.Toolchain;
using Teltarex.Studio.Services;

namespace Teltarex.Stubs
{
    public class ToolchainManager : SToolchainService, IToolchainService
    {
        private readonly Dictionary<Tuple<string, string>, IToolchain> toolchains = new Dictionary<Tuple<string, string>, IToolchain>();

        public void Register(string name, string flavour, string toolchainType)
        {
            toolchains[Tuple.Create(name, flavour)] = new Toolchain(toolchainType);
        }

        /// <summary>
        /// Throws KeyNotFoundException for a toolchain that was not registered.
        /// </summary>
        public IToolchain GetToolchain(string name, string flavour)
        {
            return toolchains[Tuple.Create(name, flavour)];
        }

        private class Toolchain : IToolchain, IToolchainInfo
        {
            public Toolchain(string toolchainType)
            {
                ToolchainType = toolchainType;
            }

            public IToolchainInfo Info { get { return this; } }
            public string ToolchainType { get; private set; }
        }
    }
}
