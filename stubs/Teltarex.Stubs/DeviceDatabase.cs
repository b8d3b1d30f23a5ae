// Stand-in for the studio's device database (the device service and the pack device manager),
// which belongs to the host. It answers every query from Devices.xml in the program's folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Teltarex.Studio.Extensibility.Toolchain;
using Teltarex.Studio.Services.Device;
using Teltarex.Studio.Services.Pack;

namespace Teltarex.Stubs
{
    public class DeviceDatabase : SDeviceInfoService, IDeviceInfoService, IDeviceManager
    {
        private readonly List<Device> devices;

        public DeviceDatabase()
        {
            string dataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Devices.xml");
            devices = XDocument.Load(dataFile).Root.Elements("device").Select(element => new Device(element)).ToList();
        }

        public IEnumerable<PackDeviceInfo> Devices
        {
            get { return devices.Select(device => new PackDeviceInfo { Name = device.Name }); }
        }

        public IEnumerable<string> GetFamilies()
        {
            return devices.Select(device => device.Family).Distinct(StringComparer.OrdinalIgnoreCase);
        }

        public IEnumerable<IDevice> GetDevices(IEnumerable<string> families)
        {
            return devices.Where(device => families.Contains(device.Family, StringComparer.OrdinalIgnoreCase));
        }

        public IDevice GetDeviceFromName(string deviceName)
        {
            return devices.FirstOrDefault(device => string.Equals(device.Name, deviceName, StringComparison.OrdinalIgnoreCase));
        }

        public Platforms GetPlatform(string deviceName)
        {
            var device = (Device)GetDeviceFromName(deviceName);
            if (device == null)
            {
                throw new ArgumentException(string.Format("The device database holds no device '{0}'.", deviceName));
            }
            return device.Architecture;
        }

        private class Device : IDevice
        {
            private readonly Dictionary<string, long> memorySizes;

            public Device(XElement data)
            {
                Name = (string)data.Attribute("name");
                Family = (string)data.Attribute("family");
                Architecture = (Platforms)Enum.Parse(typeof(Platforms), (string)data.Attribute("architecture"));
                Signature = Convert.ToUInt32((string)data.Attribute("signature") ?? "0", 16);
                JtagId = Convert.ToUInt32((string)data.Attribute("jtagid") ?? "0", 16);
                memorySizes = data.Elements("memory").ToDictionary(memory => (string)memory.Attribute("space"), memory => (long)memory.Attribute("size"));
                Variants = data.Elements("variant").Select(variant => new Variant((long)variant.Attribute("speedmax"), (double)variant.Attribute("vccmin"), (double)variant.Attribute("vccmax"))).ToList();
                Peripherals = data.Elements("peripheral").Select(peripheral => new Peripheral(peripheral)).ToList();
            }

            public string Name { get; private set; }
            public string Family { get; private set; }
            public Platforms Architecture { get; private set; }
            public uint Signature { get; private set; }
            public uint JtagId { get; private set; }
            public IEnumerable<IVariant> Variants { get; private set; }
            public IEnumerable<IPeripheral> Peripherals { get; private set; }

            public long GetMemorySize(string addressSpace)
            {
                long size;
                return memorySizes.TryGetValue(addressSpace, out size) ? size : 0;
            }
        }

        private class Variant : IVariant
        {
            public Variant(long speedMax, double vccMin, double vccMax)
            {
                SpeedMax = speedMax;
                VccMin = vccMin;
                VccMax = vccMax;
            }

            public long SpeedMax { get; private set; }
            public double VccMin { get; private set; }
            public double VccMax { get; private set; }
        }

        private class Peripheral : IPeripheral, IRegisterGroup
        {
            public Peripheral(XElement data)
            {
                Registers = data.Elements("register").Select(register => new Register(register)).ToList();
            }

            // The data gives each peripheral one group of registers.
            public IEnumerable<IRegisterGroup> RegisterGroups { get { return new IRegisterGroup[] { this }; } }
            public IEnumerable<IRegister> Registers { get; private set; }
        }

        private class Register : IRegister
        {
            public Register(XElement data)
            {
                Name = (string)data.Attribute("name");
                Bitfields = data.Elements("bitfield").Select(bitfield => new Bitfield((string)bitfield.Attribute("name"))).ToList();
            }

            public string Name { get; private set; }
            public IEnumerable<IBitfield> Bitfields { get; private set; }
        }

        private class Bitfield : IBitfield
        {
            public Bitfield(string name)
            {
                Name = name;
            }

            public string Name { get; private set; }
        }
    }
}
