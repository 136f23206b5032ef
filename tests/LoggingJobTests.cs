/*
 * Drives each logging page end to end through ConsoleFixture. A fixture built with no site name
 * opens the server page, and one built with a site name opens the site page. An optional function
 * can rewrite the configuration text before it loads. Each test sets controls and clicks buttons
 * or tasks by name, then reads the saved configuration back with Element and Attribute to check
 * what Apply wrote. The Apply button's Enabled state shows whether an edit is still pending, and
 * modal dialogs are handed to a callback through WithModal.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Logging.Tests
{
    /// <summary>
    /// One test for each job of the logging module, run through the console stand-in.
    /// </summary>
    public class LoggingJobTests
    {
        [Fact]
        public void StartListsTheServerPageAtServerLevelAndTheSitePageAtSiteLevel()
        {
            // With no site name the fixture opens at server level, and exactly one page is listed
            // there.
            using (ConsoleFixture server = new ConsoleFixture())
            {
                Assert.Single(server.Find<ListBox>("pagesListBox").Items);
                Assert.Equal("ServerLoggingPage", server.Page.GetType().Name);
            }
            // Naming a site switches to site level, where the single listed page is the site page
            // instead.
            using (ConsoleFixture site = new ConsoleFixture("Default Web Site"))
            {
                Assert.Single(site.Find<ListBox>("pagesListBox").Items);
                Assert.Equal("SiteLoggingPage", site.Page.GetType().Name);
            }
        }

        [Fact]
        public void ServerPageShowsTheFileSettings()
        {
            // The rewrite runs on the configuration text before the page loads, so each control
            // checked below must reflect the rewritten values rather than the fixture's usual
            // ones.
            using (ConsoleFixture console = new ConsoleFixture(null, config => config
                .Replace("selectiveLogging=\"LogAll\"", "selectiveLogging=\"LogError\"")
                .Replace("centralLogFileMode=\"Site\" logInUTF8=\"true\"", "centralLogFileMode=\"CentralW3C\" logInUTF8=\"false\"")))
            {
                Assert.True(console.Find<CheckBox>("enableLoggingCheckBox").Checked);
                Assert.True(console.Find<RadioButton>("resourcesToLogFailedRadioButton").Checked);
                Assert.True(console.Find<RadioButton>("loggingModeCentralW3cRadioButton").Checked);
                Assert.False(console.Find<CheckBox>("logInUtf8CheckBox").Checked);
                // Loading alone leaves nothing pending, so Apply starts disabled.
                Assert.False(console.Find<Button>("applyButton").Enabled);
            }
        }

        [Fact]
        public void ServerPageAppliesCancelsAndRefreshes()
        {
            using (ConsoleFixture console = new ConsoleFixture())
            {
                console.Find<RadioButton>("resourcesToLogSuccessfulRadioButton").Checked = true;
                console.Find<RadioButton>("loggingModeCentralBinaryRadioButton").Checked = true;
                console.Find<CheckBox>("logInUtf8CheckBox").Checked = false;
                // Unchecking enable logging is stored inverted, as dontLog="true" on httpLogging.
                console.Find<CheckBox>("enableLoggingCheckBox").Checked = false;
                console.Click("applyButton");

                Assert.Equal("true", (string)console.Element("system.webServer/httpLogging").Attribute("dontLog"));
                Assert.Equal("LogSuccessful", (string)console.Element("system.webServer/httpLogging").Attribute("selectiveLogging"));
                Assert.Equal("CentralBinary", (string)console.Element("system.applicationHost/log").Attribute("centralLogFileMode"));
                Assert.Equal("false", (string)console.Element("system.applicationHost/log").Attribute("logInUTF8"));
                // A successful apply leaves nothing pending, so Apply turns off again.
                Assert.False(console.Find<Button>("applyButton").Enabled);

                console.Find<CheckBox>("enableLoggingCheckBox").Checked = true;
                // Cancel drops the unapplied check and restores the last applied value, which is
                // unchecked.
                console.Click("cancelButton");
                Assert.False(console.Find<CheckBox>("enableLoggingCheckBox").Checked);

                // The file is changed outside the page, and only Refresh rereads it, so the
                // checkbox follows the file only after the click.
                File.WriteAllText(console.ConfigurationPath, File.ReadAllText(console.ConfigurationPath).Replace("logInUTF8=\"false\"", "logInUTF8=\"true\""));
                console.Click("refreshButton");
                Assert.True(console.Find<CheckBox>("logInUtf8CheckBox").Checked);
            }
        }

        [Fact]
        public void ServerPageTasksOpenTheCentralPageForTheSelectedModeOnly()
        {
            using (ConsoleFixture console = new ConsoleFixture(null, config => config.Replace("centralLogFileMode=\"Site\"", "centralLogFileMode=\"CentralW3C\"")))
            {
                // With the mode set to CentralW3C, only the task for that central file is enabled.
                Assert.False(console.Task("ConfigureSiteDefaults").Enabled);
                Assert.False(console.Task("ConfigureCentralBinary").Enabled);
                Assert.True(console.Task("ConfigureCentralW3c").Enabled);

                // A pending edit also disables the task, and Cancel clears that edit so the task
                // can be clicked below.
                console.Find<CheckBox>("logInUtf8CheckBox").Checked = false;
                Assert.False(console.Task("ConfigureCentralW3c").Enabled);
                console.Click("cancelButton");

                // The task moves to the central page, whose group box title names the mode being
                // configured.
                console.Click("ConfigureCentralW3c");
                Assert.Equal("CentralLoggingPage", console.Page.GetType().Name);
                Assert.Equal("Configure Central W3C Logging", console.Find<GroupBox>("siteLoggingSettingsGroupBox").Text);

                console.Click("backButton");
                Assert.Equal("ServerLoggingPage", console.Page.GetType().Name);
                // Back returns to the server page, and with no earlier page to go back to, the
                // button is disabled.
                Assert.False(console.Find<Button>("backButton").Enabled);
            }
        }

        [Fact]
        public void CentralPageEditsTheSiteDefaults()
        {
            using (ConsoleFixture console = new ConsoleFixture())
            {
                // The site defaults use the site page layout, so the format combo box is visible,
                // unlike on the central files.
                console.Click("ConfigureSiteDefaults");
                Assert.True(console.Find<ComboBox>("logFileFormatComboBox").Visible);
                Assert.Equal(2, console.Find<ComboBox>("logFileFormatComboBox").SelectedIndex);
                Assert.True(console.Find<RadioButton>("dailyRadioButton").Checked);
                // This value is in megabytes, as the byte counts written on apply show.
                Assert.Equal(20, console.Find<NumericUpDown>("fileSizeNumericUpDown").Value);
                Assert.Equal("/var/log/webserver/sites", console.Find<TextBox>("logFileDirectoryTextBox").Text);

                console.Find<ComboBox>("logFileFormatComboBox").SelectedIndex = 1;
                console.Find<RadioButton>("fileSizeRadioButton").Checked = true;
                // The value is saved in bytes: 3000 × 1048576 = 3145728000.
                console.Find<NumericUpDown>("fileSizeNumericUpDown").Value = 3000;
                console.Find<CheckBox>("rolloverCheckBox").Checked = true;
                console.Find<TextBox>("logFileDirectoryTextBox").Text = "/srv/logs";
                console.Click("applyButton");

                var logFile = console.Element("system.applicationHost/sites/siteDefaults/logFile");
                Assert.Equal("NCSA", (string)logFile.Attribute("logFormat"));
                Assert.Equal("MaxSize", (string)logFile.Attribute("period"));
                Assert.Equal("3145728000", (string)logFile.Attribute("truncateSize"));
                Assert.Equal("true", (string)logFile.Attribute("localTimeRollover"));
                Assert.Equal("/srv/logs", (string)logFile.Attribute("directory"));
                // The site's own logFile keeps its directory, so the edit reached only the site
                // defaults.
                Assert.Equal("/var/log/webserver/site1", (string)console.Element("system.applicationHost/sites/site/logFile").Attribute("directory"));
            }
        }

        [Theory]
        [InlineData("CentralBinary", "ConfigureCentralBinary", "centralBinaryLogFile", false)]
        [InlineData("CentralW3C", "ConfigureCentralW3c", "centralW3CLogFile", true)]
        public void CentralPageEditsTheCentralLogFile(string mode, string task, string element, bool offersAdvanced)
        {
            // Each case switches the central mode to the one under test before the page loads.
            using (ConsoleFixture console = new ConsoleFixture(null, config => config.Replace("centralLogFileMode=\"Site\"", "centralLogFileMode=\"" + mode + "\"")))
            {
                console.Click(task);
                // Central files offer no format choice, so the combo box is hidden. The advanced
                // task exists only for W3C, and Task returns null when it is absent.
                Assert.False(console.Find<ComboBox>("logFileFormatComboBox").Visible);
                Assert.Equal(offersAdvanced, console.Task("ShowAdvanced") != null);

                bool userNameLoaded = false;
                if (offersAdvanced)
                {
                    // The dialog must show UserName as loaded from the file, and checking Cookie
                    // before OK adds it to the fields.
                    ConsoleFixture.WithModal(() => console.Click("ShowAdvanced"), dialog =>
                    {
                        userNameLoaded = ((CheckBox)dialog.Controls.Find("userNameCheckBox", true).Single()).Checked;
                        ((CheckBox)dialog.Controls.Find("cookieCheckBox", true).Single()).Checked = true;
                        ((Button)dialog.Controls.Find("okButton", true).Single()).PerformClick();
                    });
                }
                Assert.Equal(offersAdvanced, userNameLoaded);
                console.Find<RadioButton>("monthlyRadioButton").Checked = true;
                console.Find<CheckBox>("enableLoggingCheckBox").Checked = false;
                console.Click("applyButton");

                // For W3C the loaded fields are written with Cookie inserted before HttpSubStatus.
                // The binary element gets no logExtFileFlags attribute, so the cast yields null.
                Assert.Equal(offersAdvanced ? "Date, Time, ClientIP, UserName, ServerIP, Method, UriStem, UriQuery, HttpStatus, Win32Status, ServerPort, UserAgent, Cookie, HttpSubStatus" : null,
                    (string)console.Element("system.applicationHost/log/" + element).Attribute("logExtFileFlags"));
                Assert.Equal("Monthly", (string)console.Element("system.applicationHost/log/" + element).Attribute("period"));
                Assert.Equal("false", (string)console.Element("system.applicationHost/log/" + element).Attribute("enabled"));
                // The binary file's size limit stays at 20 MB (20 × 1048576 = 20971520) in both
                // cases, since the file size was never edited.
                Assert.Equal("20971520", (string)console.Element("system.applicationHost/log/centralBinaryLogFile").Attribute("truncateSize"));
            }
        }

        [Fact]
        public void SitePageEditsTheSiteLogFile()
        {
            using (ConsoleFixture console = new ConsoleFixture("Default Web Site"))
            {
                // The file is in Site mode here, so the site settings group is enabled.
                Assert.True(console.Find<GroupBox>("siteLoggingSettingsGroupBox").Enabled);
                Assert.True(console.Find<RadioButton>("hourlyRadioButton").Checked);
                Assert.Equal(5, console.Find<NumericUpDown>("fileSizeNumericUpDown").Value);
                Assert.True(console.Find<CheckBox>("rolloverCheckBox").Checked);

                console.Find<RadioButton>("weeklyRadioButton").Checked = true;
                console.Find<ComboBox>("logFileFormatComboBox").SelectedIndex = 3;
                // 3072 MB is saved as 3072 × 1048576 = 3221225472 bytes.
                console.Find<NumericUpDown>("fileSizeNumericUpDown").Value = 3072;
                console.Click("applyButton");

                Assert.Equal("Weekly", (string)console.Element("system.applicationHost/sites/site/logFile").Attribute("period"));
                Assert.Equal("Custom", (string)console.Element("system.applicationHost/sites/site/logFile").Attribute("logFormat"));
                Assert.Equal("3221225472", (string)console.Element("system.applicationHost/sites/site/logFile").Attribute("truncateSize"));
                // The site defaults keep Daily, so the edit went only to the site's own element.
                Assert.Equal("Daily", (string)console.Element("system.applicationHost/sites/siteDefaults/logFile").Attribute("period"));
            }
        }

        [Fact]
        public void AdvancedDialogKeepsTheChosenFieldsOnOkOnly()
        {
            using (ConsoleFixture console = new ConsoleFixture("Default Web Site"))
            {
                // Cancel in the dialog discards both checkbox changes, so nothing becomes pending
                // and Apply stays disabled.
                ConsoleFixture.WithModal(() => console.Click("ShowAdvanced"), dialog =>
                {
                    Assert.True(((CheckBox)dialog.Controls.Find("userNameCheckBox", true).Single()).Checked);
                    ((CheckBox)dialog.Controls.Find("cookieCheckBox", true).Single()).Checked = true;
                    ((CheckBox)dialog.Controls.Find("userNameCheckBox", true).Single()).Checked = false;
                    ((Button)dialog.Controls.Find("cancelButton", true).Single()).PerformClick();
                });
                Assert.False(console.Find<Button>("applyButton").Enabled);

                // OK keeps the same changes as a pending edit, which Apply then writes.
                ConsoleFixture.WithModal(() => console.Click("ShowAdvanced"), dialog =>
                {
                    ((CheckBox)dialog.Controls.Find("cookieCheckBox", true).Single()).Checked = true;
                    ((CheckBox)dialog.Controls.Find("userNameCheckBox", true).Single()).Checked = false;
                    ((Button)dialog.Controls.Find("okButton", true).Single()).PerformClick();
                });
                console.Click("applyButton");
                // UserName is removed and Cookie is appended at the end of the list.
                Assert.Equal("Date, Time, ClientIP, Method, UriStem, HttpStatus, Cookie",
                    (string)console.Element("system.applicationHost/sites/site/logFile").Attribute("logExtFileFlags"));

                // Index 1, which the site defaults test shows is NCSA, has no field choice, so the
                // advanced task is disabled.
                console.Find<ComboBox>("logFileFormatComboBox").SelectedIndex = 1;
                Assert.False(console.Task("ShowAdvanced").Enabled);
            }
        }

        [Fact]
        public void FailedUpdateIsShownAndLeavesTheFile()
        {
            using (ConsoleFixture console = new ConsoleFixture())
            {
                // Overwriting the file with text that is not configuration makes the next apply
                // fail.
                File.WriteAllText(console.ConfigurationPath, "not a configuration file");
                console.Find<CheckBox>("logInUtf8CheckBox").Checked = false;
                // WithModal returns the dialog that opened, which here is the error message.
                Form message = ConsoleFixture.WithModal(() => console.Click("applyButton"), dialog => dialog.Close());

                // The error box carries the console's title, the file keeps the invalid text, and
                // Apply stays enabled so the edit can be applied again.
                Assert.Equal(console.Console.Text, message.Text);
                Assert.Equal("not a configuration file", File.ReadAllText(console.ConfigurationPath));
                Assert.True(console.Find<Button>("applyButton").Enabled);
            }
        }
    }
}
