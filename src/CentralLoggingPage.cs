/*
 * Lets the user edit one of three logging configurations (site defaults, the central binary log,
 * or the central W3C log), chosen by the Scope value in the navigation data. Initialize records
 * the scope; each activation creates a service proxy and fetches all settings on a background
 * task. The completion handler copies the matching nested PropertyBag into fields, and
 * InitializeUI pushes those fields into the controls. Control events mark the page dirty.
 * ApplyChanges copies the controls back into the same nested bag and sends only that bag through
 * the proxy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;

using Microsoft.Web.Administration;
using Microsoft.Web.Management.Client;
using Microsoft.Web.Management.Client.Win32;
using Microsoft.Web.Management.Server;
using Microsoft.Web.Management;

namespace Microsoft.Web.Management.Iis.Client
{
    /// <summary>
    /// Page state lives in two places: the fields below, which mirror the controls, and
    /// _properties, which holds one nested bag per scope and is what gets sent to the server.
    /// </summary>
    [ModulePageIdentifier("50A59EF1-51E1-4277-8497-D26C91DC90F9")]
    internal sealed class CentralLoggingPage : ModuleDialogPage, IModuleChildPage
    {
        /// <summary>
        /// Field flags edited through the advanced dialog. Only site and W3C modes load and store
        /// them; binary mode never touches them.
        /// </summary>
        LogExtFileFlags _logExtFileFlags;

        /// <summary>
        /// Replaced by the fetch result in EndGetProperties. GetSettingsFromUI edits the nested bag
        /// for the current scope in place before it is sent.
        /// </summary>
        PropertyBag _properties = new PropertyBag();
        /// <summary>
        /// Created in OnActivated. ApplyChanges and the background fetch both rely on it being set
        /// first.
        /// </summary>
        LoggingModuleServiceProxy _moduleProxy = null;
        TaskList _taskList = null;
        bool _hasChanges = false;
        bool _isReadOnly = false;

        /// <summary>
        /// Set only in Initialize from the navigation data. It picks the nested bag, the proxy
        /// update call, the group box title and the tooltip template.
        /// </summary>
        LoggingMode _loggingMode;
        IModulePage _parentPage;
        bool _enabled = false;
        LoggingRolloverPeriod _period = LoggingRolloverPeriod.Daily;
        string _directory = null;
        /// <summary>
        /// Held in megabytes for the spinner. The bag stores bytes, and the conversion happens on
        /// load and on save.
        /// </summary>
        int _truncateSize = 0;
        bool _localTimeRollover = false;
        /// <summary>
        /// W3C mode never reads the format from the server, so this default keeps the hidden combo
        /// box at index 2.
        /// </summary>
        LogFormat _logFileFormat = LogFormat.W3c;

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

        public CentralLoggingPage()
        {
            this.InitializeComponent();
        }

        protected override bool CanApplyChanges
        {
            get
            {
                return HasChanges;
            }
        }

        protected override bool CanRefresh
        {
            get 
            {
                return true; 
            }
        }

        protected override bool HasChanges
        {
            get 
            {
                return _hasChanges;
            }
        }

        private bool IsLoggingDisabled
        {
            get
            {
                return !_enabled;
            }
        }

        public IModulePage ParentPage
        {
            get
            {
                return _parentPage;
            }

            set
            {
                // The explicit cast throws InvalidCastException for any page that is not a
                // ModulePage.
                _parentPage = (ModulePage)value;
            } 
        }

        protected override bool ReadOnly
        {
            get 
            {
                return _isReadOnly;
            }
        }

        /// <summary>
        /// The page's own task list is created once and reused. It is added to the collection
        /// returned by base.Tasks each time this getter runs.
        /// </summary>
        protected override TaskListCollection Tasks
        {
            get
            {
                if (_taskList == null)
                {
                    _taskList = new PageTaskList(this);
                }
            
                TaskListCollection taskLists = base.Tasks;
                taskLists.Add(_taskList);

                return taskLists;
            }
        }

        sealed class PageTaskList : TaskList
        {
            CentralLoggingPage _owner;

            public PageTaskList(CentralLoggingPage owner)
            {
                _owner = owner;
            }

            public override ICollection GetTaskItems()
            {
                ArrayList items = new ArrayList();

                // Binary mode offers no advanced item because it has no field flags to edit.
                if (_owner._loggingMode != LoggingMode.Binary)
                {
                    // Indexes 2 and 3 are W3C and Custom, following the order of the combo box
                    // items. In W3C mode the combo box is hidden but still sits at index 2, so the
                    // item stays enabled there.
                    bool enabled = (_owner.logFileFormatComboBox.SelectedIndex == 2 || _owner.logFileFormatComboBox.SelectedIndex == 3);
                    // The first argument names the ShowAdvanced method below, which this item
                    // runs.
                    MethodTaskItem itemAdvanced = new MethodTaskItem("ShowAdvanced", "Advanced configuration", "Actions");
                    itemAdvanced.Enabled = enabled;
                    items.Add(itemAdvanced);
                }

                return (TaskItem[])items.ToArray(typeof(TaskItem));
            }

            public void ShowAdvanced()
            {
                _owner.ShowSiteFlags();
            }
        }

        protected override bool ApplyChanges()
        {
            bool success = false;

            try
            {
                // The UI values must be copied into the nested bag before it is sent. Otherwise
                // the previous contents would be sent.
                GetSettingsFromUI();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                if (_loggingMode == LoggingMode.Site)
                {
                    // Only the bag for the current scope is sent. The other nested bags in
                    // _properties are left unchanged.
                    _moduleProxy.UpdateSiteSettings((PropertyBag)_properties[(int)ConfigurationProperty.Site]);
                }
                else if (_loggingMode == LoggingMode.Binary)
                {
                    _moduleProxy.UpdateCentralBinaryLogSettings((PropertyBag)_properties[(int)ConfigurationProperty.CentralBinary]);
                }
                else if (_loggingMode == LoggingMode.W3c)
                {
                    _moduleProxy.UpdateCentralW3cLogSettings((PropertyBag)_properties[(int)ConfigurationProperty.Central]);
                }

                success = true;
                // The dirty flag is cleared only once the update succeeded.
                _hasChanges = false;
            }
            catch (Exception ex)
            {
                // A failed update leaves _hasChanges set, so the page stays dirty and Apply
                // remains available.
                DisplayErrorMessage(ex, Resources.ResourceManager);
                success = false;
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                // Passing false keeps the dirty flag as it is while still refreshing the tooltips
                // and the task and command state.
                UpdateState(false);
                Update();
            }

            return success;
        }

        private void BeginGetProperties(object sender, DoWorkEventArgs e)
        {
            // Runs on the background thread and only calls the proxy. All control access waits for
            // EndGetProperties on the UI thread.
            e.Result = _moduleProxy.GetConfigurationSettings();
        }

        protected override void CancelChanges()
        {
            // Reloads the controls from the fields last loaded from the server. Edits since then
            // are discarded, because the fields are only overwritten from the UI inside
            // ApplyChanges.
            InitializeUI();
            _hasChanges = false;
            Update();
        }

        /// <summary>
        /// Runs after the background fetch. If the result is not a PropertyBag, the fields and
        /// controls stay as they were; a failed fetch or a value that cannot be converted is shown
        /// to the user. Site mode reads the field flags and the log format, W3C mode the field
        /// flags, and binary mode keeps the field defaults.
        /// </summary>
        private void EndGetProperties(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // When the background work threw, reading Result throws as well. Control then
                // jumps to the catch, which prefers e.Error so the user sees the original failure.
                _properties = e.Result as PropertyBag;
                if (_properties != null)
                {
                    PropertyBag propertyBag = null;
                    if (_loggingMode == LoggingMode.Site)
                    {
                        propertyBag = (PropertyBag)_properties[(int)ConfigurationProperty.Site];
                        _logExtFileFlags = (LogExtFileFlags)propertyBag[(int)ConfigurationProperty.LogExtFileFlags];
                        _logFileFormat = (LogFormat)propertyBag[(int)ConfigurationProperty.LogFile];
                    }
                    else if (_loggingMode == LoggingMode.Binary)
                    {
                        propertyBag = (PropertyBag)_properties[(int)ConfigurationProperty.CentralBinary];
                    }
                    else if (_loggingMode == LoggingMode.W3c)
                    {
                        propertyBag = (PropertyBag)_properties[(int)ConfigurationProperty.Central];
                        _logExtFileFlags = (LogExtFileFlags)propertyBag[(int)ConfigurationProperty.LogExtFileFlags];
                    }

                    _enabled = (bool)propertyBag[(int)ConfigurationProperty.Enabled];
                    _period = (LoggingRolloverPeriod)propertyBag[(int)ConfigurationProperty.Period];
                    _directory = (string)propertyBag[(int)ConfigurationProperty.Directory];
                    // The bag holds bytes as a long, and integer division rounds down to whole
                    // megabytes. For example, 10485760 gives 10, and 10485761 also gives 10. A
                    // boxed value that is not a long fails the unboxing cast and is reported by
                    // the catch.
                    _truncateSize = (int)((long)propertyBag[(int)ConfigurationProperty.TruncateSize] / 1024 / 1024);
                    _localTimeRollover = (bool)propertyBag[(int)ConfigurationProperty.LocalTimeRollover];
                    
                    // Must run after every field has been assigned, because it copies them all
                    // into the controls.
                    InitializeUI();
                }
            }
            catch (Exception ex)
            {
                // A scope other than the three handled cases leaves propertyBag null. The
                // resulting exception is also shown here.
                DisplayErrorMessage(e.Error ?? ex, Resources.ResourceManager);
            }
        }

        private void GetSettings()
        {
            // start a background thread to do work
            StartAsyncTask(Resources.LoggingGettingSettings, BeginGetProperties, EndGetProperties);
            // The fetch finishes later. When it does, InitializeUI clears the flag again after it
            // repopulates the controls.
            _hasChanges = false;
            Update();
        }

        private void GetSettingsFromUI() 
        {
            PropertyBag propertyBag = null;

            _enabled = this.enableLoggingCheckBox.Checked;
            _directory = this.logFileDirectoryTextBox.Text;

            // If no radio button is checked, _period keeps its previous value.
            if (this.dailyRadioButton.Checked == true)
            {
                _period = LoggingRolloverPeriod.Daily;
            }
            else if (this.hourlyRadioButton.Checked == true)
            {
                _period = LoggingRolloverPeriod.Hourly;
            }
            else if (this.fileSizeRadioButton.Checked == true)
            {
                _period = LoggingRolloverPeriod.MaxSize;
            }
            else if (this.monthlyRadioButton.Checked == true)
            {
                _period = LoggingRolloverPeriod.Monthly;
            }
            else if (this.weeklyRadioButton.Checked == true)
            {
                _period = LoggingRolloverPeriod.Weekly;
            }

            _localTimeRollover = this.rolloverCheckBox.Checked;
            _truncateSize = (int)this.fileSizeNumericUpDown.Value;

            if (_loggingMode == LoggingMode.Site)
            {
                propertyBag = (PropertyBag)_properties[(int)ConfigurationProperty.Site];

                // The switch maps combo box indexes to formats in the order the items were added.
                // With no selection (-1), the previous format is kept.
                switch (logFileFormatComboBox.SelectedIndex)
                {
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
                
                // Site mode stores the format and field flags, W3C mode the field flags only.
                propertyBag[(int)ConfigurationProperty.LogExtFileFlags] = (int)_logExtFileFlags;
                propertyBag[(int)ConfigurationProperty.LogFile] = (int)_logFileFormat;
            }
            else if (_loggingMode == LoggingMode.Binary)
            {
                propertyBag = (PropertyBag)_properties[(int)ConfigurationProperty.CentralBinary];
            }
            else if (_loggingMode == LoggingMode.W3c)
            {
                propertyBag = (PropertyBag)_properties[(int)ConfigurationProperty.Central];
                propertyBag[(int)ConfigurationProperty.LogExtFileFlags] = (int)_logExtFileFlags;
            }

            propertyBag[(int)ConfigurationProperty.Enabled] = _enabled;
            propertyBag[(int)ConfigurationProperty.Period] = (int)_period;
            propertyBag[(int)ConfigurationProperty.Directory] = _directory;
            // The long cast comes before multiplying, so the maximum 4095 MB becomes 4293918720
            // bytes without passing the int limit of 2147483647.
            propertyBag[(int)ConfigurationProperty.TruncateSize] = (long)_truncateSize * 1024 * 1024;
            propertyBag[(int)ConfigurationProperty.LocalTimeRollover] = _localTimeRollover;
            
            if (_loggingMode == LoggingMode.Site)
            {
                // The bag was edited in place, so this assignment stores the same object back
                // under its key.
                _properties[(int)ConfigurationProperty.Site] = propertyBag;
            }
            else if (_loggingMode == LoggingMode.Binary)
            {
                _properties[(int)ConfigurationProperty.CentralBinary] = propertyBag;
            }
            else if (_loggingMode == LoggingMode.W3c)
            {
                _properties[(int)ConfigurationProperty.Central] = propertyBag;
            }
        }

        protected override void Initialize(object navigationData)
        {
            base.Initialize(navigationData);

            // Without a PropertyBag the mode keeps its default value and no control visibility is
            // changed.
            if (navigationData != null && navigationData is PropertyBag)
            {
                PropertyBag propertyBag = navigationData as PropertyBag;
                _loggingMode = (LoggingMode)propertyBag[(int)ConfigurationProperty.Scope];

            // the log file format is only shown when configuring site defaults
            if (_loggingMode == LoggingMode.Site)
                {
                    this.logFileFormatLabel.Visible = true;
                    this.logFileFormatComboBox.Visible = true;
                }
                else if (_loggingMode == LoggingMode.Binary)
                {
                    this.logFileFormatLabel.Visible = false;
                    this.logFileFormatComboBox.Visible = false;
                }
                else if (_loggingMode == LoggingMode.W3c)
                {
                    this.logFileFormatLabel.Visible = false;
                    this.logFileFormatComboBox.Visible = false;
                }
            }
        }

        private void InitializeUI()
        {
            // The spinner is disabled first, and only the MaxSize case enables it again, so it is
            // usable only for size-based rollover.
            this.fileSizeNumericUpDown.Enabled = false;
            // Setting a control only raises its change event when the value actually differs. Each
            // handler that fires calls UpdateState(true), and that dirty mark is cleared at the
            // end of this method.
            this.enableLoggingCheckBox.Checked = _enabled;
            
            this.logFileDirectoryTextBox.Text = _directory;

            // set period checked   
            switch (_period)
            {
                case LoggingRolloverPeriod.Daily:
                    this.dailyRadioButton.Checked = true;
                    break;
                case LoggingRolloverPeriod.Hourly:
                    this.hourlyRadioButton.Checked = true;
                    break;
                case LoggingRolloverPeriod.MaxSize:
                    this.fileSizeRadioButton.Checked = true;
                    this.fileSizeNumericUpDown.Enabled = true;
                    break;
                case LoggingRolloverPeriod.Monthly:
                    this.monthlyRadioButton.Checked = true;
                    break;
                case LoggingRolloverPeriod.Weekly:
                    this.weeklyRadioButton.Checked = true;
                    break;
            }

            this.rolloverCheckBox.Checked = _localTimeRollover;
            // The spinner takes 0 to 4095 MB, the whole megabytes under the 4 GB that truncateSize
            // takes; a value outside that range throws ArgumentOutOfRangeException.
            this.fileSizeNumericUpDown.Value = _truncateSize;

            switch (_logFileFormat)
            {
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

            if (_loggingMode == LoggingMode.Site)
            {
                this.siteLoggingSettingsGroupBox.Text = Resources.ConfigureSiteDefaults;
            }
            else if (_loggingMode == LoggingMode.Binary)
            {
                this.siteLoggingSettingsGroupBox.Text = Resources.ConfigureCentralBinary;
            }
            else if (_loggingMode == LoggingMode.W3c)
            {
                this.siteLoggingSettingsGroupBox.Text = Resources.ConfigureCentralW3C;
            }

            // Reset after all control assignments because their change events have set the flag.
            // Without this, a freshly loaded page would appear to have unsaved changes.
            _hasChanges = false;
            this.SetToolTips();
            Update();
        }

        protected override void OnActivated(bool initialActivation)
        {
            base.OnActivated(initialActivation);
            // A new proxy is created and the settings are fetched on every activation. Unsaved
            // edits are therefore replaced when the fetch completes.
            _moduleProxy = CreateProxy(typeof(LoggingModuleServiceProxy)) as LoggingModuleServiceProxy;
            GetSettings();
        }

        private void SetToolTips()
        { 
            // Each template has {0} for the attribute name and {1} for its value. For example, a
            // checked Enable box in site mode produces enabled="True" inside the logFile element.
            string configFormatString = null;
            if (_loggingMode == LoggingMode.Site)
            {
                configFormatString = "<system.applicationHost>\r\n" + 
                    "  <sites>\r\n" +
                    "    <siteDefaults>\r\n" +
                    "      <logFile {0}=\"{1}\"/>\r\n" +
                    "    </siteDefaults>\r\n" +
                    "  </sites>\r\n" +
                    "</system.applicationHost>";
            }
            else if (_loggingMode == LoggingMode.Binary)
            {
                configFormatString = "<system.applicationHost>\r\n" +
                    "  <log centralLogFileMode=\"CentralBinary\">\r\n" +
                    "    <centralBinaryLogFile {0}=\"{1}\"/>\r\n" +
                    "  </log>\r\n" +
                    "</system.applicationHost>";
            }
            else if (_loggingMode == LoggingMode.W3c)
            {
                configFormatString = "<system.applicationHost>\r\n" +
                    "  <log centralLogFileMode=\"CentralW3C\">\r\n" +
                    "    <centralW3CLogFile {0}=\"{1}\"/>\r\n" +
                    "  </log>\r\n" +
                    "</system.applicationHost>";
            }

            toolTip1.SetToolTip(this.enableLoggingCheckBox, String.Format(configFormatString, "enabled", enableLoggingCheckBox.Checked));

            toolTip1.SetToolTip(this.logFileDirectoryTextBox, String.Format(configFormatString, "directory", logFileDirectoryTextBox.Text));

            // Shows bytes rather than the megabytes the spinner displays. For example, 10 becomes
            // 10485760.
            toolTip1.SetToolTip(this.fileSizeNumericUpDown, String.Format(configFormatString, "truncateSize", (fileSizeNumericUpDown.Value * 1024 * 1024)));

            // the format supplied here is a string not the actual numeric value
            toolTip1.SetToolTip(this.dailyRadioButton, String.Format(configFormatString, "period", LoggingRolloverPeriod.Daily.ToString()));
            toolTip1.SetToolTip(this.hourlyRadioButton, String.Format(configFormatString, "period", LoggingRolloverPeriod.Hourly.ToString()));
            toolTip1.SetToolTip(this.fileSizeRadioButton, String.Format(configFormatString, "period", LoggingRolloverPeriod.MaxSize.ToString()));
            toolTip1.SetToolTip(this.monthlyRadioButton, String.Format(configFormatString, "period", LoggingRolloverPeriod.Monthly.ToString()));
            toolTip1.SetToolTip(this.weeklyRadioButton, String.Format(configFormatString, "period",LoggingRolloverPeriod.Weekly.ToString()));

            toolTip1.SetToolTip(this.rolloverCheckBox, String.Format(configFormatString, "localTimeRollover", rolloverCheckBox.Checked));

            string logFormat = "";
            // Uses the same index-to-format mapping as GetSettingsFromUI, so the tooltip names the
            // format that would be saved.
            switch (logFileFormatComboBox.SelectedIndex)
            {
                case 0:
                    logFormat = LogFormat.Iis.ToString();
                    break;
                case 1:
                    logFormat = LogFormat.Ncsa.ToString();
                    break;
                case 2:
                    logFormat = LogFormat.W3c.ToString();
                    break;
                case 3:
                    logFormat = LogFormat.Custom.ToString();
                    break;
            }

            toolTip1.SetToolTip(this.logFileFormatComboBox, String.Format(configFormatString, "logFormat", logFormat));
        }

        /// <summary>
        /// Edits the field flags for site defaults and the central W3C log file. The flags are kept,
        /// and the page marked dirty, only when the dialog returns OK.
        /// </summary>
        public void ShowSiteFlags()
        {
            LogFileFlagsDialog dialog = new LogFileFlagsDialog();
            // The dialog always opens in Site mode with a non-server context, whatever this page's
            // scope.
            dialog.LoggingMode = LoggingMode.Site;
            dialog.IsServerContext = false;

            dialog.LogExtFileFlags = _logExtFileFlags;
            dialog.StartPosition = FormStartPosition.CenterParent;
            DialogResult dlgResult = dialog.ShowDialog(this);
            
            if (dlgResult == DialogResult.OK)
            {
                // Flags change only on OK. The true argument then marks the page dirty, so Apply
                // carries the new flags along with the other settings.
                _logExtFileFlags = dialog.LogExtFileFlags;
                UpdateState(true);
            }
            dialog.Dispose();
        }

        private void UpdateState(bool isDirty)
        {
            // The OR means a false argument never clears the flag. Only loading, cancelling or a
            // successful apply clear it.
            _hasChanges = _hasChanges || isDirty;
            this.SetToolTips();
            Update();
        }

        /// <summary>
        /// Builds the controls. The settings panel starts disabled until the Enable box is checked,
        /// and the spinner accepts 0 to 4095. The combo box item order (IIS, NCSA, W3C, Custom)
        /// fixes the 0 to 3 indexes used throughout the page.
        /// </summary>
        private void InitializeComponent()
        {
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
            this.siteLoggingSettingsGroupBox.Text = Resources.LoggingUiPageSiteLoggingSettingsGroupBox;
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
            this.rolloverCheckBox.Text = Resources.LoggingUiPageRolloverCheckBox;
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
            this.logFileDirectoryLabel.Text = Resources.LoggingUiPageLogFileDirectoryLabel;
            // 
            // browseDirectoryButton
            // 
            this.browseDirectoryButton.Location = new System.Drawing.Point(245, 251);
            this.browseDirectoryButton.Name = "browseDirectoryButton";
            this.browseDirectoryButton.Size = new System.Drawing.Size(63, 23);
            this.browseDirectoryButton.TabIndex = 18;
            this.browseDirectoryButton.Text = Resources.LoggingUiPageBrowseDirectoryButton;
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
            this.logScheduleGroupBox.Text = Resources.LoggingUiPageLogScheduleGroupBox;
            // 
            // megabytesLabel
            // 
            this.megabytesLabel.AutoSize = true;
            this.megabytesLabel.Enabled = false;
            this.megabytesLabel.Location = new System.Drawing.Point(100, 141);
            this.megabytesLabel.Name = "megabytesLabel";
            this.megabytesLabel.Size = new System.Drawing.Size(23, 13);
            this.megabytesLabel.TabIndex = 6;
            this.megabytesLabel.Text = Resources.LoggingUiPageMegabytesLabel;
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
            this.fileSizeRadioButton.Text = Resources.LoggingUiPageFileSizeRadioButton;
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
            this.monthlyRadioButton.Text = Resources.LoggingUiPageMonthlyRadioButton;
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
            this.weeklyRadioButton.Text = Resources.LoggingUiPageWeeklyRadioButton;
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
            this.dailyRadioButton.Text = Resources.LoggingUiPageDailyRadioButton;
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
            this.hourlyRadioButton.Text = Resources.LoggingUiPageHourlyRadioButton;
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
            this.logFileFormatLabel.Text = Resources.LoggingUiPageLogFileFormatLabel;
            // 
            // logFileFormatComboBox
            // 
            this.logFileFormatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.logFileFormatComboBox.FormattingEnabled = true;
            this.logFileFormatComboBox.Items.AddRange(new object[] {
            Resources.LoggingUiPageLogFileFormatComboBoxIis,
            Resources.LoggingUiPageLogFileFormatComboBoxNCSA,
            Resources.LoggingUiPageLogFileFormatCombBoxW3c,
            Resources.LoggingUiPageLogFileFormatComboBoxCustom});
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
            this.enableLoggingCheckBox.Text = Resources.LoggingUiPageEnableLoggingChexBox;
            this.enableLoggingCheckBox.UseVisualStyleBackColor = true;
            this.enableLoggingCheckBox.CheckedChanged += new System.EventHandler(this.OnEnableLoggingCheckBoxCheckedChanged);
            // 
            // CentralLogging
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

        private void OnBrowseDirectoryButtonClick(object sender, System.EventArgs e)
        {
            this.folderBrowserDialog1.ShowNewFolderButton = true;
            this.folderBrowserDialog1.Description = Resources.LoggingLogFileFolder;
            // The dialog opens at the current text. On cancel the text is left unchanged.
            this.folderBrowserDialog1.SelectedPath = this.logFileDirectoryTextBox.Text;
            DialogResult dlgResult = this.folderBrowserDialog1.ShowDialog(this);

            if (dlgResult == DialogResult.OK)
            {
                // Changing the text raises TextChanged, and that handler marks the page dirty.
                this.logFileDirectoryTextBox.Text = this.folderBrowserDialog1.SelectedPath;
            }
        }

        private void OnLogFileDirectoryTextBoxTextChanged(object sender, System.EventArgs e)
        {
            UpdateState(true);
        }

        private void OnRolloverCheckBoxCheckedChanged(object sender, System.EventArgs e)
        {
            UpdateState(true);
        }

        private void OnFileSizeNumericUpDownValueChanged(object sender, System.EventArgs e)
        {
            UpdateState(true);
        }

        /// <summary>
        /// Choosing another period raises CheckedChanged on both the old and the new radio button,
        /// so UpdateState runs twice. The second call has no further effect.
        /// </summary>
        private void OnHourlyRadioButtonCheckedChanged(object sender, System.EventArgs e)
        {
            UpdateState(true);
        }

        private void OnDailyRadioButtonCheckedChanged(object sender, System.EventArgs e)
        {
            UpdateState(true);
        }

        private void OnWeeklyRadioButtonCheckedChanged(object sender, System.EventArgs e)
        {
            UpdateState(true);
        }

        private void OnMonthlyRadioButtonCheckedChanged(object sender, System.EventArgs e)
        {
            UpdateState(true);
        }

        private void OnFileSizeRadioButtonCheckedChanged(object sender, System.EventArgs e)
        {
            // Unchecking the size option, when another period is chosen, disables the spinner
            // again.
            this.fileSizeNumericUpDown.Enabled = this.fileSizeRadioButton.Checked;
            UpdateState(true);
        }

        private void OnLogFileFormatComboBoxSelectedIndexChanged(object sender, System.EventArgs e)
        {
            UpdateState(true);
        }

        private void OnEnableLoggingCheckBoxCheckedChanged(object sender, System.EventArgs e)
        {
            // The panel holds every setting except this check box, so turning logging off locks
            // the rest without clearing their values.
            pnlLogFileFormat.Enabled = enableLoggingCheckBox.Checked;
            UpdateState(true);
        }
    }
}
