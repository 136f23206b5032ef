// Stand-in for the management console itself: loads one module through its provider for a
// connection to an applicationHost.config file, lists the pages that the module enables at the
// connection's level, and hosts one page at a time with its commands and tasks.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Web.Management.Client;
using Microsoft.Web.Management.Client.Win32;
using Microsoft.Web.Management.Server;

namespace Microsoft.Web.Management.Host
{
    public sealed class ManagementConsole : Form, IServiceProvider, IControlPanel
    {
        private readonly List<ModulePageInfo> _pages = new List<ModulePageInfo>();
        private readonly Stack<ModulePage> _history = new Stack<ModulePage>();
        private ModulePage _page;

        private System.Windows.Forms.ListBox pagesListBox;
        private System.Windows.Forms.FlowLayoutPanel commandPanel;
        private System.Windows.Forms.Button backButton;
        private System.Windows.Forms.Button applyButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button refreshButton;
        private System.Windows.Forms.FlowLayoutPanel tasksPanel;
        private System.Windows.Forms.Panel pagePanel;

        public ManagementConsole(ModuleProvider provider, string applicationHostConfigurationPath, string siteName)
        {
            InitializeComponent();

            ConfigurationPathType pathType = siteName == null ? ConfigurationPathType.Server : ConfigurationPathType.Site;
            if (!provider.SupportsScope(pathType))
            {
                throw new NotSupportedException("The module does not support " + pathType + " connections.");
            }
            ManagementConfigurationPath configurationPath = new ManagementConfigurationPath(pathType, siteName);
            Connection = new Connection(configurationPath);
            Service = (ModuleService)Activator.CreateInstance(provider.ServiceType);
            Service.ApplicationHostConfigurationPath = applicationHostConfigurationPath;
            Service.ConfigurationPath = configurationPath;

            ModuleDefinition definition = provider.GetModuleDefinition();
            Module module = (Module)Activator.CreateInstance(Type.GetType(definition.ClientModuleTypeName, true));
            module.Initialize(this, new ModuleInfo());
            Text = definition.Name + " - " + (siteName ?? applicationHostConfigurationPath);

            foreach (ModulePageInfo pageInfo in _pages)
            {
                if (module.IsPageEnabled(pageInfo))
                {
                    pagesListBox.Items.Add(pageInfo);
                }
            }
            if (pagesListBox.Items.Count > 0)
            {
                pagesListBox.SelectedIndex = 0;
            }
        }

        internal Connection Connection { get; private set; }

        internal ModuleService Service { get; private set; }

        /// <summary>
        /// Only the control panel and the connection are served here, and any other type gives
        /// null; the real console serves more, such as its navigation and UI services.
        /// </summary>
        object IServiceProvider.GetService(Type serviceType)
        {
            if (serviceType == typeof(IControlPanel))
            {
                return this;
            }
            if (serviceType == typeof(Connection))
            {
                return Connection;
            }
            return null;
        }

        /// <summary>
        /// The category is ignored here; the real console groups registered pages by it.
        /// </summary>
        public void RegisterPage(string categoryName, ModulePageInfo pageInfo)
        {
            RegisterPage(pageInfo);
        }

        public void RegisterPage(ModulePageInfo pageInfo)
        {
            _pages.Add(pageInfo);
        }

        /// <summary>
        /// Opens a registered page, whether or not the module lists it, and offers Back to the
        /// page that asked for it.
        /// </summary>
        internal void Navigate(Type pageType, object navigationData)
        {
            _history.Push(_page);
            OpenPage(_pages.Find(pageInfo => pageInfo.PageType == pageType), navigationData);
        }

        internal void UpdatePageState(ModulePage page)
        {
            if (page != _page)
            {
                return;
            }
            ModuleDialogPage dialogPage = _page as ModuleDialogPage;
            backButton.Enabled = _history.Count > 0;
            applyButton.Enabled = dialogPage != null && !dialogPage.ReadOnly && dialogPage.CanApplyChanges;
            cancelButton.Enabled = dialogPage != null && dialogPage.HasChanges;
            refreshButton.Enabled = _page.CanRefresh;

            while (tasksPanel.Controls.Count > 0)
            {
                tasksPanel.Controls[0].Dispose();
            }
            foreach (TaskList taskList in _page.Tasks)
            {
                foreach (TaskItem item in taskList.GetTaskItems())
                {
                    MethodTaskItem methodItem = item as MethodTaskItem;
                    Control control = methodItem == null ? (Control)new Label() : new Button();
                    control.AutoSize = true;
                    control.Text = item.Text;
                    control.Enabled = item.Enabled;
                    if (methodItem != null)
                    {
                        control.Name = methodItem.MethodName;
                        control.Click += delegate { taskList.GetType().GetMethod(methodItem.MethodName).Invoke(taskList, null); };
                    }
                    tasksPanel.Controls.Add(control);
                }
            }
        }

        private void OpenPage(ModulePageInfo pageInfo, object navigationData)
        {
            ModulePage page = (ModulePage)Activator.CreateInstance(pageInfo.PageType);
            page.Host = this;
            IModuleChildPage childPage = page as IModuleChildPage;
            if (childPage != null)
            {
                childPage.ParentPage = _page;
            }
            page.Initialize(navigationData);
            ShowPage(page);
            page.OnActivated(true);
        }

        private void ShowPage(ModulePage page)
        {
            pagePanel.Controls.Clear();
            page.Dock = DockStyle.Fill;
            pagePanel.Controls.Add(page);
            _page = page;
            UpdatePageState(page);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.pagesListBox = new System.Windows.Forms.ListBox();
            this.commandPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.backButton = new System.Windows.Forms.Button();
            this.applyButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.refreshButton = new System.Windows.Forms.Button();
            this.tasksPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.pagePanel = new System.Windows.Forms.Panel();
            this.commandPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // pagesListBox
            // 
            this.pagesListBox.DisplayMember = "Title";
            this.pagesListBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.pagesListBox.Name = "pagesListBox";
            this.pagesListBox.Size = new System.Drawing.Size(180, 560);
            this.pagesListBox.TabIndex = 1;
            this.pagesListBox.SelectedIndexChanged += new System.EventHandler(this.OnPagesListBoxSelectedIndexChanged);
            // 
            // commandPanel
            // 
            this.commandPanel.AutoSize = true;
            this.commandPanel.Controls.Add(this.backButton);
            this.commandPanel.Controls.Add(this.applyButton);
            this.commandPanel.Controls.Add(this.cancelButton);
            this.commandPanel.Controls.Add(this.refreshButton);
            this.commandPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.commandPanel.Name = "commandPanel";
            this.commandPanel.TabIndex = 0;
            // 
            // backButton
            // 
            this.backButton.Enabled = false;
            this.backButton.Name = "backButton";
            this.backButton.Text = "Back";
            this.backButton.Click += new System.EventHandler(this.OnBackButtonClick);
            // 
            // applyButton
            // 
            this.applyButton.Enabled = false;
            this.applyButton.Name = "applyButton";
            this.applyButton.Text = "Apply";
            this.applyButton.Click += new System.EventHandler(this.OnApplyButtonClick);
            // 
            // cancelButton
            // 
            this.cancelButton.Enabled = false;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.OnCancelButtonClick);
            // 
            // refreshButton
            // 
            this.refreshButton.Enabled = false;
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.Text = "Refresh";
            this.refreshButton.Click += new System.EventHandler(this.OnRefreshButtonClick);
            // 
            // tasksPanel
            // 
            this.tasksPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.tasksPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.tasksPanel.Name = "tasksPanel";
            this.tasksPanel.Size = new System.Drawing.Size(220, 560);
            this.tasksPanel.TabIndex = 3;
            // 
            // pagePanel
            // 
            this.pagePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pagePanel.Name = "pagePanel";
            this.pagePanel.TabIndex = 2;
            // 
            // ManagementConsole
            // 
            this.ClientSize = new System.Drawing.Size(900, 600);
            this.Controls.Add(this.pagePanel);
            this.Controls.Add(this.tasksPanel);
            this.Controls.Add(this.pagesListBox);
            this.Controls.Add(this.commandPanel);
            this.Name = "ManagementConsole";
            this.commandPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private void OnPagesListBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            _history.Clear();
            OpenPage((ModulePageInfo)pagesListBox.SelectedItem, null);
        }

        private void OnBackButtonClick(object sender, EventArgs e)
        {
            ModulePage childPage = _page;
            ShowPage(_history.Pop());
            childPage.Dispose();
            _page.OnActivated(false);
        }

        private void OnApplyButtonClick(object sender, EventArgs e)
        {
            ((ModuleDialogPage)_page).ApplyChanges();
        }

        private void OnCancelButtonClick(object sender, EventArgs e)
        {
            ((ModuleDialogPage)_page).CancelChanges();
        }

        /// <summary>
        /// Refresh re-activates the page here through OnActivated(false); the real console calls
        /// the page's Refresh method.
        /// </summary>
        private void OnRefreshButtonClick(object sender, EventArgs e)
        {
            _page.OnActivated(false);
        }
    }
}
