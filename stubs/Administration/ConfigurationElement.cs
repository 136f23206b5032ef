// Stand-in for the web server's configuration API (Microsoft.Web.Administration): one element of
// the configuration file, its attributes typed as the configuration schema types them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;

namespace Microsoft.Web.Administration
{
    public class ConfigurationElement
    {
        // The schema's types for the attributes that are not strings; enumerations hold their
        // names in the order of their numbers.
        private static readonly string[] BooleanAttributes = { "enabled", "dontLog", "logInUTF8", "localTimeRollover" };
        private static readonly Dictionary<string, string[]> EnumAttributes = new Dictionary<string, string[]>
        {
            { "centralLogFileMode", new[] { "Site", "CentralBinary", "CentralW3C" } },
            { "selectiveLogging", new[] { "LogAll", "LogSuccessful", "LogError" } },
            { "period", new[] { "MaxSize", "Daily", "Weekly", "Monthly", "Hourly" } },
            { "logFormat", new[] { "IIS", "NCSA", "W3C", "Custom" } },
        };

        // The schema's defaults, read for an attribute that the file leaves out.
        private static readonly Dictionary<string, string> DefaultValues = new Dictionary<string, string>
        {
            { "dontLog", "false" },
            { "selectiveLogging", "LogAll" },
            { "centralLogFileMode", "Site" },
            { "logInUTF8", "true" },
            { "enabled", "true" },
            { "directory", @"%SystemDrive%\inetpub\logs\LogFiles" },
            { "period", "Daily" },
            { "truncateSize", "20971520" },
            { "localTimeRollover", "false" },
            { "logFormat", "W3C" },
            { "logExtFileFlags", "Date, Time, ClientIP, UserName, ServerIP, Method, UriStem, UriQuery, HttpStatus, Win32Status, ServerPort, UserAgent, HttpSubStatus" },
        };

        private readonly XElement _element;

        internal ConfigurationElement(XElement element)
        {
            _element = element;
        }

        internal XElement Element
        {
            get
            {
                return _element;
            }
        }

        public bool IsLocked
        {
            get
            {
                return String.Equals((string)_element.Attribute("lockItem"), "true", StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Only the attributes named above are typed here; any other reads as a string, and one
        /// absent from both the file and the defaults gives null, whereas the real API types every
        /// attribute from the schema and throws for one the schema doesn't define.
        /// </summary>
        public object this[string attributeName]
        {
            get
            {
                string text = (string)_element.Attribute(attributeName);
                string[] names;
                if (text == null && !DefaultValues.TryGetValue(attributeName, out text))
                {
                    return null;
                }
                if (Array.IndexOf(BooleanAttributes, attributeName) >= 0)
                {
                    return Boolean.Parse(text);
                }
                if (attributeName == "truncateSize")
                {
                    return Int64.Parse(text, CultureInfo.InvariantCulture);
                }
                if (attributeName == "logExtFileFlags")
                {
                    return (int)(LogExtFileFlags)Enum.Parse(typeof(LogExtFileFlags), text, true);
                }
                if (EnumAttributes.TryGetValue(attributeName, out names))
                {
                    return Array.FindIndex(names, name => String.Equals(name, text, StringComparison.OrdinalIgnoreCase));
                }
                return text;
            }
            set
            {
                string text;
                string[] names;
                if (value is bool)
                {
                    text = (bool)value ? "true" : "false";
                }
                else if (attributeName == "logExtFileFlags")
                {
                    text = ((LogExtFileFlags)Convert.ToInt32(value)).ToString();
                }
                else if (EnumAttributes.TryGetValue(attributeName, out names))
                {
                    text = names[Convert.ToInt32(value)];
                }
                else
                {
                    text = Convert.ToString(value, CultureInfo.InvariantCulture);
                }
                _element.SetAttributeValue(attributeName, text);
            }
        }

        public ConfigurationElement GetChildElement(string elementName)
        {
            return new ConfigurationElement(GetOrAddChild(_element, elementName));
        }

        internal static XElement GetOrAddChild(XElement parent, string name)
        {
            XElement child = parent.Element(name);
            if (child == null)
            {
                child = new XElement(name);
                parent.Add(child);
            }
            return child;
        }
    }
}
