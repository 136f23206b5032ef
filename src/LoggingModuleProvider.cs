using System;
using Microsoft.Web.Management.Server;

namespace Microsoft.Web.Management.Iis.Client
{
    /// <summary>
    /// What the console loads: LoggingModule on the client and LoggingModuleService on the server,
    /// for server and site connections.
    /// </summary>
    public sealed class LoggingModuleProvider : ModuleProvider
    {
        public override Type ServiceType
        {
            get
            {
                return typeof(LoggingModuleService);
            }
        }

        public override ModuleDefinition GetModuleDefinition()
        {
            return new ModuleDefinition("Logging", typeof(LoggingModule).AssemblyQualifiedName);
        }

        public override bool SupportsScope(ConfigurationPathType pathType)
        {
            return pathType == ConfigurationPathType.Server || pathType == ConfigurationPathType.Site;
        }
    }
}
