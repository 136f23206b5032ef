/*
 * Copies the sample applicationHost.config from the test output folder into a fresh temporary
 * folder, optionally rewritten by editConfiguration, opens a shown ManagementConsole on that copy,
 * and deletes the folder on Dispose. Tests reach the console's controls by name, and Element
 * re-reads the file, so only changes the console has saved are seen. WithModal searches every open
 * form, which is why test parallelization is off for the whole assembly.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Web.Management.Host;
using Microsoft.Web.Management.Iis.Client;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Logging.Tests
{
    /// <summary>
    /// Opens the console stand-in on a copy of the sample configuration file, as the start does,
    /// and acts on it through its controls.
    /// </summary>
    internal sealed class ConsoleFixture : IDisposable
    {
        /// <summary>
        /// A random folder per fixture, so tests never share a file and Dispose can delete it
        /// whole.
        /// </summary>
        private readonly string _directory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public ConsoleFixture(string siteName = null, Func<string, string> editConfiguration = null)
        {
            Directory.CreateDirectory(_directory);
            ConfigurationPath = Path.Combine(_directory, "applicationHost.config");
            string sample = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "applicationHost.config"));
            File.WriteAllText(ConfigurationPath, editConfiguration == null ? sample : editConfiguration(sample));
            Console = new ManagementConsole(new LoggingModuleProvider(), ConfigurationPath, siteName);
            // Showing the form matters: PerformClick only clicks a button that can be selected,
            // which requires it to be visible.
            Console.Show();
        }

        public ManagementConsole Console { get; private set; }

        public string ConfigurationPath { get; private set; }

        public Control Page
        {
            get
            {
                // The console keeps only the current page in pagePanel, so index 0 is that page.
                return Find<Panel>("pagePanel").Controls[0];
            }
        }

        public T Find<T>(string name) where T : Control
        {
            // Single throws when no control, or more than one, has the name, so a missing or
            // ambiguous control fails the test at once.
            return (T)Console.Controls.Find(name, true).Single();
        }

        public Button Task(string methodName)
        {
            // The console names task buttons after their methods; null when the page shows no such
            // button.
            return Find<FlowLayoutPanel>("tasksPanel").Controls.OfType<Button>().SingleOrDefault(button => button.Name == methodName);
        }

        public void Click(string buttonName)
        {
            Button button = Console.Controls.Find(buttonName, true).OfType<Button>().Single();
            // PerformClick silently does nothing on a disabled button, so this assert turns that
            // into a failure.
            Assert.True(button.Enabled, buttonName + " is disabled");
            button.PerformClick();
        }

        public XElement Element(string path)
        {
            XElement element = XDocument.Load(ConfigurationPath).Root;
            foreach (string name in path.Split('/'))
            {
                // Gives null when the last name is absent; an absent earlier name makes the next
                // step throw.
                element = element.Element(name);
            }
            return element;
        }

        /// <summary>
        /// Runs the action that opens a modal form, and handles that form while it is open; the
        /// action may be the opening of a console.
        /// </summary>
        public static Form WithModal(Action open, Action<Form> handle)
        {
            Form modal = null;
            // A Windows Forms timer ticks from the UI thread's message loop, which a modal form,
            // or a console run by open, keeps pumping while open blocks.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                modal = Application.OpenForms.Cast<Form>().FirstOrDefault(form => !(form is ManagementConsole) && form.Visible);
                if (modal != null)
                {
                    // Stopped before handle, so a tick during handle's own message loop can't
                    // handle the form twice.
                    timer.Stop();
                    handle(modal);
                }
            };
            timer.Start();
            try
            {
                open();
            }
            finally
            {
                // Disposed even when open throws, so no tick reaches a later test.
                timer.Dispose();
            }
            Assert.NotNull(modal);
            return modal;
        }

        public void Dispose()
        {
            Console.Dispose();
            Directory.Delete(_directory, true);
        }
    }
}
