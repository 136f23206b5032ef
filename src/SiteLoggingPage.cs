/*
 * Loads a site's log-file settings from the server through a logging module proxy, shows them in
 * WinForms controls, and sends edited values back. When the page is activated, it creates the
 * proxy and starts a background fetch. The completion handler copies values from a nested
 * PropertyBag into fields, and InitializeUI then pushes those fields into the controls. Control
 * change handlers mark the page dirty through UpdateState, which also rebuilds tooltips that show
 * the matching applicationHost XML. ApplyChanges reads the controls back into the fields and the
 * site bag, then sends that bag. CancelChanges repaints the controls from the stored fields.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;

using Microsoft.Web.Administration;
using Microsoft.Web.Management.Client;
using Microsoft.Web.Management.Client.Win32;
using Microsoft.Web.Management.Server;

namespace Microsoft.Web.Management.Iis.Client {
    [ModulePageIdentifierAttribute("7265FA8A-9711-4a71-AE7D-01D6A853DB98")]
    internal sealed class SiteLoggingPage: ModuleDialogPage {
        /// <summary>
        /// Null until OnActivated creates it, so fetching and applying both depend on activation
        /// having run first.
        /// </summary>
        private LoggingModuleServiceProxy _moduleProxy = null;
        /// <summary>
        /// Replaced by the server result in EndGetProperties. The SITE_ELEMENT_INDEX slot holds a
        /// nested bag of site log-file values, and LOG_ELEMENT_INDEX holds a bag carrying the
        /// central logging mode.
        /// </summary>
        private PropertyBag _properties = new PropertyBag();
        private TaskList _taskList = null;

        /// <summary>
        /// Dirty flag. UpdateState(true) sets it; InitializeUI, CancelChanges, GetSettings and a
        /// successful ApplyChanges clear it.
        /// </summary>
        private bool _hasChanges = false;
        private bool _isReadOnly = false;
        private bool _enabled = false;
        private LoggingRolloverPeriod _period = LoggingRolloverPeriod.Daily;
        private string _directory = null;
        /// <summary>
        /// Held in whole megabytes, while the property bag holds bytes; the conversion happens on
        /// load and on save.
        /// </summary>
        private int _truncateSize = 0;
        private bool _localTimeRollover = false;
        private LogExtFileFlags _logExtFileFlags;
        private LogFormat _logFileFormat = LogFormat.W3c;
        /// <summary>
        /// Read from the log element rather than the site element; only LoggingMode.Site enables
        /// the settings group box.
        /// </summary>
        private LoggingMode _loggingMode;

        public SiteLoggingPage() {
            InitializeComponent();
        }

        protected override bool CanApplyChanges {
            get { return HasChanges; }
        }

        protected override bool CanRefresh {
            get { return true; }
        }

        protected override bool HasChanges {
            get { return _hasChanges; }
        }

        private bool IsLoggingDisabled {
            get { return !_enabled; }
        }

        protected override bool ReadOnly {
            get { return _isReadOnly; }
        }

        /// <summary>
        /// The page task list is created once, but it is added to the base collection on every read
        /// of this property.
        /// </summary>
        protected override TaskListCollection Tasks {
            get {
                if (_taskList == null) {
                    _taskList = new PageTaskList(this);
                }
                TaskListCollection tasks = base.Tasks;
                tasks.Add(_taskList);
                return tasks;
            }
        }

        /// <summary>
        /// Returns true only when the server update completed without throwing.
        /// </summary>
        protected override bool ApplyChanges() {
            bool succeeded = false;

            try {
                // Get the configuration settings from the UI
                GetSettingsFromUI();

                // GetSettingsFromUI has already written the controls' values into the site bag, so
                // the proxy call below sends the current edits.
                Cursor.Current = Cursors.WaitCursor;

                // Only the site element bag is sent; the log element bag, which carries the
                // central mode, is not written back.
                _moduleProxy.UpdateSiteSettings((PropertyBag)_properties[LoggingPropertyIndexes.SITE_ELEMENT_INDEX]);
                succeeded = true;
                // The dirty flag is cleared only once the update succeeded.
                _hasChanges = false;
            }
            catch (Exception ex) {
                // On failure the error is shown, false is returned, and the dirty flag stays set
                // so the user can try again.
                DisplayErrorMessage(ex, Resources.ResourceManager);
                succeeded = false;
            }
            finally {
                // Runs on both paths. UpdateState(false) never sets the dirty flag; it only
                // rebuilds the tooltips and refreshes the page.
                Cursor.Current = Cursors.Default;

                // Refresh the UI
                UpdateState(false);
                Update();
            }

            return succeeded;
        }

        /// <summary>
        /// Runs on the background worker started by GetSettings; it touches no controls and only
        /// hands the proxy's bag to EndGetProperties through Result.
        /// </summary>
        private void BeginGetProperties(object sender, DoWorkEventArgs e) {
            e.Result = _moduleProxy.GetConfigurationSettings();
        }

        protected override void CancelChanges() {
            // Repopulate the UI with stored settings
            InitializeUI();
            _hasChanges = false;
            Update();
        }

        /// <summary>
        /// If the worker threw, reading e.Result throws, and the catch then reports e.Error, which
        /// is the worker's own exception, in place of the wrapper.
        /// </summary>
        private void EndGetProperties(object sender, RunWorkerCompletedEventArgs e) {
            try {
                _properties = e.Result as PropertyBag;
                if (_properties != null) {
                    PropertyBag result = (PropertyBag)_properties[LoggingPropertyIndexes.SITE_ELEMENT_INDEX];

                    _enabled = (bool)result[LoggingPropertyIndexes.ENABLED_INDEX];
                    _period = (LoggingRolloverPeriod)result[LoggingPropertyIndexes.PERIOD_INDEX];
                    _directory = (string)result[LoggingPropertyIndexes.DIRECTORY_INDEX];
                    // Bytes to megabytes, using integer division. For example, 20971520 / 1024 /
                    // 1024 = 20; 1572864 bytes (1.5 MB) becomes 1, so partial megabytes are
                    // dropped.
                    _truncateSize = (int)((long)result[LoggingPropertyIndexes.TRUNCATE_SIZE_INDEX] / 1024 / 1024);
                    _localTimeRollover = (bool)result[LoggingPropertyIndexes.LOCAL_TIME_ROLLOVER_INDEX];
                    // Kept as loaded; only ShowSiteFlags changes this field, and only
                    // GetSettingsFromUI writes it back.
                    _logExtFileFlags = (LogExtFileFlags)result[LoggingPropertyIndexes.LOG_EXT_FILE_FLAGS_INDEX];
                    _logFileFormat = (LogFormat)result[LoggingPropertyIndexes.LOG_FILE_FORMAT_INDEX];

                    PropertyBag logSettings = (PropertyBag)_properties[LoggingPropertyIndexes.LOG_ELEMENT_INDEX];
                    _loggingMode = (LoggingMode)logSettings[LoggingPropertyIndexes.CENTRAL_LOG_FILE_MODE_INDEX];

                    // Repopulate the UI with updated properties from the server
                    InitializeUI();
                }
            }
            catch (Exception ex) {
                // A failed load, or a value the controls cannot take, is shown to the user.
                DisplayErrorMessage(e.Error ?? ex, Resources.ResourceManager);
            }
        }

        /// <summary>
        /// StartAsyncTask returns before the fetch finishes, so this flag reset happens first;
        /// InitializeUI clears the flag again once the controls are repopulated.
        /// </summary>
        private void GetSettings() {
            StartAsyncTask(Resources.LoggingGettingSettings, 
                new DoWorkEventHandler(BeginGetProperties), new RunWorkerCompletedEventHandler(EndGetProperties));
            _hasChanges = false;
            Update();
        }

        /// <summary>
        /// Copies control values into the fields and then into the site bag. Enums are stored as
        /// int and the size as bytes, which matches the types EndGetProperties reads back.
        /// </summary>
        private void GetSettingsFromUI() {
            _enabled = enableLoggingCheckBox.Checked;
            _directory = logFileDirectoryTextBox.Text;

            // If no radio button is checked, _period keeps its previous value.
            if (dailyRadioButton.Checked) {
                _period = LoggingRolloverPeriod.Daily;
            }
            else if (hourlyRadioButton.Checked) {
                _period = LoggingRolloverPeriod.Hourly;
            }
            else if (fileSizeRadioButton.Checked) {
                _period = LoggingRolloverPeriod.MaxSize;
            }
            else if (monthlyRadioButton.Checked) {
                _period = LoggingRolloverPeriod.Monthly;
            }
            else if (weeklyRadioButton.Checked) {
                _period = LoggingRolloverPeriod.Weekly;
            }

            _localTimeRollover = rolloverCheckBox.Checked;
            _truncateSize = (int)fileSizeNumericUpDown.Value;
            // Combo indexes follow the Items order set in InitializeComponent: 0 Iis, 1 Ncsa, 2
            // W3c, 3 Custom. Any other index, such as -1 with no selection, leaves _logFileFormat
            // unchanged.
            switch (logFileFormatComboBox.SelectedIndex) {
                case 0:
                    _logFileFormat = LogFormat.Iis;
                    break;
                case 1:
                    _logFileFormat = LogFormat.Ncsa;
                    break;
                case 2:
                    _logFileFormat = LogFormat.W3c;
                    break;
                case 3:
                    _logFileFormat = LogFormat.Custom;
                    break;
            }

            PropertyBag settingsProps = (PropertyBag)_properties[LoggingPropertyIndexes.SITE_ELEMENT_INDEX];
            settingsProps[LoggingPropertyIndexes.ENABLED_INDEX] = _enabled;
            settingsProps[LoggingPropertyIndexes.PERIOD_INDEX] = (int)_period;
            settingsProps[LoggingPropertyIndexes.DIRECTORY_INDEX] = _directory;
            // The cast to long comes before the multiply. The largest allowed value, 4095, gives
            // 4095 * 1048576 = 4293918720, which does not fit in an int. A value of 5 gives
            // 5242880 bytes.
            settingsProps[LoggingPropertyIndexes.TRUNCATE_SIZE_INDEX] = (long)_truncateSize * 1024 * 1024;
            settingsProps[LoggingPropertyIndexes.LOCAL_TIME_ROLLOVER_INDEX] = _localTimeRollover;
            settingsProps[LoggingPropertyIndexes.LOG_EXT_FILE_FLAGS_INDEX] = (int)_logExtFileFlags;
            settingsProps[LoggingPropertyIndexes.LOG_FILE_FORMAT_INDEX] = (int)_logFileFormat;
            _properties[LoggingPropertyIndexes.SITE_ELEMENT_INDEX] = settingsProps;
        }

        /// <summary>
        /// Each control write below fires its change handler, which calls UpdateState(true);
        /// _hasChanges is reset afterwards so that loading does not count as an edit.
        /// </summary>
        private void InitializeUI() {
            // Disabled first and re-enabled only in the MaxSize case, so the size box is editable
            // only while size-based rollover is selected.
            fileSizeNumericUpDown.Enabled = false;

            enableLoggingCheckBox.Checked = _enabled;
            logFileDirectoryTextBox.Text = _directory;

            switch (_period) {
                case LoggingRolloverPeriod.Daily:
                    dailyRadioButton.Checked = true;
                    break;
                case LoggingRolloverPeriod.Hourly:
                    hourlyRadioButton.Checked = true;
                    break;
                case LoggingRolloverPeriod.MaxSize:
                    fileSizeRadioButton.Checked = true;
                    fileSizeNumericUpDown.Enabled = true;
                    break;
                case LoggingRolloverPeriod.Monthly:
                    monthlyRadioButton.Checked = true;
                    break;
                case LoggingRolloverPeriod.Weekly:
                    weeklyRadioButton.Checked = true;
                    break;
            }

            rolloverCheckBox.Checked = _localTimeRollover;
            // The designer sets Maximum to 4095, so a value outside 0 to 4095 cannot be taken by
            // the control.
            fileSizeNumericUpDown.Value = _truncateSize;

            switch (_logFileFormat) {
                case LogFormat.Custom:
                    logFileFormatComboBox.SelectedIndex = 3;
                    break;
                case LogFormat.Iis:
                    logFileFormatComboBox.SelectedIndex = 0;
                    break;
                case LogFormat.Ncsa:
                    logFileFormatComboBox.SelectedIndex = 1;
                    break;
                case LogFormat.W3c:
                    logFileFormatComboBox.SelectedIndex = 2;
                    break;
            }

            // Outside site mode the whole group is disabled, and PageTaskList shows a central
            // logging message instead.
            siteLoggingSettingsGroupBox.Enabled = (_loggingMode == LoggingMode.Site);

            _hasChanges = false;

            SetToolTips();

            Update();
        }

        /// <summary>
        /// Creates a new proxy each time the page is activated and then starts a fresh fetch, which
        /// discards any unapplied edits once InitializeUI runs.
        /// </summary>
        protected override void OnActivated(bool initialActivation) {
            base.OnActivated(initialActivation);

            _moduleProxy = (LoggingModuleServiceProxy)CreateProxy(typeof(LoggingModuleServiceProxy));
            GetSettings();
        }

        /// <summary>
        /// Invoked through PageTaskList.ShowAdvanced. On OK it stores the chosen flags and marks
        /// the page dirty; they reach the server only on the next ApplyChanges. Any other result
        /// leaves the flags unchanged.
        /// </summary>
        public void ShowSiteFlags() {
            LogFileFlagsDialog dialog = new LogFileFlagsDialog();
            dialog.LoggingMode = LoggingMode.Site;
            dialog.IsServerContext = false;
            dialog.LogExtFileFlags = _logExtFileFlags;
            dialog.StartPosition = FormStartPosition.CenterParent;
            DialogResult result = dialog.ShowDialog(this);
            if (result == DialogResult.OK) {
                _logExtFileFlags = dialog.LogExtFileFlags;
                UpdateState(true);
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // explicitly.
            dialog.Dispose();
        }

        /// <summary>
        /// Sets, for each control, a tooltip with the applicationHost XML fragment for the
        /// attribute it edits, filled with the site name and the control's current value. Booleans
        /// format as True or False.
        /// </summary>
        private void SetToolTips() {
            toolTip1.SetToolTip(this.enableLoggingCheckBox, String.Format(
                "<system.applicationHost>\r\n" +
                "  <sites>\r\n" +
                "    <site name=\"{0}\">\r\n" +
                "      <logFile enabled=\"{1}\">\r\n" +
                "    </site>\r\n" +
                "  </sites>\r\n" +
                "</system.applicationHost>",
                Connection.ConfigurationPath.SiteName,
                enableLoggingCheckBox.Checked));
            toolTip1.SetToolTip(this.logFileDirectoryTextBox, String.Format(
                "<system.applicationHost>\r\n" +
                "  <sites>\r\n" +
                "    <site name=\"{0}\">\r\n" +
                "      <logFile directory=\"{1}\">\r\n" +
                "    </site>\r\n" +
                "  </sites>\r\n" +
                "</system.applicationHost>",
                Connection.ConfigurationPath.SiteName,
                logFileDirectoryTextBox.Text));
            // Shown in bytes, so a spinner value of 10 appears as 10485760.
            toolTip1.SetToolTip(this.fileSizeNumericUpDown, String.Format(
                "<system.applicationHost>\r\n" +
                "  <sites>\r\n" +
                "    <site name=\"{0}\">\r\n" +
                "      <logFile truncateSize=\"{1}\">\r\n" +
                "    </site>\r\n" +
                "  </sites>\r\n" +
                "</system.applicationHost>",
                Connection.ConfigurationPath.SiteName,
                fileSizeNumericUpDown.Value * 1024 * 1024));
            // Each radio button's tooltip names the period it stands for, whether or not it is
            // checked.
            toolTip1.SetToolTip(this.dailyRadioButton, String.Format(
                "<system.applicationHost>\r\n" +
                "  <sites>\r\n" +
                "    <site name=\"{0}\">\r\n" +
                "      <logFile period=\"{1}\">\r\n" +
                "    </site>\r\n" +
                "  </sites>\r\n" +
                "</system.applicationHost>",
                Connection.ConfigurationPath.SiteName,
                LoggingRolloverPeriod.Daily.ToString()));
            toolTip1.SetToolTip(this.hourlyRadioButton, String.Format(
                "<system.applicationHost>\r\n" +
                "  <sites>\r\n" +
                "    <site name=\"{0}\">\r\n" +
                "      <logFile period=\"{1}\">\r\n" +
                "    </site>\r\n" +
                "  </sites>\r\n" +
                "</system.applicationHost>",
                Connection.ConfigurationPath.SiteName,
                LoggingRolloverPeriod.Hourly.ToString()));
            toolTip1.SetToolTip(this.fileSizeRadioButton, String.Format(
                "<system.applicationHost>\r\n" +
                "  <sites>\r\n" +
                "    <site name=\"{0}\">\r\n" +
                "      <logFile period=\"{1}\">\r\n" +
                "    </site>\r\n" +
                "  </sites>\r\n" +
                "</system.applicationHost>",
                Connection.ConfigurationPath.SiteName,
                LoggingRolloverPeriod.MaxSize.ToString()));
            toolTip1.SetToolTip(this.monthlyRadioButton, String.Format(
                "<system.applicationHost>\r\n" +
                "  <sites>\r\n" +
                "    <site name=\"{0}\">\r\n" +
                "      <logFile period=\"{1}\">\r\n" +
                "    </site>\r\n" +
                "  </sites>\r\n" +
                "</system.applicationHost>",
                Connection.ConfigurationPath.SiteName,
                LoggingRolloverPeriod.Monthly.ToString()));
            toolTip1.SetToolTip(this.weeklyRadioButton, String.Format(
                "<system.applicationHost>\r\n" +
                "  <sites>\r\n" +
                "    <site name=\"{0}\">\r\n" +
                "      <logFile period=\"{1}\">\r\n" +
                "    </site>\r\n" +
                "  </sites>\r\n" +
                "</system.applicationHost>",
                Connection.ConfigurationPath.SiteName,
                LoggingRolloverPeriod.Weekly.ToString()));
            toolTip1.SetToolTip(this.rolloverCheckBox, String.Format(
                "<system.applicationHost>\r\n" +
                "  <sites>\r\n" +
                "    <site name=\"{0}\">\r\n" +
                "      <logFile localTimeRollover=\"{1}\">\r\n" +
                "    </site>\r\n" +
                "  </sites>\r\n" +
                "</system.applicationHost>",
                Connection.ConfigurationPath.SiteName,
                rolloverCheckBox.Checked));
            // Stays empty when the combo has no selection.
            string format = "";
            switch (logFileFormatComboBox.SelectedIndex) {
                case 3:
                    format = LogFormat.Custom.ToString();
                    break;
                case 0:
                    format = LogFormat.Iis.ToString();
                    break;
                case 1:
                    format = LogFormat.Ncsa.ToString();
                    break;
                case 2:
                    format = LogFormat.W3c.ToString();
                    break;
            }
            toolTip1.SetToolTip(this.logFileFormatComboBox, String.Format(
                "<system.applicationHost>\r\n" +
                "  <sites>\r\n" +
                "    <site name=\"{0}\">\r\n" +
                "      <logFile logFormat=\"{1}\">\r\n" +
                "    </site>\r\n" +
                "  </sites>\r\n" +
                "</system.applicationHost>",
                Connection.ConfigurationPath.SiteName,
                format));
        }

        /// <summary>
        /// Uses OR, so passing false never clears an existing dirty flag; it only refreshes the
        /// tooltips and the page.
        /// </summary>
        private void UpdateState(bool isDirty) {
            _hasChanges = _hasChanges || isDirty;
            SetToolTips();
            Update();
        }

        #region Designer Code
        private GroupBox siteLoggingSettingsGroupBox;
        private FolderBrowserDialog folderBrowserDialog1;
        private CheckBox enableLoggingCheckBox;
        private Panel pnlLogFileFormat;
        private CheckBox rolloverCheckBox;
        private Label logFileDirectoryLabel;
        private Button browseDirectoryButton;
        private TextBox logFileDirectoryTextBox;
        private GroupBox logScheduleGroupBox;
        private Label megabytesLabel;
        private NumericUpDown fileSizeNumericUpDown;
        private RadioButton fileSizeRadioButton;
        private RadioButton monthlyRadioButton;
        private RadioButton weeklyRadioButton;
        private RadioButton dailyRadioButton;
        private RadioButton hourlyRadioButton;
        private Label logFileFormatLabel;
        private ComboBox logFileFormatComboBox;
        private ToolTip toolTip1;

        /// <summary>
        /// Builds the controls. The panel, size box and megabytes label start disabled; the
        /// enable-logging handler and InitializeUI switch the panel and size box on from the loaded
        /// values.
        /// </summary>
        private void InitializeComponent() {
            this.siteLoggingSettingsGroupBox = new System.Windows.Forms.GroupBox();
            this.pnlLogFileFormat = new System.Windows.Forms.Panel();
            this.rolloverCheckBox = new System.Windows.Forms.CheckBox();
            this.logFileDirectoryLabel = new System.Windows.Forms.Label();
            this.browseDirectoryButton = new System.Windows.Forms.Button();
            this.logFileDirectoryTextBox = new System.Windows.Forms.TextBox();
            this.logScheduleGroupBox = new System.Windows.Forms.GroupBox();
            this.megabytesLabel = new System.Windows.Forms.Label();
            this.fileSizeNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.fileSizeRadioButton = new System.Windows.Forms.RadioButton();
            this.monthlyRadioButton = new System.Windows.Forms.RadioButton();
            this.weeklyRadioButton = new System.Windows.Forms.RadioButton();
            this.dailyRadioButton = new System.Windows.Forms.RadioButton();
            this.hourlyRadioButton = new System.Windows.Forms.RadioButton();
            this.logFileFormatLabel = new System.Windows.Forms.Label();
            this.logFileFormatComboBox = new System.Windows.Forms.ComboBox();
            this.enableLoggingCheckBox = new System.Windows.Forms.CheckBox();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip();
            this.siteLoggingSettingsGroupBox.SuspendLayout();
            this.pnlLogFileFormat.SuspendLayout();
            this.logScheduleGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fileSizeNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // siteLoggingSettingsGroupBox
            // 
            this.siteLoggingSettingsGroupBox.Controls.Add(this.pnlLogFileFormat);
            this.siteLoggingSettingsGroupBox.Controls.Add(this.enableLoggingCheckBox);
            this.siteLoggingSettingsGroupBox.Location = new System.Drawing.Point(0, 0);
            this.siteLoggingSettingsGroupBox.Name = "siteLoggingSettingsGroupBox";
            this.siteLoggingSettingsGroupBox.Size = new System.Drawing.Size(349, 333);
            this.siteLoggingSettingsGroupBox.TabIndex = 1;
            this.siteLoggingSettingsGroupBox.TabStop = false;
            this.siteLoggingSettingsGroupBox.Text = global::Microsoft.Web.Management.Iis.Client.Resources.LoggingUiPageSiteLoggingSettingsGroupBox;
            // 
            // pnlLogFileFormat
            // 
            this.pnlLogFileFormat.Controls.Add(this.rolloverCheckBox);
            this.pnlLogFileFormat.Controls.Add(this.logFileDirectoryLabel);
            this.pnlLogFileFormat.Controls.Add(this.browseDirectoryButton);
            this.pnlLogFileFormat.Controls.Add(this.logFileDirectoryTextBox);
            this.pnlLogFileFormat.Controls.Add(this.logScheduleGroupBox);
            this.pnlLogFileFormat.Controls.Add(this.logFileFormatLabel);
            this.pnlLogFileFormat.Controls.Add(this.logFileFormatComboBox);
            this.pnlLogFileFormat.Enabled = false;
            this.pnlLogFileFormat.Location = new System.Drawing.Point(24, 44);
            this.pnlLogFileFormat.Name = "pnlLogFileFormat";
            this.pnlLogFileFormat.Size = new System.Drawing.Size(317, 281);
            this.pnlLogFileFormat.TabIndex = 1;
            // 
            // rolloverCheckBox
            // 
            this.rolloverCheckBox.AutoSize = true;
            this.rolloverCheckBox.Location = new System.Drawing.Point(10, 217);
            this.rolloverCheckBox.Name = "rolloverCheckBox";
            this.rolloverCheckBox.Size = new System.Drawing.Size(218, 17);
            this.rolloverCheckBox.TabIndex = 15;
            this.rolloverCheckBox.Text = global::Microsoft.Web.Management.Iis.Client.Resources.LoggingUiPageRolloverCheckBox;
            this.rolloverCheckBox.UseVisualStyleBackColor = true;
            this.rolloverCheckBox.CheckedChanged += new System.EventHandler(this.OnRolloverCheckBoxCheckedChanged);
            // 
            // logFileDirectoryLabel
            // 
            this.logFileDirectoryLabel.AutoSize = true;
            this.logFileDirectoryLabel.Location = new System.Drawing.Point(7, 237);
            this.logFileDirectoryLabel.Name = "logFileDirectoryLabel";
            this.logFileDirectoryLabel.Size = new System.Drawing.Size(87, 13);
            this.logFileDirectoryLabel.TabIndex = 16;
            this.logFileDirectoryLabel.Text = global::Microsoft.Web.Management.Iis.Client.Resources.LoggingUiPageLogFileDirectoryLabel;
            // 
            // browseDirectoryButton
            // 
            this.browseDirectoryButton.Location = new System.Drawing.Point(245, 251);
            this.browseDirectoryButton.Name = "browseDirectoryButton";
            this.browseDirectoryButton.Size = new System.Drawing.Size(63, 23);
            this.browseDirectoryButton.TabIndex = 18;
            this.browseDirectoryButton.Text = global::Microsoft.Web.Management.Iis.Client.Resources.LoggingUiPageBrowseDirectoryButton;
            this.browseDirectoryButton.UseVisualStyleBackColor = true;
            this.browseDirectoryButton.Click += new System.EventHandler(this.OnBrowseDirectoryButtonClick);
            // 
            // logFileDirectoryTextBox
            // 
            this.logFileDirectoryTextBox.Location = new System.Drawing.Point(9, 253);
            this.logFileDirectoryTextBox.Name = "logFileDirectoryTextBox";
            this.logFileDirectoryTextBox.Size = new System.Drawing.Size(230, 20);
            this.logFileDirectoryTextBox.TabIndex = 17;
            this.logFileDirectoryTextBox.TextChanged += new System.EventHandler(this.OnLogFileDirectoryTextBoxTextChanged);
            // 
            // logScheduleGroupBox
            // 
            this.logScheduleGroupBox.Controls.Add(this.megabytesLabel);
            this.logScheduleGroupBox.Controls.Add(this.fileSizeNumericUpDown);
            this.logScheduleGroupBox.Controls.Add(this.fileSizeRadioButton);
            this.logScheduleGroupBox.Controls.Add(this.monthlyRadioButton);
            this.logScheduleGroupBox.Controls.Add(this.weeklyRadioButton);
            this.logScheduleGroupBox.Controls.Add(this.dailyRadioButton);
            this.logScheduleGroupBox.Controls.Add(this.hourlyRadioButton);
            this.logScheduleGroupBox.Location = new System.Drawing.Point(9, 45);
            this.logScheduleGroupBox.Name = "logScheduleGroupBox";
            this.logScheduleGroupBox.Size = new System.Drawing.Size(299, 166);
            this.logScheduleGroupBox.TabIndex = 14;
            this.logScheduleGroupBox.TabStop = false;
            this.logScheduleGroupBox.Text = global::Microsoft.Web.Management.Iis.Client.Resources.LoggingUiPageLogScheduleGroupBox;
            // 
            // megabytesLabel
            // 
            this.megabytesLabel.AutoSize = true;
            this.megabytesLabel.Enabled = false;
            this.megabytesLabel.Location = new System.Drawing.Point(100, 141);
            this.megabytesLabel.Name = "megabytesLabel";
            this.megabytesLabel.Size = new System.Drawing.Size(23, 13);
            this.megabytesLabel.TabIndex = 6;
            this.megabytesLabel.Text = global::Microsoft.Web.Management.Iis.Client.Resources.LoggingUiPageMegabytesLabel;
            // 
            // fileSizeNumericUpDown
            // 
            this.fileSizeNumericUpDown.Enabled = false;
            this.fileSizeNumericUpDown.Location = new System.Drawing.Point(32, 139);
            this.fileSizeNumericUpDown.Maximum = new decimal(new int[] {
            4095,
            0,
            0,
            0});
            this.fileSizeNumericUpDown.Name = "fileSizeNumericUpDown";
            this.fileSizeNumericUpDown.Size = new System.Drawing.Size(62, 20);
            this.fileSizeNumericUpDown.TabIndex = 5;
            this.fileSizeNumericUpDown.ValueChanged += new System.EventHandler(this.OnFileSizeNumericUpDownValueChanged);
            // 
            // fileSizeRadioButton
            // 
            this.fileSizeRadioButton.AutoSize = true;
            this.fileSizeRadioButton.Location = new System.Drawing.Point(7, 116);
            this.fileSizeRadioButton.Name = "fileSizeRadioButton";
            this.fileSizeRadioButton.Size = new System.Drawing.Size(135, 17);
            this.fileSizeRadioButton.TabIndex = 4;
            this.fileSizeRadioButton.TabStop = true;
            this.fileSizeRadioButton.Text = global::Microsoft.Web.Management.Iis.Client.Resources.LoggingUiPageFileSizeRadioButton;
            this.fileSizeRadioButton.UseVisualStyleBackColor = true;
            this.fileSizeRadioButton.CheckedChanged += new System.EventHandler(this.OnFileSizeRadioButtonCheckedChanged);
            // 
            // monthlyRadioButton
            // 
            this.monthlyRadioButton.AutoSize = true;
            this.monthlyRadioButton.Location = new System.Drawing.Point(7, 92);
            this.monthlyRadioButton.Name = "monthlyRadioButton";
            this.monthlyRadioButton.Size = new System.Drawing.Size(62, 17);
            this.monthlyRadioButton.TabIndex = 3;
            this.monthlyRadioButton.TabStop = true;
            this.monthlyRadioButton.Text = global::Microsoft.Web.Management.Iis.Client.Resources.LoggingUiPageMonthlyRadioButton;
            this.monthlyRadioButton.UseVisualStyleBackColor = true;
            this.monthlyRadioButton.CheckedChanged += new System.EventHandler(this.OnMonthlyRadioButtonCheckedChanged);
            // 
            // weeklyRadioButton
            // 
            this.weeklyRadioButton.AutoSize = true;
            this.weeklyRadioButton.Location = new System.Drawing.Point(7, 68);
            this.weeklyRadioButton.Name = "weeklyRadioButton";
            this.weeklyRadioButton.Size = new System.Drawing.Size(61, 17);
            this.weeklyRadioButton.TabIndex = 2;
            this.weeklyRadioButton.TabStop = true;
            this.weeklyRadioButton.Text = global::Microsoft.Web.Management.Iis.Client.Resources.LoggingUiPageWeeklyRadioButton;
            this.weeklyRadioButton.UseVisualStyleBackColor = true;
            this.weeklyRadioButton.CheckedChanged += new System.EventHandler(this.OnWeeklyRadioButtonCheckedChanged);
            // 
            // dailyRadioButton
            // 
            this.dailyRadioButton.AutoSize = true;
            this.dailyRadioButton.Location = new System.Drawing.Point(7, 44);
            this.dailyRadioButton.Name = "dailyRadioButton";
            this.dailyRadioButton.Size = new System.Drawing.Size(48, 17);
            this.dailyRadioButton.TabIndex = 1;
            this.dailyRadioButton.TabStop = true;
            this.dailyRadioButton.Text = global::Microsoft.Web.Management.Iis.Client.Resources.LoggingUiPageDailyRadioButton;
            this.dailyRadioButton.UseVisualStyleBackColor = true;
            this.dailyRadioButton.CheckedChanged += new System.EventHandler(this.OnDailyRadioButtonCheckedChanged);
            // 
            // hourlyRadioButton
            // 
            this.hourlyRadioButton.AutoSize = true;
            this.hourlyRadioButton.Location = new System.Drawing.Point(7, 20);
            this.hourlyRadioButton.Name = "hourlyRadioButton";
            this.hourlyRadioButton.Size = new System.Drawing.Size(55, 17);
            this.hourlyRadioButton.TabIndex = 0;
            this.hourlyRadioButton.TabStop = true;
            this.hourlyRadioButton.Text = global::Microsoft.Web.Management.Iis.Client.Resources.LoggingUiPageHourlyRadioButton;
            this.hourlyRadioButton.UseVisualStyleBackColor = true;
            this.hourlyRadioButton.CheckedChanged += new System.EventHandler(this.OnHourlyRadioButtonCheckedChanged);
            // 
            // logFileFormatLabel
            // 
            this.logFileFormatLabel.AutoSize = true;
            this.logFileFormatLabel.Location = new System.Drawing.Point(7, 0);
            this.logFileFormatLabel.Name = "logFileFormatLabel";
            this.logFileFormatLabel.Size = new System.Drawing.Size(76, 13);
            this.logFileFormatLabel.TabIndex = 11;
            this.logFileFormatLabel.Text = global::Microsoft.Web.Management.Iis.Client.Resources.LoggingUiPageLogFileFormatLabel;
            // 
            // logFileFormatComboBox
            // 
            this.logFileFormatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.logFileFormatComboBox.FormattingEnabled = true;
            this.logFileFormatComboBox.Items.AddRange(new object[] {
            global::Microsoft.Web.Management.Iis.Client.Resources.LoggingUiPageLogFileFormatComboBoxIis,
            global::Microsoft.Web.Management.Iis.Client.Resources.LoggingUiPageLogFileFormatComboBoxNCSA,
            global::Microsoft.Web.Management.Iis.Client.Resources.LoggingUiPageLogFileFormatCombBoxW3c,
            global::Microsoft.Web.Management.Iis.Client.Resources.LoggingUiPageLogFileFormatComboBoxCustom});
            this.logFileFormatComboBox.Location = new System.Drawing.Point(9, 16);
            this.logFileFormatComboBox.Name = "logFileFormatComboBox";
            this.logFileFormatComboBox.Size = new System.Drawing.Size(299, 21);
            this.logFileFormatComboBox.TabIndex = 12;
            this.logFileFormatComboBox.SelectedIndexChanged += new System.EventHandler(this.OnLogFileFormatComboBoxSelectedIndexChanged);
            // 
            // enableLoggingCheckBox
            // 
            this.enableLoggingCheckBox.AutoSize = true;
            this.enableLoggingCheckBox.Location = new System.Drawing.Point(9, 20);
            this.enableLoggingCheckBox.Name = "enableLoggingCheckBox";
            this.enableLoggingCheckBox.Size = new System.Drawing.Size(100, 17);
            this.enableLoggingCheckBox.TabIndex = 0;
            this.enableLoggingCheckBox.Text = global::Microsoft.Web.Management.Iis.Client.Resources.LoggingUiPageEnableLoggingChexBox;
            this.enableLoggingCheckBox.UseVisualStyleBackColor = true;
            this.enableLoggingCheckBox.CheckedChanged += new System.EventHandler(this.OnEnableLoggingCheckBoxCheckedChanged);
            // 
            // SiteLoggingPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(459, 450);
            this.Controls.Add(this.siteLoggingSettingsGroupBox);
            this.Name = "SiteLogging";
            this.siteLoggingSettingsGroupBox.ResumeLayout(false);
            this.siteLoggingSettingsGroupBox.PerformLayout();
            this.pnlLogFileFormat.ResumeLayout(false);
            this.pnlLogFileFormat.PerformLayout();
            this.logScheduleGroupBox.ResumeLayout(false);
            this.logScheduleGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fileSizeNumericUpDown)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Opens at the current text. On OK, setting the text fires TextChanged, which marks the
        /// page dirty; cancelling leaves the text unchanged.
        /// </summary>
        private void OnBrowseDirectoryButtonClick(object sender, EventArgs e) {
            // browse for a directory
            folderBrowserDialog1.ShowNewFolderButton = true;
            folderBrowserDialog1.Description = Resources.LoggingLogFileFolder;
            folderBrowserDialog1.SelectedPath = logFileDirectoryTextBox.Text;
            DialogResult result = folderBrowserDialog1.ShowDialog(this);
            if (result == DialogResult.OK) {
                logFileDirectoryTextBox.Text = folderBrowserDialog1.SelectedPath;
            }
        }

        private void OnLogFileDirectoryTextBoxTextChanged(object sender, EventArgs e) {
            UpdateState(true);
        }

        private void OnRolloverCheckBoxCheckedChanged(object sender, EventArgs e) {
            UpdateState(true);
        }

        private void OnFileSizeNumericUpDownValueChanged(object sender, EventArgs e) {
            UpdateState(true);
        }

        private void OnHourlyRadioButtonCheckedChanged(object sender, EventArgs e) {
            UpdateState(true);
        }

        private void OnDailyRadioButtonCheckedChanged(object sender, EventArgs e) {
            UpdateState(true);
        }

        private void OnWeeklyRadioButtonCheckedChanged(object sender, EventArgs e) {
            UpdateState(true);
        }

        private void OnMonthlyRadioButtonCheckedChanged(object sender, EventArgs e) {
            UpdateState(true);
        }

        /// <summary>
        /// Fires both when this button becomes checked and when it becomes unchecked, so the size
        /// box follows the button either way.
        /// </summary>
        private void OnFileSizeRadioButtonCheckedChanged(object sender, EventArgs e) {
            fileSizeNumericUpDown.Enabled = fileSizeRadioButton.Checked;
            UpdateState(true);
        }

        private void OnLogFileFormatComboBoxSelectedIndexChanged(object sender, EventArgs e) {
            UpdateState(true);
        }

        /// <summary>
        /// Disabling the panel greys out every format, schedule and directory control inside it.
        /// </summary>
        private void OnEnableLoggingCheckBoxCheckedChanged(object sender, EventArgs e) {
            pnlLogFileFormat.Enabled = enableLoggingCheckBox.Checked;
            UpdateState(true);
        }

        #endregion
        #region PageTaskList
        /// <summary>
        /// Holds the owning page so it can read the page's private mode field and combo box when
        /// building items.
        /// </summary>
        private sealed class PageTaskList: TaskList {
            private SiteLoggingPage _owner;

            public PageTaskList(SiteLoggingPage owner) {
                _owner = owner;
            }

            /// <summary>
            /// Rebuilt on every call. The Advanced action is enabled only for combo index 2 or 3,
            /// which are W3c and Custom.
            /// </summary>
            public override ICollection GetTaskItems() {
                ArrayList items = new ArrayList();

                if (_owner._loggingMode != LoggingMode.Site) {
                    items.Add(new MessageTaskItem(MessageTaskItemType.None, Resources.ConfiguredForCentralLogging, "Info", Resources.ConfiguredForCentralLogging));
                }

                var isW3cOrCustom = ((_owner.logFileFormatComboBox.SelectedIndex == 2) || (_owner.logFileFormatComboBox.SelectedIndex == 3));
                // The first argument names the ShowAdvanced method below, so renaming one requires
                // renaming the other.
                var task = new MethodTaskItem("ShowAdvanced", "Advanced configuration", "Actions");
                task.Enabled = isW3cOrCustom;

                items.Add(task);

                return (TaskItem[])items.ToArray(typeof(TaskItem));
            }

            /// <summary>
            /// Called through the task item's method name and forwards to the owner's flags dialog.
            /// </summary>
            public void ShowAdvanced() {
                _owner.ShowSiteFlags();
            }
        }
        #endregion
    }
}
