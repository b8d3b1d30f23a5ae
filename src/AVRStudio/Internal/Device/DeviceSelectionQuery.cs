/*
 * Describes the device columns that a device selection query can request, and how each column's
 * text is read from an IDevice. The static constructor builds QueryInfoTable once. Each table
 * entry joins a field name, a display header and a getter delegate. QueryFields lists every
 * column, and QueryFieldsForSearch lists the five of them used for filtering. The getters turn
 * device data into strings and put the shared "N/A" marker in place of any value that is missing
 * or not positive. This way, every cell of a column can be shown as text.
 */
using System.Collections.Generic;
using System.Linq;
using Teltarex.Studio.Services.Device;

namespace Teltarex.AVRStudio.Internal.Device
{
    /// <summary>
    /// Each entry joins one query field key to its column header and to the function that reads the
    /// column's text from a device.
    /// </summary>
    public class DeviceSelectionQueryInfo
    {
        /// <summary>
        /// The field name
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// Delagate to get the field value
        /// </summary>
        public System.Func<IDevice, string> FieldValue { get; set; }

        /// <summary>
        /// Field value for displaying in grid view headers
        /// </summary>
        public string DisplayName { get; set; }

    }

    /// <summary>
    /// Provides the device filter and Query Information
    /// </summary>
    public static class DeviceSelectionQuery
    {
        internal const string NotAvailable = "N/A";
        /// <summary>
        /// This is the divisor that turns the first variant's SpeedMax into whole megahertz for the
        /// Speed column.
        /// </summary>
        private const int OneMegaHertz = 1000000;

        // Property Query Field Names and their corresponding Display name
        public const string QueryFieldDeviceName = "Name";
        public const string QueryFieldSignature = "Signature";
        public const string QueryFieldJtagId = "JtagId";
        public const string QueryFieldProgramMemory = "ProgMem";
        public const string QueryFieldDataMemory = "DataMem";
        public const string QueryFieldEeprom = "EEPROM";
        public const string QueryFieldSpeed = "Speed";
        public const string QueryFieldVcc = "Vcc";
        public const string QueryFieldFamily = "Family";

        /// <summary>
        /// The headers differ from the field keys in two cases: "JtagId" shows as "JTAG Id", and
        /// "ProgMem" shows as "App./Boot Memory".
        /// </summary>
        public const string QueryDisplayNameDeviceName = "Name";
        public const string QueryDisplayNameSignature = "Signature";
        public const string QueryDisplayNameJtagId = "JTAG Id";
        public const string QueryDisplayNameProgramMemory = "App./Boot Memory";
        public const string QueryDisplayNameDataMemory = "Data Memory";
        public const string QueryDisplayNameEeprom = "EEPROM";
        public const string QueryDisplayNameSpeed = "Speed";
        public const string QueryDisplayNameVcc = "Vcc";
        public const string QueryDisplayNameFamily = "Family";

        // Fields requested when run a device selection query
        public static readonly string[] QueryFields =
        {
            QueryFieldDeviceName,
            QueryFieldSignature,
            QueryFieldJtagId,
            QueryFieldProgramMemory,
            QueryFieldDataMemory,
            QueryFieldEeprom,
            QueryFieldSpeed,
            QueryFieldVcc,
            QueryFieldFamily
        };

        //Fields used to filter the device
        public static readonly string[] QueryFieldsForSearch =
        {
            QueryFieldDeviceName,
            QueryFieldProgramMemory,
            QueryFieldDataMemory,
            QueryFieldEeprom,           
            QueryFieldFamily            
        };

        /// <summary>
        /// The table is keyed case-insensitively, so "progmem" finds the ProgMem entry. The table
        /// is set only in the static constructor.
        /// </summary>
        public static IDictionary<string, DeviceSelectionQueryInfo> QueryInfoTable { get; private set; }

        static DeviceSelectionQuery()
        {
            // The dictionary must exist before InitializeQueryInfoTable runs, because that method
            // only adds to it.
            QueryInfoTable = new Dictionary<string, DeviceSelectionQueryInfo>(System.StringComparer.InvariantCultureIgnoreCase);
            InitializeQueryInfoTable();
        }

        /// <summary>
        /// Initializes the query info table.
        /// </summary>
        private static void InitializeQueryInfoTable()
        {
            // Dictionary.Add throws on a key that is already present, even one that differs only
            // in case. Each field constant can therefore be registered only once.
            QueryInfoTable.Add(QueryFieldDeviceName, new DeviceSelectionQueryInfo()
            {
                FieldName = QueryFieldDeviceName,
                FieldValue = GetDeviceName,
                DisplayName = QueryDisplayNameDeviceName
            });
            QueryInfoTable.Add(QueryFieldSignature, new DeviceSelectionQueryInfo()
            {
                FieldName = QueryFieldSignature,
                FieldValue = GetSignature,
                DisplayName = QueryDisplayNameSignature
            });
            QueryInfoTable.Add(QueryFieldJtagId, new DeviceSelectionQueryInfo()
            {
                FieldName = QueryFieldJtagId,
                FieldValue = GetJtagId, 
                DisplayName = QueryDisplayNameJtagId
            });
            QueryInfoTable.Add(QueryFieldProgramMemory, new DeviceSelectionQueryInfo()
            {
                FieldName = QueryFieldProgramMemory,
                FieldValue = GetProgramMemory,
                DisplayName = QueryDisplayNameProgramMemory
            });
            QueryInfoTable.Add(QueryFieldDataMemory, new DeviceSelectionQueryInfo()
            {
                FieldName = QueryFieldDataMemory,
                FieldValue = GetDataMemory, 
                DisplayName = QueryDisplayNameDataMemory
            });
            QueryInfoTable.Add(QueryFieldEeprom, new DeviceSelectionQueryInfo()
            {
                FieldName = QueryFieldEeprom,
                FieldValue = GetEeprom, 
                DisplayName = QueryDisplayNameEeprom
            });
            QueryInfoTable.Add(QueryFieldSpeed, new DeviceSelectionQueryInfo()
            {
                FieldName = QueryFieldSpeed,
                FieldValue = GetSpeed, 
                DisplayName = QueryDisplayNameSpeed
            });
            QueryInfoTable.Add(QueryFieldVcc, new DeviceSelectionQueryInfo()
            {
                FieldName = QueryFieldVcc,
                FieldValue = GetVcc, 
                DisplayName = QueryDisplayNameVcc
            });
            QueryInfoTable.Add(QueryFieldFamily, new DeviceSelectionQueryInfo()
            {
                FieldName = QueryFieldFamily,
                FieldValue = GetDeviceFamily, 
                DisplayName = QueryDisplayNameFamily
            });
        }

        private static string GetDeviceName(IDevice device) { return device.Name; }
        /// <summary>
        /// The text comes from the ToString of whatever type Signature has.
        /// </summary>
        private static string GetSignature(IDevice device) { return device.Signature.ToString(); }
        private static string GetJtagId(IDevice device) { return device.JtagId.ToString(); }
        private static string GetDeviceFamily(IDevice device) { return device.Family; }

        private static string GetSpeed(IDevice device)
        {
            // Only the first variant is read. ElementAtOrDefault gives null for an empty Variants
            // sequence, which leads to "N/A" instead of an exception.
            var variant = device.Variants.ElementAtOrDefault(0);
            // For example, a SpeedMax of 20000000 gives "20".
            return variant != null ? ( variant.SpeedMax/OneMegaHertz ).ToString() : NotAvailable;
        }

        private static string GetVcc(IDevice device)
        {
            var variant = device.Variants.ElementAtOrDefault(0);
            // The minimum and maximum are joined with a slash, minimum first. If the device has no
            // variant, the result is "N/A".
            return variant != null ? string.Format("{0}/{1}", variant.VccMin, variant.VccMax) : NotAvailable;
        }

        public static string GetEeprom(IDevice device)
        {
            var eeprom = device.GetMemorySize("eeprom");
            // A size of zero or less is shown as "N/A". Any positive size is shown as the raw
            // number, with no unit change.
            return ( eeprom > 0 ) ? eeprom.ToString() : NotAvailable;
        }

        public static string GetDataMemory(IDevice device)
        {
            var data = device.GetMemorySize("data");
            // This follows the same rule as GetEeprom, reading the "data" memory instead.
            return ( data > 0 ) ? data.ToString() : NotAvailable;
        }

        public static string GetProgramMemory(IDevice device)
        {
            var prog = device.GetMemorySize("prog");
            // This size is shown in units of 1024. For example, 32768 gives "32", and integer
            // division drops any remainder, so 1500 gives "1".
            return ( prog > 0 ) ? ( prog/1024 ).ToString() : NotAvailable;
        }
    }
}
