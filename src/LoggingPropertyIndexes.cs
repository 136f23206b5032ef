/*
 * Gives each logging setting and configuration element a fixed integer index so callers can refer
 * to it by number. Indexes 0 through 16 run without gaps, and the locked and read-only flags sit
 * apart at 40 and 41.
 */
namespace Microsoft.Web.Management.Iis.Client {
    public static class LoggingPropertyIndexes {
        /// <summary>
        /// These are const fields, so their values are copied into calling assemblies at compile
        /// time. Changing one means recompiling every caller.
        /// </summary>
        public const int HTTP_DONT_LOG_INDEX                = 0;
        public const int HTTP_SELECTIVE_LOGGING_INDEX       = 1;
        public const int CENTRAL_LOG_FILE_MODE_INDEX        = 2;
        public const int CENTRAL_LOG_IN_UTF8_INDEX          = 3;
        public const int ENABLED_INDEX                      = 4;
        public const int DIRECTORY_INDEX                    = 5;
        public const int PERIOD_INDEX                       = 6;
        public const int TRUNCATE_SIZE_INDEX                = 7;
        public const int LOCAL_TIME_ROLLOVER_INDEX          = 8;
        public const int LOG_EXT_FILE_FLAGS_INDEX           = 9;
        public const int LOG_FILE_FORMAT_INDEX              = 10;
        public const int LOG_ELEMENT_INDEX                  = 11;
        public const int BINARY_ELEMENT_INDEX               = 12;
        public const int W3C_ELEMENT_INDEX                  = 13;
        public const int SITE_ELEMENT_INDEX                 = 14;
        public const int HTTP_ELEMENT_INDEX                 = 15;
        public const int SITE_DEFAULTS_ELEMENT_INDEX        = 16;
        /// <summary>
        /// Nothing here is given an index from 17 to 39.
        /// </summary>
        public const int IS_LOCKED_INDEX                    = 40;
        public const int IS_READ_ONLY_INDEX                 = 41;
    }
}
