using System.Collections.Generic;

namespace Teltarex.Studio.Services.Device
{
    public interface IDevice
    {
        string Name { get; }
        uint Signature { get; }
        uint JtagId { get; }
        string Family { get; }
        IEnumerable<IVariant> Variants { get; }
        IEnumerable<IPeripheral> Peripherals { get; }

        /// <summary>
        /// The size in bytes of the memory in the given address space, such as "prog", "data" or
        /// "eeprom"; zero when the device has none.
        /// </summary>
        long GetMemorySize(string addressSpace);
    }

    public interface IVariant
    {
        /// <summary>
        /// The highest clock speed, in Hz.
        /// </summary>
        long SpeedMax { get; }

        /// <summary>
        /// The supply voltage range, in volts.
        /// </summary>
        double VccMin { get; }
        double VccMax { get; }
    }

    public interface IPeripheral
    {
        IEnumerable<IRegisterGroup> RegisterGroups { get; }
    }

    public interface IRegisterGroup
    {
        IEnumerable<IRegister> Registers { get; }
    }

    public interface IRegister
    {
        string Name { get; }
        IEnumerable<IBitfield> Bitfields { get; }
    }

    public interface IBitfield
    {
        string Name { get; }
    }
}
