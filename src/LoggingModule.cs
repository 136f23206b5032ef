/*
 * Registers three logging pages with the management control panel and decides which page is
 * enabled for the current connection. Initialize builds a page info for the server, site and
 * central pages. It registers the first two under Health and Diagnostics and the central page with
 * no category. IsPageEnabled chooses by the connection's configuration path type. It returns false
 * for the central page at every path, so that page is reached only when the server page navigates
 * to it.
 */
using System;
using Microsoft.Web.Management.Server;
using Microsoft.Web.Management.Client;

namespace Microsoft.Web.Management.Iis.Client
{
    public sealed class LoggingModule : Module
    {
        public LoggingModule()
		{

        }

        protected override void Initialize(IServiceProvider serviceProvider, ModuleInfo moduleInfo)
        {
            base.Initialize(serviceProvider, moduleInfo);

            IControlPanel panel = serviceProvider.GetService(typeof(IControlPanel)) as IControlPanel;
            ModulePageInfo serverPageInfo = new ModulePageInfo(this,
                typeof(ServerLoggingPage),
                Resources.ServerLoggingUiModuleTitle,
                Resources.ServerLoggingUiModuleDescription,
                Resources.ShowRulelinesHS,
                Resources.ShowRulelinesHS);

            ModulePageInfo sitePageInfo = new ModulePageInfo(this,
                typeof(SiteLoggingPage),
                Resources.SiteLoggingUiModuleTitle,
                Resources.SiteLoggingUiModuleDescription,
                Resources.ShowRulelinesHS,
                Resources.ShowRulelinesHS);

            ModulePageInfo centralPageInfo = new ModulePageInfo(this,
                typeof(CentralLoggingPage),
                Resources.CentralLoggingUiModuleTitle,
                Resources.CentralLoggingUiModuleDescription,
                Resources.ShowRulelinesHS,
                Resources.ShowRulelinesHS);


            // these are the definitions for the different levels we can show this ui on
            panel.RegisterPage(ControlPanelCategoryInfo.HealthAndDiagnostics, serverPageInfo);
            panel.RegisterPage(ControlPanelCategoryInfo.HealthAndDiagnostics, sitePageInfo);
            // Unlike the other two pages, this one has no category, and IsPageEnabled never
            // enables it.
            panel.RegisterPage(centralPageInfo);
        }

        protected override bool IsPageEnabled(ModulePageInfo pageInfo)
        {
            Connection connection = GetService(typeof(Connection)) as Connection;
            // A server path enables only the server page and a site path enables only the site
            // page. Any other path type falls through to false, which disables all three pages.
            if (connection.ConfigurationPath.PathType == ConfigurationPathType.Server)
            {
                return pageInfo.PageType == typeof(ServerLoggingPage);
            }
            else if (connection.ConfigurationPath.PathType == ConfigurationPathType.Site)
            {
                return pageInfo.PageType == typeof(SiteLoggingPage);
            }
            return false;
        }
    }
}
