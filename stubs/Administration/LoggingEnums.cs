// Stand-in for the web server's configuration API (Microsoft.Web.Administration): the logging
// enumerations, numbered as the configuration schema numbers them.
using System;

namespace Microsoft.Web.Administration
{
    public enum LoggingRolloverPeriod
    {
        MaxSize = 0,
        Daily = 1,
        Weekly = 2,
        Monthly = 3,
        Hourly = 4,
    }

    public enum LogFormat
    {
        Iis = 0,
        Ncsa = 1,
        W3c = 2,
        Custom = 3,
    }

    [Flags]
    public enum LogExtFileFlags
    {
        Date = 1,
        Time = 2,
        ClientIP = 4,
        UserName = 8,
        SiteName = 16,
        ComputerName = 32,
        ServerIP = 64,
        Method = 128,
        UriStem = 256,
        UriQuery = 512,
        HttpStatus = 1024,
        Win32Status = 2048,
        BytesSent = 4096,
        BytesRecv = 8192,
        TimeTaken = 16384,
        ServerPort = 32768,
        UserAgent = 65536,
        Cookie = 131072,
        Referer = 262144,
        ProtocolVersion = 524288,
        Host = 1048576,
        HttpSubStatus = 2097152,
    }
}
