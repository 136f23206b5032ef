// Stand-in for the management console's framework (Microsoft.Web.Management.Client): modules,
// page registration, the connection and the service proxy.
using System;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Reflection;
using Microsoft.Web.Management.Server;

namespace Microsoft.Web.Management.Client
{
    public abstract class Module
    {
        private IServiceProvider _serviceProvider;

        protected internal virtual void Initialize(IServiceProvider serviceProvider, ModuleInfo moduleInfo)
        {
            _serviceProvider = serviceProvider;
        }

        protected internal virtual bool IsPageEnabled(ModulePageInfo pageInfo)
        {
            return true;
        }

        protected object GetService(Type serviceType)
        {
            return _serviceProvider.GetService(serviceType);
        }
    }

    public sealed class ModulePageInfo
    {
        /// <summary>
        /// The module, description and images are dropped here; the real class keeps them as
        /// properties.
        /// </summary>
        public ModulePageInfo(Module associatedModule, Type pageType, string title, string description, Image smallImage, Image largeImage)
        {
            PageType = pageType;
            Title = title;
        }

        public Type PageType { get; private set; }

        public string Title { get; private set; }
    }

    public interface IControlPanel
    {
        void RegisterPage(string categoryName, ModulePageInfo pageInfo);

        void RegisterPage(ModulePageInfo pageInfo);
    }

    public static class ControlPanelCategoryInfo
    {
        public const string HealthAndDiagnostics = "HealthAndDiagnostics";
    }

    public sealed class Connection
    {
        internal Connection(ManagementConfigurationPath configurationPath)
        {
            ConfigurationPath = configurationPath;
        }

        public ManagementConfigurationPath ConfigurationPath { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ModulePageIdentifierAttribute : Attribute
    {
        /// <summary>
        /// The GUID is ignored here; the real attribute keeps it as the page's identifier.
        /// </summary>
        public ModulePageIdentifierAttribute(string guid)
        {
        }
    }

    public interface IModulePage
    {
    }

    public interface IModuleChildPage : IModulePage
    {
        IModulePage ParentPage { get; set; }
    }

    public abstract class ModuleServiceProxy
    {
        internal ModuleService Service { get; set; }

        protected object Invoke(string methodName, params object[] parameters)
        {
            try
            {
                return Service.GetType().GetMethod(methodName).Invoke(Service, parameters);
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }
    }
}
