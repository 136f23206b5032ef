namespace Microsoft.Web.Management.Iis.Client
{
    /// <summary>
    /// Names the property bag keys that CentralLoggingPage reads and writes. Scope is the key of
    /// the navigation data that carries the page's LoggingMode; Site is the site defaults' bag.
    /// </summary>
    public enum ConfigurationProperty
    {
        Scope = 0,
        Enabled = LoggingPropertyIndexes.ENABLED_INDEX,
        Directory = LoggingPropertyIndexes.DIRECTORY_INDEX,
        Period = LoggingPropertyIndexes.PERIOD_INDEX,
        TruncateSize = LoggingPropertyIndexes.TRUNCATE_SIZE_INDEX,
        LocalTimeRollover = LoggingPropertyIndexes.LOCAL_TIME_ROLLOVER_INDEX,
        LogExtFileFlags = LoggingPropertyIndexes.LOG_EXT_FILE_FLAGS_INDEX,
        LogFile = LoggingPropertyIndexes.LOG_FILE_FORMAT_INDEX,
        CentralBinary = LoggingPropertyIndexes.BINARY_ELEMENT_INDEX,
        Central = LoggingPropertyIndexes.W3C_ELEMENT_INDEX,
        Site = LoggingPropertyIndexes.SITE_DEFAULTS_ELEMENT_INDEX,
    }
}
