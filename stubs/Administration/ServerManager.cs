// Stand-in for the web server's configuration API (Microsoft.Web.Administration): reads an
// applicationHost.config file and writes it back on CommitChanges.
using System.Xml.Linq;

namespace Microsoft.Web.Administration
{
    public sealed class ServerManager
    {
        private readonly string _applicationHostConfigurationPath;
        private readonly XDocument _document;

        public ServerManager(string applicationHostConfigurationPath)
        {
            _applicationHostConfigurationPath = applicationHostConfigurationPath;
            _document = XDocument.Load(applicationHostConfigurationPath);
        }

        public SiteCollection Sites
        {
            get
            {
                return new SiteCollection(GetApplicationHostConfiguration().GetSection("system.applicationHost/sites"));
            }
        }

        public Configuration GetApplicationHostConfiguration()
        {
            return new Configuration(_document.Root);
        }

        public void CommitChanges()
        {
            _document.Save(_applicationHostConfigurationPath);
        }
    }

    public sealed class Configuration
    {
        private readonly XElement _root;

        internal Configuration(XElement root)
        {
            _root = root;
        }

        /// <summary>
        /// Any path gives a section here, with missing elements created along it; the real API
        /// throws for a section that the configuration doesn't declare.
        /// </summary>
        public ConfigurationSection GetSection(string sectionPath)
        {
            XElement element = _root;
            foreach (string name in sectionPath.Split('/'))
            {
                element = ConfigurationElement.GetOrAddChild(element, name);
            }
            return new ConfigurationSection(element);
        }
    }

    public sealed class ConfigurationSection : ConfigurationElement
    {
        internal ConfigurationSection(XElement element)
            : base(element)
        {
        }
    }

    public sealed class SiteCollection
    {
        private readonly ConfigurationSection _sites;

        internal SiteCollection(ConfigurationSection sites)
        {
            _sites = sites;
        }

        public Site this[string name]
        {
            get
            {
                foreach (XElement site in _sites.Element.Elements("site"))
                {
                    if ((string)site.Attribute("name") == name)
                    {
                        return new Site(site);
                    }
                }
                return null;
            }
        }
    }

    public sealed class Site : ConfigurationElement
    {
        internal Site(XElement element)
            : base(element)
        {
        }
    }
}
