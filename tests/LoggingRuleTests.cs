/*
 * Checks rules the logging pages keep beyond their everyday jobs, each through a ConsoleFixture
 * whose configuration text can be rewritten or replaced before loading. Locks, central mode and
 * missing attributes are set up in that text. Failed loads and saves come from deleting or
 * corrupting the file afterwards, and the resulting dialogs are closed through WithModal. The
 * tooltip test reads the private toolTip1 field by reflection, so renaming that field breaks it.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Logging.Tests
{
    /// <summary>
    /// The rules that the jobs rest on: locks, the site page under central logging, a failed
    /// load, the schema's defaults for attributes the file leaves out, and the tooltips'
    /// configuration XML.
    /// </summary>
    public class LoggingRuleTests
    {
        [Theory]
        [InlineData("<httpLogging ", true, false)]
        [InlineData("<log ", false, true)]
        public void LockedElementDisablesItsGroupOnly(string element, bool resourcesLocked, bool modeLocked)
        {
            // Adding lockItem="true" to one element must disable only its own group: httpLogging
            // backs the resources group and log backs the mode group.
            using (ConsoleFixture console = new ConsoleFixture(null, config => config.Replace(element, element + "lockItem=\"true\" ")))
            {
                Assert.Equal(!resourcesLocked, console.Find<GroupBox>("resourcesToLogGroupBox").Enabled);
                Assert.Equal(!modeLocked, console.Find<GroupBox>("loggingModeGroupBox").Enabled);
            }
        }

        [Fact]
        public void SitePageIsDisabledUnderCentralLogging()
        {
            // Under CentralBinary the site group is disabled, and a label in the tasks panel
            // explains why.
            using (ConsoleFixture console = new ConsoleFixture("Default Web Site", config => config.Replace("centralLogFileMode=\"Site\"", "centralLogFileMode=\"CentralBinary\"")))
            {
                Assert.False(console.Find<GroupBox>("siteLoggingSettingsGroupBox").Enabled);
                Assert.Contains(console.Find<FlowLayoutPanel>("tasksPanel").Controls.OfType<Label>(), label => label.Text == "The server is configured for central logging.");
            }
        }

        [Fact]
        public void FailedLoadIsShownAndLeavesThePageAsItWas()
        {
            // The first load sees logInUTF8="false", so a later check can tell that the values
            // from this load were kept.
            using (ConsoleFixture console = new ConsoleFixture(null, config => config.Replace("logInUTF8=\"true\"", "logInUTF8=\"false\"")))
            {
                // Deleting the file makes the next Refresh fail and show a dialog.
                File.Delete(console.ConfigurationPath);
                ConsoleFixture.WithModal(() => console.Click("refreshButton"), dialog => dialog.Close());

                Assert.False(console.Find<CheckBox>("logInUtf8CheckBox").Checked);
                Assert.True(console.Find<CheckBox>("enableLoggingCheckBox").Checked);
                Assert.False(console.Find<Button>("applyButton").Enabled);

                // While the file is missing, opening the site defaults and applying both fail with
                // a dialog. Apply stays enabled because the edit is still pending.
                ConsoleFixture.WithModal(() => console.Click("ConfigureSiteDefaults"), dialog => dialog.Close());
                console.Find<CheckBox>("enableLoggingCheckBox").Checked = true;
                ConsoleFixture.WithModal(() => console.Click("applyButton"), dialog => dialog.Close());
                Assert.True(console.Find<Button>("applyButton").Enabled);
            }
        }

        [Theory]
        [InlineData(null)]
        [InlineData("Default Web Site")]
        public void ApplyAfterAFailedFirstLoadShowsTheError(string siteName)
        {
            ConsoleFixture console = null;
            // The first load inside the constructor fails and shows a dialog, so the fixture is
            // built inside WithModal and handed out through the captured variable.
            ConsoleFixture.WithModal(() => console = new ConsoleFixture(siteName, config => "not a configuration file"), dialog => dialog.Close());
            using (console)
            {
                console.Find<CheckBox>("enableLoggingCheckBox").Checked = true;
                // No assertion follows, so the test fails only if an exception escapes the apply
                // that comes after the failed first load.
                ConsoleFixture.WithModal(() => console.Click("applyButton"), dialog => dialog.Close());
            }
        }

        [Fact]
        public void AttributesTheFileLeavesOutReadAsTheSchemaDefaults()
        {
            // The file sets only centralLogFileMode and selectiveLogging, so enable logging and
            // UTF-8 must come from the schema defaults: dontLog false and logInUTF8 true.
            using (ConsoleFixture console = new ConsoleFixture(null, config => "<configuration><system.applicationHost><log centralLogFileMode=\"CentralBinary\" /></system.applicationHost>"
                + "<system.webServer><httpLogging selectiveLogging=\"LogError\" /></system.webServer></configuration>"))
            {
                Assert.True(console.Find<CheckBox>("enableLoggingCheckBox").Checked);
                Assert.True(console.Find<RadioButton>("resourcesToLogFailedRadioButton").Checked);
                Assert.True(console.Find<RadioButton>("loggingModeCentralBinaryRadioButton").Checked);
                Assert.True(console.Find<CheckBox>("logInUtf8CheckBox").Checked);

                console.Find<CheckBox>("logInUtf8CheckBox").Checked = false;
                console.Click("applyButton");

                // Apply writes the edited value and also writes dontLog explicitly, while
                // selectiveLogging keeps its loaded value.
                Assert.Equal("false", (string)console.Element("system.applicationHost/log").Attribute("logInUTF8"));
                Assert.Equal("false", (string)console.Element("system.webServer/httpLogging").Attribute("dontLog"));
                Assert.Equal("LogError", (string)console.Element("system.webServer/httpLogging").Attribute("selectiveLogging"));
            }
        }

        [Fact]
        public void ServerPageTooltipsShowTheElementsTheyMapTo()
        {
            using (ConsoleFixture console = new ConsoleFixture())
            {
                // toolTip1 is a private instance field, so it is read by reflection.
                ToolTip toolTip = (ToolTip)console.Page.GetType().GetField("toolTip1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(console.Page);

                // Each tooltip contains the element and attribute its control maps to, with the
                // current value written as True or False.
                Assert.Contains("<log logInUTF8=\"True\" />", toolTip.GetToolTip(console.Find<CheckBox>("logInUtf8CheckBox")));
                Assert.Contains("<httpLogging dontLog=\"False\" />", toolTip.GetToolTip(console.Find<CheckBox>("enableLoggingCheckBox")));
            }
        }
    }
}
