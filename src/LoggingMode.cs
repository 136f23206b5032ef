/*
 * Log file modes that the server page stores in the log bag and shows as one radio button each.
 */
namespace Microsoft.Web.Management.Iis.Client
{
    public enum LoggingMode
    {
        Site = 0,
        Binary = 1,
        W3c = 2,
    }
}
