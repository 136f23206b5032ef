// Stand-in for the management console's framework (Microsoft.Web.Management.Server): what a
// module's server side and its provider are built on.
using System;
using System.Collections.Generic;

namespace Microsoft.Web.Management.Server
{
    public enum ConfigurationPathType
    {
        Server,
        Site,
    }

    public sealed class ManagementConfigurationPath
    {
        internal ManagementConfigurationPath(ConfigurationPathType pathType, string siteName)
        {
            PathType = pathType;
            SiteName = siteName;
        }

        public ConfigurationPathType PathType { get; private set; }

        public string SiteName { get; private set; }
    }

    public sealed class PropertyBag
    {
        private readonly Dictionary<int, object> _values = new Dictionary<int, object>();

        public object this[int key]
        {
            get
            {
                object value;
                _values.TryGetValue(key, out value);
                return value;
            }
            set
            {
                _values[key] = value;
            }
        }
    }

    public sealed class ModuleInfo
    {
        internal ModuleInfo()
        {
        }
    }

    public sealed class ModuleDefinition
    {
        public ModuleDefinition(string name, string clientModuleTypeName)
        {
            Name = name;
            ClientModuleTypeName = clientModuleTypeName;
        }

        public string Name { get; private set; }

        public string ClientModuleTypeName { get; private set; }
    }

    /// <summary>
    /// Names a module's client side and its service; the console loads it.
    /// </summary>
    public abstract class ModuleProvider
    {
        public abstract Type ServiceType { get; }

        public abstract ModuleDefinition GetModuleDefinition();

        public abstract bool SupportsScope(ConfigurationPathType pathType);
    }

    /// <summary>
    /// A module's server side: the console calls its public methods by name for the proxy.
    /// </summary>
    public abstract class ModuleService
    {
        public string ApplicationHostConfigurationPath { get; internal set; }

        public ManagementConfigurationPath ConfigurationPath { get; internal set; }
    }
}
