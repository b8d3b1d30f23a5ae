using EnvDTE;
using System;
using System.Runtime.Versioning;
using System.Xml;
using System.Collections.Generic;
using Teltarex.Studio.Services;

namespace Teltarex.Utilities
{
    public class ProjectSettingsFileParser
    {
        public class PropertyValues
        {
            public PropertyValues(string value, string configName)
            {
                Value = value;
                ConfigName = configName;
            }
            public string Value { get; }
            public string ConfigName { get; }
        }

        /// <summary>
        /// Returns an empty list, never null, when the file is missing, malformed, or not schema
        /// version 1.0.
        /// </summary>
        public static IEnumerable<Tuple<string, PropertyValues>> GetProjectProperties(string settingsFile)
        {
            List<Tuple<string, PropertyValues>> properties = new List<Tuple<string, PropertyValues>>();
            XmlDocument doc;
            try
            {
                doc = new XmlDocument();
                doc.Load(settingsFile);

                //verify we have a valid document based on the 1.0 schema

                if (doc != null)
                {
                    var rootNode = doc.SelectSingleNode("Properties");
                    // Only schema version "1.0" is accepted; any other version silently yields no
                    // properties.
                    if (rootNode?.Attributes != null && rootNode.Attributes.GetNamedItem("schemaVersion") != null && rootNode.Attributes.GetNamedItem("schemaVersion").Value == "1.0")
                    {
                        // Every child element of the root becomes one entry, keyed by its element
                        // name, so the same name may appear several times with different
                        // configurations.
                        foreach (XmlNode nextProperty in rootNode.SelectNodes("*"))
                        {
                            // A property without a Configuration attribute gets an empty
                            // configuration name, meaning it applies to all configurations.
                            var currentConfigName = string.Empty;
                            if (nextProperty.Attributes != null && nextProperty.Attributes.GetNamedItem("Configuration") != null)
                            {
                                currentConfigName = nextProperty.Attributes.GetNamedItem("Configuration").Value;
                            }
                            PropertyValues newProperty = new PropertyValues(nextProperty.InnerText, currentConfigName);
                            properties.Add(new Tuple<string, PropertyValues>(nextProperty.Name, newProperty));
                        }
                    }
                }
            }
            catch
            {
                // unable to parse the file... It should be valid and we did verify the schemaVersion, so
                // something really unexpected happened this should almost never happen
                ATServiceProvider.StatusService.ReportError("Unable to load the ProjectSettings file");
            }

            // On a load failure the error is reported through the status service and whatever was
            // collected so far is returned.
            return properties;
        }
    }
}
