/*
 * Reads and writes the server's logging configuration through Microsoft.Web.Administration, moving
 * values to and from the client as PropertyBags keyed by LoggingPropertyIndexes.
 * GetConfigurationSettings nests one bag per element: the log section, the httpLogging section,
 * the central binary and W3C log files, the site defaults' logFile and, on a site connection, the
 * site's own logFile. Each update method opens its own ServerManager, writes one element and
 * commits at once, so the calls share no state and can come in any order.
 */
using System;
using Microsoft.Web.Administration;
using Microsoft.Web.Management.Server;

namespace Microsoft.Web.Management.Iis.Client
{
    /// <summary>
    /// The server side of the logging module: LoggingModuleServiceProxy calls these methods by
    /// name. Each call reads the configuration file anew; each update commits it.
    /// </summary>
    public sealed class LoggingModuleService : ModuleService
    {
        public PropertyBag GetConfigurationSettings()
        {
            // A new ServerManager on each call reads the configuration file as it stands at that
            // moment.
            ServerManager serverManager = new ServerManager(ApplicationHostConfigurationPath);
            Configuration configuration = serverManager.GetApplicationHostConfiguration();
            ConfigurationSection log = configuration.GetSection("system.applicationHost/log");
            ConfigurationSection httpLogging = configuration.GetSection("system.webServer/httpLogging");

            PropertyBag logSettings = new PropertyBag();
            logSettings[LoggingPropertyIndexes.CENTRAL_LOG_FILE_MODE_INDEX] = log["centralLogFileMode"];
            logSettings[LoggingPropertyIndexes.CENTRAL_LOG_IN_UTF8_INDEX] = log["logInUTF8"];
            // IsLocked goes into both the log and httpLogging bags under the same index, but they
            // are separate bags, so neither value overwrites the other.
            logSettings[LoggingPropertyIndexes.IS_LOCKED_INDEX] = log.IsLocked;

            PropertyBag httpLogSettings = new PropertyBag();
            httpLogSettings[LoggingPropertyIndexes.HTTP_DONT_LOG_INDEX] = httpLogging["dontLog"];
            httpLogSettings[LoggingPropertyIndexes.HTTP_SELECTIVE_LOGGING_INDEX] = httpLogging["selectiveLogging"];
            httpLogSettings[LoggingPropertyIndexes.IS_LOCKED_INDEX] = httpLogging.IsLocked;

            PropertyBag settings = new PropertyBag();
            settings[LoggingPropertyIndexes.LOG_ELEMENT_INDEX] = logSettings;
            settings[LoggingPropertyIndexes.HTTP_ELEMENT_INDEX] = httpLogSettings;
            // The central binary file carries no fields, the central W3C file adds
            // logExtFileFlags, and the site defaults add logFormat as well, as the flags passed to
            // GetLogFileSettings select.
            settings[LoggingPropertyIndexes.BINARY_ELEMENT_INDEX] = GetLogFileSettings(log.GetChildElement("centralBinaryLogFile"), false, false);
            settings[LoggingPropertyIndexes.W3C_ELEMENT_INDEX] = GetLogFileSettings(log.GetChildElement("centralW3CLogFile"), true, false);
            settings[LoggingPropertyIndexes.SITE_DEFAULTS_ELEMENT_INDEX] = GetLogFileSettings(GetSiteDefaultsLogFile(configuration), true, true);
            // Only a site connection has a site name to look up, so the server view gets no
            // SITE_ELEMENT_INDEX entry.
            if (ConfigurationPath.PathType == ConfigurationPathType.Site)
            {
                settings[LoggingPropertyIndexes.SITE_ELEMENT_INDEX] = GetLogFileSettings(GetSiteLogFile(serverManager), true, true);
            }
            return settings;
        }

        public bool UpdateHttpLogSettings(PropertyBag propertyBag)
        {
            ServerManager serverManager = new ServerManager(ApplicationHostConfigurationPath);
            ConfigurationSection httpLogging = serverManager.GetApplicationHostConfiguration().GetSection("system.webServer/httpLogging");
            // The (bool) cast throws unless the bag holds a boxed bool, while Convert.ToInt32
            // accepts a boxed enum or any integer type.
            httpLogging["dontLog"] = (bool)propertyBag[LoggingPropertyIndexes.HTTP_DONT_LOG_INDEX];
            httpLogging["selectiveLogging"] = Convert.ToInt32(propertyBag[LoggingPropertyIndexes.HTTP_SELECTIVE_LOGGING_INDEX]);
            // Nothing is saved until CommitChanges, and the method returns true whenever it gets
            // past this point, so failures surface as exceptions.
            serverManager.CommitChanges();
            return true;
        }

        public bool UpdateApplicationHostLogSettings(PropertyBag propertyBag)
        {
            ServerManager serverManager = new ServerManager(ApplicationHostConfigurationPath);
            ConfigurationSection log = serverManager.GetApplicationHostConfiguration().GetSection("system.applicationHost/log");
            log["centralLogFileMode"] = Convert.ToInt32(propertyBag[LoggingPropertyIndexes.CENTRAL_LOG_FILE_MODE_INDEX]);
            log["logInUTF8"] = (bool)propertyBag[LoggingPropertyIndexes.CENTRAL_LOG_IN_UTF8_INDEX];
            serverManager.CommitChanges();
            return true;
        }

        public bool UpdateCentralBinaryLogSettings(PropertyBag propertyBag)
        {
            // The false argument means the binary file has no logExtFileFlags, so that key in the
            // bag is neither read nor written.
            return UpdateCentralLogSettings("centralBinaryLogFile", propertyBag, false);
        }

        public bool UpdateCentralW3cLogSettings(PropertyBag propertyBag)
        {
            return UpdateCentralLogSettings("centralW3CLogFile", propertyBag, true);
        }

        /// <summary>
        /// Writes the site's logFile at site level and the site defaults' logFile at server level.
        /// </summary>
        public bool UpdateSiteSettings(PropertyBag propertyBag)
        {
            ServerManager serverManager = new ServerManager(ApplicationHostConfigurationPath);
            // A site connection edits that site's logFile, and a server connection edits the
            // logFile under siteDefaults.
            ConfigurationElement logFile = ConfigurationPath.PathType == ConfigurationPathType.Site
                ? GetSiteLogFile(serverManager)
                : GetSiteDefaultsLogFile(serverManager.GetApplicationHostConfiguration());
            SetLogFileSettings(logFile, propertyBag, true, true);
            serverManager.CommitChanges();
            return true;
        }

        private bool UpdateCentralLogSettings(string elementName, PropertyBag propertyBag, bool hasFields)
        {
            ServerManager serverManager = new ServerManager(ApplicationHostConfigurationPath);
            ConfigurationSection log = serverManager.GetApplicationHostConfiguration().GetSection("system.applicationHost/log");
            // Central files are not site log files, so logFormat is not written here.
            SetLogFileSettings(log.GetChildElement(elementName), propertyBag, hasFields, false);
            serverManager.CommitChanges();
            return true;
        }

        private ConfigurationElement GetSiteLogFile(ServerManager serverManager)
        {
            // The site is looked up by ConfigurationPath.SiteName, so this lookup is only
            // meaningful on a site connection.
            return serverManager.Sites[ConfigurationPath.SiteName].GetChildElement("logFile");
        }

        private static ConfigurationElement GetSiteDefaultsLogFile(Configuration configuration)
        {
            return configuration.GetSection("system.applicationHost/sites").GetChildElement("siteDefaults").GetChildElement("logFile");
        }

        /// <summary>
        /// A W3C log file has the fields (logExtFileFlags); only a site's log file has its format.
        /// </summary>
        private static PropertyBag GetLogFileSettings(ConfigurationElement logFile, bool hasFields, bool isSiteLogFile)
        {
            // Values go in as ConfigurationElement returns them, as boxed objects with no
            // conversion.
            PropertyBag propertyBag = new PropertyBag();
            propertyBag[LoggingPropertyIndexes.ENABLED_INDEX] = logFile["enabled"];
            propertyBag[LoggingPropertyIndexes.DIRECTORY_INDEX] = logFile["directory"];
            propertyBag[LoggingPropertyIndexes.PERIOD_INDEX] = logFile["period"];
            propertyBag[LoggingPropertyIndexes.TRUNCATE_SIZE_INDEX] = logFile["truncateSize"];
            propertyBag[LoggingPropertyIndexes.LOCAL_TIME_ROLLOVER_INDEX] = logFile["localTimeRollover"];
            if (hasFields)
            {
                propertyBag[LoggingPropertyIndexes.LOG_EXT_FILE_FLAGS_INDEX] = logFile["logExtFileFlags"];
            }
            if (isSiteLogFile)
            {
                propertyBag[LoggingPropertyIndexes.LOG_FILE_FORMAT_INDEX] = logFile["logFormat"];
            }
            return propertyBag;
        }

        private static void SetLogFileSettings(ConfigurationElement logFile, PropertyBag propertyBag, bool hasFields, bool isSiteLogFile)
        {
            // Direct casts need the exact boxed type: a null or wrongly typed enabled or
            // localTimeRollover value throws, while a null directory is passed on as null.
            logFile["enabled"] = (bool)propertyBag[LoggingPropertyIndexes.ENABLED_INDEX];
            logFile["directory"] = (string)propertyBag[LoggingPropertyIndexes.DIRECTORY_INDEX];
            // Convert lets the client send enum or int values, and a null here becomes 0;
            // truncateSize goes in as a 64-bit value while the other numbers are 32-bit.
            logFile["period"] = Convert.ToInt32(propertyBag[LoggingPropertyIndexes.PERIOD_INDEX]);
            logFile["truncateSize"] = Convert.ToInt64(propertyBag[LoggingPropertyIndexes.TRUNCATE_SIZE_INDEX]);
            logFile["localTimeRollover"] = (bool)propertyBag[LoggingPropertyIndexes.LOCAL_TIME_ROLLOVER_INDEX];
            if (hasFields)
            {
                // This is written only when the caller says the element has fields, the same rule
                // GetLogFileSettings uses when reading.
                logFile["logExtFileFlags"] = Convert.ToInt32(propertyBag[LoggingPropertyIndexes.LOG_EXT_FILE_FLAGS_INDEX]);
            }
            if (isSiteLogFile)
            {
                logFile["logFormat"] = Convert.ToInt32(propertyBag[LoggingPropertyIndexes.LOG_FILE_FORMAT_INDEX]);
            }
        }
    }
}
