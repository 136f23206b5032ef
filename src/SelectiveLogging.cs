namespace Microsoft.Web.Management.Iis.Client {
    // Selective logging specifies which requests, if
    // any, should be selected for logging.
    public enum SelectiveLogging : int {
        /// <summary>
        /// Values are stored as integers, so renumbering changes saved settings.
        /// </summary>
        LogAll = 0,         // Log all requests
        LogSuccessful = 1,  // Log only successful requests
        /// <summary>
        /// Only failed requests are logged.
        /// </summary>
        LogError = 2,       // Don't log successful requests
    }
}
