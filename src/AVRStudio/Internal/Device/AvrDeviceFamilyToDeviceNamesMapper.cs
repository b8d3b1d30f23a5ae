/*
 * Builds a case-insensitive map from each device family reported by the device service to the
 * names of its devices, plus an "All" entry that collects every name. Load must run before the
 * other methods, because it fetches the service that GetDeviceFamiliesList and the population
 * helpers query. The map is filled once, and later Load calls only refresh the service reference.
 */
using System;
using System.Collections.Generic;
using Teltarex.VsIde.AvrStudio.Utils;
using Teltarex.Studio.Services.Device;

namespace Teltarex.AVRStudio.Internal.Device
{
    public class AvrDeviceFamilyToDeviceNamesMapper
    {
        #region Data members

        /// <summary>
        /// Set only by Load and null until then, so calling GetDeviceFamiliesList first throws.
        /// </summary>
        private IDeviceInfoService m_deviceInfoService;

        #endregion

        #region Constructors

        public AvrDeviceFamilyToDeviceNamesMapper()
        {
            // Keys compare case-insensitively, so "XMEGA" and "xmega" name the same family, and a
            // family named "all" shares the "All" key.
            MapDeviceFamilyNameToDeviceNames = new Dictionary<string, IList<string>>(StringComparer.InvariantCultureIgnoreCase);
        }

        #endregion

        #region Public constants

        public const string AllDeviceFamilies = "All";

        #endregion

        #region Properties

        /// <summary>
        /// Gets the map between device family(like megaAVR, XMEGA, etc) and the devices belonging to that device family.
        /// </summary>
        public IDictionary<string, IList<string>> MapDeviceFamilyNameToDeviceNames
        {
            get;
            private set;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Populates:
        /// - map of device family name to device names
        /// </summary>
        public void Load()
        {
            m_deviceInfoService = Teltarex.Studio.Services.ATServiceProvider.DeviceService;

            // Populates only when the map is empty. After the first Load the map holds at least
            // the "All" entry, so repeated calls keep the existing map.
            if (MapDeviceFamilyNameToDeviceNames.Count == 0)
            {
                PopulateDeviceFamilyNameToSeriesNamesAndDeviceNamesMapping();
            }
        }

        /// <summary>
        /// Gets the list of device families.
        /// </summary>
        /// <returns>List of device family names.</returns>
        public IEnumerable<string> GetDeviceFamiliesList()
        {
            return m_deviceInfoService.GetFamilies();
        }

        #endregion

        #region Private methods

        /*******************
         * Preprocessing   *
         * starts here     *
         *******************/

        /// <summary>
        /// Populates map - device family name to device names 
        /// </summary>
        private void PopulateDeviceFamilyNameToSeriesNamesAndDeviceNamesMapping()
        {
            // Collects names from every family that loads, in family order, so a device listed
            // under two families appears twice. After the loop the list is stored under "All",
            // replacing any family entry that key matches.
            List<string> allSupportedDeviceNames = new List<string>();

            // Each family is handled in its own try block. If querying its devices throws, that
            // family gets no map entry and adds nothing to "All", and the remaining families
            // continue. A family listed twice is processed once.
            GetDeviceFamiliesList().ForEach(deviceFamily =>
                {
                    try
                    {
                        if (!MapDeviceFamilyNameToDeviceNames.ContainsKey(deviceFamily))
                        {
                            IList<string> deviceNameList;

                            GetSeriesListAndDeviceNameListForDeviceFamily(deviceFamily, out deviceNameList);

                            MapDeviceFamilyNameToDeviceNames[deviceFamily] = deviceNameList;

                            allSupportedDeviceNames.AddRange(deviceNameList);
                        }
                    }
                    catch (Exception )
                    {
                        // Ignore and proceed further
                    }
                });

            // Add an entry called "All" containing all device names
            MapDeviceFamilyNameToDeviceNames[AllDeviceFamilies] = allSupportedDeviceNames;
        }

        /*******************
        * Preprocessing   *
        * ends here       *
        *******************/


        private void GetSeriesListAndDeviceNameListForDeviceFamily(string familyName,
                                                                   out IList<string> outDeviceNameList)
        {
            outDeviceNameList = new List<string>();
            foreach (var deviceName in GetDevicesFromDeviceSummaryCache(familyName))
            {
                AddToDeviceNameList(deviceName, outDeviceNameList);
            }            
        }

        /// <summary>
        /// This is a lazy iterator: GetDevices is not called until enumeration starts. That happens
        /// inside the try block of the population loop, so its exceptions are caught there.
        /// </summary>
        private IEnumerable<string> GetDevicesFromDeviceSummaryCache(string familyName)
        {
            var devices = m_deviceInfoService.GetDevices(new string[] { familyName });
            foreach (var device in devices)
            {
                yield return device.Name;
            }
        }

        private static void AddToDeviceNameList(string deviceName, IList<string> deviceNameList)
        {
            try
            {
                deviceNameList.Add(deviceName);
            }
            catch (Exception )
            {
            }
        }
        #endregion
    }
}
