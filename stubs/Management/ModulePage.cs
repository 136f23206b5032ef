// Stand-in for the management console's framework (Microsoft.Web.Management.Client.Win32): the
// Windows Forms pages that a module shows in the console.
using System;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using Microsoft.Web.Management.Host;

namespace Microsoft.Web.Management.Client.Win32
{
    public abstract class ModulePage : ContainerControl, IModulePage
    {
        internal ManagementConsole Host { get; set; }

        protected internal virtual bool CanRefresh
        {
            get
            {
                return false;
            }
        }

        protected internal virtual bool HasChanges
        {
            get
            {
                return false;
            }
        }

        protected internal virtual bool ReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// A fresh collection on each read; pages add their own lists to it.
        /// </summary>
        protected internal virtual TaskListCollection Tasks
        {
            get
            {
                return new TaskListCollection();
            }
        }

        protected Connection Connection
        {
            get
            {
                return Host.Connection;
            }
        }

        protected internal virtual void Initialize(object navigationData)
        {
        }

        protected internal virtual void OnActivated(bool initialActivation)
        {
        }

        protected ModuleServiceProxy CreateProxy(Type proxyType)
        {
            ModuleServiceProxy proxy = (ModuleServiceProxy)Activator.CreateInstance(proxyType, true);
            proxy.Service = Host.Service;
            return proxy;
        }

        protected void DisplayErrorMessage(Exception exception, ResourceManager resourceManager)
        {
            MessageBox.Show(this, exception.Message, Host.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        protected void Navigate(Type pageType, object navigationData)
        {
            Host.Navigate(pageType, navigationData);
        }

        /// <summary>
        /// Runs the work and then its completion on the calling (UI) thread; an exception in the
        /// work reaches the completion as its error.
        /// </summary>
        protected void StartAsyncTask(string statusText, DoWorkEventHandler doWorkHandler, RunWorkerCompletedEventHandler workCompletedHandler)
        {
            DoWorkEventArgs workArgs = new DoWorkEventArgs(null);
            Exception error = null;
            try
            {
                doWorkHandler(this, workArgs);
            }
            catch (Exception ex)
            {
                error = ex;
            }
            workCompletedHandler(this, new RunWorkerCompletedEventArgs(error == null ? workArgs.Result : null, error, false));
        }

        /// <summary>
        /// Pages call this after their state changes, so the console shows their commands and
        /// tasks anew.
        /// </summary>
        protected new void Update()
        {
            base.Update();
            if (Host != null)
            {
                Host.UpdatePageState(this);
            }
        }
    }

    public abstract class ModuleDialogPage : ModulePage
    {
        protected internal abstract bool CanApplyChanges { get; }

        protected internal abstract bool ApplyChanges();

        protected internal abstract void CancelChanges();
    }
}
