/*
 * Shows and edits server-wide logging through two bags held inside _properties: httpLogging
 * (logging on or off, and which requests to log) and the applicationHost log bag (central log mode
 * and UTF-8). OnActivated creates the service proxy and calls GetSettings. Its background task
 * fetches the outer bag in BeginGetProperties, and EndGetProperties copies the values into fields
 * that InitializeUI puts on the controls. Control events mark the page dirty through UpdateState.
 * ApplyChanges pulls the controls back into the fields and bags and sends both bags. The task list
 * navigates to the central logging page for the chosen mode.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.Web.Management.Client;
using Microsoft.Web.Management.Client.Win32;
using Microsoft.Web.Management.Server;
using System.Drawing;

namespace Microsoft.Web.Management.Iis.Client
{
    // This element indicates that this UI is defining a custom page
    [ModulePageIdentifier("855E9D40-6147-4f5d-A9C9-AA57FCFEC41D")]
    internal sealed class ServerLoggingPage : ModuleDialogPage
    {
        /// <summary>
        /// Created on the first read of Tasks and reused after that.
        /// </summary>
        TaskList _taskList;
        /// <summary>
        /// Outer bag whose entries at HTTP_ELEMENT_INDEX and LOG_ELEMENT_INDEX are the two inner
        /// bags. EndGetProperties replaces it with each loaded result.
        /// </summary>
        private PropertyBag _properties = new PropertyBag();
        private LoggingModuleServiceProxy _moduleProxy = null;
        /// <summary>
        /// Dirty flag. UpdateState(true) sets it, and InitializeUI, GetSettings, CancelChanges and
        /// a successful ApplyChanges clear it. It drives CanApplyChanges and disables every task
        /// item while set.
        /// </summary>
        private bool _hasChanges = false;
        private bool _isReadOnly = false;

        /// <summary>
        /// Cached copies of the loaded values. EndGetProperties fills them from the bags,
        /// InitializeUI pushes them to the controls, and GetSettingsFromUI overwrites them from the
        /// controls before writing them into the bags.
        /// </summary>
        private bool _dontLog;
        private SelectiveLogging _selectiveLogging;
        /// <summary>
        /// Lock flags for each bag. When set, InitializeUI disables the matching group box.
        /// </summary>
        private bool _httpLoggingIsLocked;
        private LoggingMode _loggingMode;
        private bool _logInUtf8;
        private bool _ahLoggingIsLocked;

        private System.Windows.Forms.GroupBox serverLoggingSettingsGroupBox;
        private System.Windows.Forms.CheckBox enableLoggingCheckBox;
        private System.Windows.Forms.Panel pnlLogFileFormat;
        private System.Windows.Forms.GroupBox loggingModeGroupBox;
        private System.Windows.Forms.RadioButton loggingModeSiteRadioButton;
        private System.Windows.Forms.GroupBox resourcesToLogGroupBox;
        private System.Windows.Forms.RadioButton resourcesToLogSuccessfulRadioButton;
        private System.Windows.Forms.RadioButton resourcesToLogFailedRadioButton;
        private System.Windows.Forms.RadioButton resourcesToLogAllRadioButton;
        private System.Windows.Forms.CheckBox logInUtf8CheckBox;
        private System.Windows.Forms.RadioButton loggingModeCentralW3cRadioButton;
        private System.Windows.Forms.RadioButton loggingModeCentralBinaryRadioButton;
        private System.Windows.Forms.ToolTip toolTip1;

        public ServerLoggingPage()
        {
            InitializeComponent();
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
                return _dontLog;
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
        /// The same PageTaskList instance is added to the collection from base.Tasks on every read.
        /// </summary>
        protected override TaskListCollection Tasks
        {
            get
            {
                if (_taskList == null)
                {
                    _taskList = new PageTaskList(this);
                }
                TaskListCollection result = base.Tasks;
                result.Add(_taskList);
                return result;
            }
        }

        protected override bool ApplyChanges()
        {
            bool result = false;

            try
            {
                //Update local member variables with the values from the UI
                GetSettingsFromUI();

                Cursor.Current = Cursors.WaitCursor;
                // The applicationHost log bag is sent before the httpLogging bag. If the first
                // call throws, the second is not sent and the catch reports the error.
                _moduleProxy.UpdateApplicationHostLogSettings((PropertyBag)_properties[LoggingPropertyIndexes.LOG_ELEMENT_INDEX]);
                _moduleProxy.UpdateHttpLogSettings((PropertyBag)_properties[LoggingPropertyIndexes.HTTP_ELEMENT_INDEX]);
                result = true;
                // Cleared only once both updates are saved, so a failed save stays pending.
                _hasChanges = false;
            }
            catch (Exception ex)
            {
                DisplayErrorMessage(ex, Resources.ResourceManager);
                result = false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                // Passing false never sets the flag, so it stays cleared after success and
                // unchanged after failure. The call here only refreshes the tooltips and the view.
                UpdateState(false);
                Update();
            }
            return result;
        }

        private void BeginGetProperties(object sender, DoWorkEventArgs e)
        {
            // Runs as the background half of the task started in GetSettings, and the bag returned
            // here arrives as e.Result in EndGetProperties.
            e.Result = _moduleProxy.GetConfigurationSettings();
        }

        /// <summary>
        /// Restores the controls from the cached fields without fetching from the server. Those
        /// fields change only on load or apply, so the controls return to the last loaded or
        /// applied values.
        /// </summary>
        protected override void CancelChanges()
        {
            InitializeUI();
            _hasChanges = false;
            Update();
        }

        public void ConfigureSettings(LoggingMode mode)
        {
            PropertyBag newMode = new PropertyBag();
            // The mode is the navigation data, stored under the int value of
            // ConfigurationProperty.Scope, so the receiving page must read it under that same key.
            newMode[(int)ConfigurationProperty.Scope] = mode;
            // Do not pass in site, path is the same
            // Goto Central Logging Page and pass in LoggingMode  
            Navigate(typeof (CentralLoggingPage), newMode);
        }

        /// <summary>
        /// Runs when loading finishes. Keys 0 and 1 of the httpLogging bag are dontLog and
        /// selectiveLogging, and key 40 of each bag is its lock flag. A failed load or a bad or
        /// missing entry is shown to the user and leaves the controls on their previous values.
        /// </summary>
        private void EndGetProperties(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // A result that is not a PropertyBag becomes null and is skipped without any
                // message.
                _properties = e.Result as PropertyBag;
                if (_properties != null)
                {
                    PropertyBag httpLogging = (PropertyBag)_properties[LoggingPropertyIndexes.HTTP_ELEMENT_INDEX];
                    PropertyBag logSettings = (PropertyBag)_properties[LoggingPropertyIndexes.LOG_ELEMENT_INDEX];
                    _dontLog = (bool)httpLogging[LoggingPropertyIndexes.HTTP_DONT_LOG_INDEX];
                    _selectiveLogging = (SelectiveLogging)httpLogging[LoggingPropertyIndexes.HTTP_SELECTIVE_LOGGING_INDEX];
                    _httpLoggingIsLocked = (bool)httpLogging[LoggingPropertyIndexes.IS_LOCKED_INDEX];
                    _loggingMode = (LoggingMode)logSettings[LoggingPropertyIndexes.CENTRAL_LOG_FILE_MODE_INDEX];
                    _logInUtf8 = (bool)logSettings[LoggingPropertyIndexes.CENTRAL_LOG_IN_UTF8_INDEX];
                    _ahLoggingIsLocked = (bool)logSettings[LoggingPropertyIndexes.IS_LOCKED_INDEX];
                    // The controls change only after all six reads succeed. A failed cast partway
                    // through leaves some fields updated but the controls as they were.
                    InitializeUI();
                }
            }
            catch (Exception ex)
            {
                // If the background fetch failed, reading e.Result above throws a wrapper
                // exception, so e.Error is preferred to show the fetch's own error.
                DisplayErrorMessage(e.Error ?? ex, Resources.ResourceManager);
            }
        }

        private void GetSettings()
        {
            StartAsyncTask(Resources.LoggingGettingSettings,
                   new DoWorkEventHandler(BeginGetProperties),
                   new RunWorkerCompletedEventHandler(EndGetProperties));
            // Cleared here and again by InitializeUI once the loaded values reach the controls.
            _hasChanges = false;
            Update();
        }
        
        private void GetSettingsFromUI()
        {
            // The checkbox means logging on while the bag stores the opposite. For example,
            // unchecked becomes _dontLog = true, which is written as dontLog = true.
            _dontLog = !enableLoggingCheckBox.Checked;
            _logInUtf8 = logInUtf8CheckBox.Checked;
            // If no radio button in a group is checked, the field keeps its previous value and
            // that value is written back.
            if (loggingModeCentralBinaryRadioButton.Checked)
            {
                _loggingMode = LoggingMode.Binary;
            }
            else if (loggingModeSiteRadioButton.Checked)
            {
                _loggingMode = LoggingMode.Site;
            }
            else if (loggingModeCentralW3cRadioButton.Checked)
            {
                _loggingMode = LoggingMode.W3c;
            }
            if (resourcesToLogAllRadioButton.Checked)
            {
                _selectiveLogging = SelectiveLogging.LogAll;
            }
            else if (resourcesToLogFailedRadioButton.Checked)
            {
                _selectiveLogging = SelectiveLogging.LogError;
            }
            else if (resourcesToLogSuccessfulRadioButton.Checked)
            {
                _selectiveLogging = SelectiveLogging.LogSuccessful;
            }
            PropertyBag logSettings = (PropertyBag)_properties[LoggingPropertyIndexes.LOG_ELEMENT_INDEX];
            logSettings[LoggingPropertyIndexes.CENTRAL_LOG_FILE_MODE_INDEX] = _loggingMode;
            logSettings[LoggingPropertyIndexes.CENTRAL_LOG_IN_UTF8_INDEX] = _logInUtf8;

            PropertyBag httpLogSettings = (PropertyBag)_properties[LoggingPropertyIndexes.HTTP_ELEMENT_INDEX];
            httpLogSettings[LoggingPropertyIndexes.HTTP_DONT_LOG_INDEX] = _dontLog;
            httpLogSettings[LoggingPropertyIndexes.HTTP_SELECTIVE_LOGGING_INDEX] = _selectiveLogging;

            _properties[LoggingPropertyIndexes.LOG_ELEMENT_INDEX] = logSettings;
            _properties[LoggingPropertyIndexes.HTTP_ELEMENT_INDEX] = httpLogSettings;
        }

        private void InitializeUI()
        {
            // The panel starts disabled and only the CheckedChanged handler enables it. Loading
            // dontLog = false checks the box, which raises the event and enables the panel;
            // dontLog = true leaves the box unchecked, so the panel stays disabled.
            enableLoggingCheckBox.Checked = !_dontLog;
            logInUtf8CheckBox.Checked = _logInUtf8;

            // A mode or selectiveLogging value that matches no case leaves that group's radio
            // buttons untouched.
            switch (_loggingMode)
            {
                case LoggingMode.Binary:
                    loggingModeCentralBinaryRadioButton.Checked = true;
                    break;
                case LoggingMode.Site:
                    loggingModeSiteRadioButton.Checked = true;
                    break;
                case LoggingMode.W3c:
                    loggingModeCentralW3cRadioButton.Checked = true;
                    break;
            }
            switch (_selectiveLogging)
            {
                case SelectiveLogging.LogAll:
                    resourcesToLogAllRadioButton.Checked = true;
                    break;
                case SelectiveLogging.LogError:
                    resourcesToLogFailedRadioButton.Checked = true;
                    break;
                case SelectiveLogging.LogSuccessful:
                    resourcesToLogSuccessfulRadioButton.Checked = true;
                    break;
            }

            resourcesToLogGroupBox.Enabled = !_httpLoggingIsLocked;
            // logInUtf8CheckBox is outside both group boxes, so neither lock disables it.
            loggingModeGroupBox.Enabled = !_ahLoggingIsLocked;
            // Cleared after the controls are set, because setting Checked raises the
            // CheckedChanged handlers. Those call UpdateState(true) and would otherwise leave a
            // freshly loaded page dirty.
            _hasChanges = false;

            SetToolTips();
            Update();
        }

        protected override void OnActivated(bool initialActivation)
        {
            base.OnActivated(initialActivation);
            // The proxy must exist before GetSettings, because BeginGetProperties calls through
            // it. Each activation re-fetches the settings, and a successful load overwrites
            // whatever the controls showed.
            _moduleProxy = (LoggingModuleServiceProxy)CreateProxy(typeof(LoggingModuleServiceProxy));
            GetSettings();
        }

        private void SetToolTips()
        {
            // Tooltips show the configuration fragment each control writes. The two checkbox tips
            // embed the current state, for example dontLog="False" when logging is enabled, so
            // they are rebuilt on every change.
            toolTip1.SetToolTip(enableLoggingCheckBox, "<system.webServer>\r\n  <httpLogging dontLog=\"" + !enableLoggingCheckBox.Checked + "\" />\r\n</system.webServer>");
            toolTip1.SetToolTip(resourcesToLogAllRadioButton, "<system.webServer>\r\n  <httpLogging selectiveLogging=\"LogAll\"/>\r\n</system.webServer>");
            toolTip1.SetToolTip(resourcesToLogFailedRadioButton, "<system.webServer>\r\n  <httpLogging selectiveLogging=\"LogError\"/>\r\n</system.webServer>");
            toolTip1.SetToolTip(resourcesToLogSuccessfulRadioButton, "<system.webServer>\r\n  <httpLogging selectiveLogging=\"LogSuccessful\"/>\r\n</system.webServer>");
            toolTip1.SetToolTip(loggingModeSiteRadioButton, "<system.applicationHost>\r\n  <log centralLogFileMode=\"Site\"/>\r\n</system.applicationHost>");
            toolTip1.SetToolTip(loggingModeCentralBinaryRadioButton, "<system.applicationHost>\r\n  <log centralLogFileMode=\"CentralBinary\"/>\r\n</system.applicationHost>");
            toolTip1.SetToolTip(loggingModeCentralW3cRadioButton, "<system.applicationHost>\r\n  <log centralLogFileMode=\"CentralW3c\"/>\r\n</system.applicationHost>");
            toolTip1.SetToolTip(logInUtf8CheckBox, "<system.applicationHost>\r\n  <log logInUTF8=\"" + logInUtf8CheckBox.Checked + "\" />\r\n</system.applicationHost>");
        }

        /// <summary>
        /// Acts as a sticky OR. Once the flag is true, later calls with false leave it true, and
        /// only the explicit clears reset it.
        /// </summary>
        private void UpdateState(bool isDirty)
        {
            _hasChanges = _hasChanges ? true : isDirty;
            SetToolTips();
            Update();
        }

        #region Designer

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.serverLoggingSettingsGroupBox = new System.Windows.Forms.GroupBox();
            this.enableLoggingCheckBox = new System.Windows.Forms.CheckBox();
            this.pnlLogFileFormat = new System.Windows.Forms.Panel();
            this.resourcesToLogGroupBox = new System.Windows.Forms.GroupBox();
            this.resourcesToLogAllRadioButton = new System.Windows.Forms.RadioButton();
            this.resourcesToLogFailedRadioButton = new System.Windows.Forms.RadioButton();
            this.resourcesToLogSuccessfulRadioButton = new System.Windows.Forms.RadioButton();
            this.loggingModeGroupBox = new System.Windows.Forms.GroupBox();
            this.loggingModeSiteRadioButton = new System.Windows.Forms.RadioButton();
            this.loggingModeCentralBinaryRadioButton = new System.Windows.Forms.RadioButton();
            this.loggingModeCentralW3cRadioButton = new System.Windows.Forms.RadioButton();
            this.logInUtf8CheckBox = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip();
            this.serverLoggingSettingsGroupBox.SuspendLayout();
            this.pnlLogFileFormat.SuspendLayout();
            this.resourcesToLogGroupBox.SuspendLayout();
            this.loggingModeGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // serverLoggingSettingsGroupBox
            // 
            this.serverLoggingSettingsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.serverLoggingSettingsGroupBox.Controls.Add(this.pnlLogFileFormat);
            this.serverLoggingSettingsGroupBox.Controls.Add(this.enableLoggingCheckBox);
            this.serverLoggingSettingsGroupBox.Location = new System.Drawing.Point(4, 5);
            this.serverLoggingSettingsGroupBox.Name = "serverLoggingSettingsGroupBox";
            this.serverLoggingSettingsGroupBox.Size = new System.Drawing.Size(285, 150);
            this.serverLoggingSettingsGroupBox.TabIndex = 2;
            this.serverLoggingSettingsGroupBox.TabStop = false;
            this.serverLoggingSettingsGroupBox.Text = Resources.LoggingUiPageServerLoggingSettingsGroupBox;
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
            // pnlLogFileFormat
            // 
            this.pnlLogFileFormat.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlLogFileFormat.Controls.Add(this.logInUtf8CheckBox);
            this.pnlLogFileFormat.Controls.Add(this.loggingModeGroupBox);
            this.pnlLogFileFormat.Controls.Add(this.resourcesToLogGroupBox);
            this.pnlLogFileFormat.Enabled = false;
            this.pnlLogFileFormat.Location = new System.Drawing.Point(24, 44);
            this.pnlLogFileFormat.Name = "pnlLogFileFormat";
            this.pnlLogFileFormat.Size = new System.Drawing.Size(253, 100);
            this.pnlLogFileFormat.TabIndex = 1;
            // 
            // resourcesToLogGroupBox
            // 
            this.resourcesToLogGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.resourcesToLogGroupBox.Controls.Add(this.resourcesToLogSuccessfulRadioButton);
            this.resourcesToLogGroupBox.Controls.Add(this.resourcesToLogFailedRadioButton);
            this.resourcesToLogGroupBox.Controls.Add(this.resourcesToLogAllRadioButton);
            this.resourcesToLogGroupBox.Location = new System.Drawing.Point(4, 4);
            this.resourcesToLogGroupBox.Name = "resourcesToLogGroupBox";
            this.resourcesToLogGroupBox.Size = new System.Drawing.Size(239, 94);
            this.resourcesToLogGroupBox.TabIndex = 0;
            this.resourcesToLogGroupBox.TabStop = false;
            this.resourcesToLogGroupBox.Text = Resources.LoggingUiPageResourcesToLogGroupBox;
            // 
            // resourcesToLogAllRadioButton
            // 
            this.resourcesToLogAllRadioButton.AutoSize = true;
            this.resourcesToLogAllRadioButton.Location = new System.Drawing.Point(6, 19);
            this.resourcesToLogAllRadioButton.Name = "resourcesToLogAllRadioButton";
            this.resourcesToLogAllRadioButton.Size = new System.Drawing.Size(36, 17);
            this.resourcesToLogAllRadioButton.TabIndex = 0;
            this.resourcesToLogAllRadioButton.TabStop = true;
            this.resourcesToLogAllRadioButton.Text = Resources.LoggingUiPageResourcesToLogAllRadioButton;
            this.resourcesToLogAllRadioButton.UseVisualStyleBackColor = true;
            this.resourcesToLogAllRadioButton.CheckedChanged += new System.EventHandler(this.OnResourcesToLogAllRadioButtonCheckedChanged);
            // 
            // resourcesToLogFailedRadioButton
            // 
            this.resourcesToLogFailedRadioButton.AutoSize = true;
            this.resourcesToLogFailedRadioButton.Location = new System.Drawing.Point(7, 43);
            this.resourcesToLogFailedRadioButton.Name = "resourcesToLogFailedRadioButton";
            this.resourcesToLogFailedRadioButton.Size = new System.Drawing.Size(118, 17);
            this.resourcesToLogFailedRadioButton.TabIndex = 1;
            this.resourcesToLogFailedRadioButton.TabStop = true;
            this.resourcesToLogFailedRadioButton.Text = Resources.LoggingUiPageResourcesToLogFailedRadioButton;
            this.resourcesToLogFailedRadioButton.UseVisualStyleBackColor = true;
            this.resourcesToLogFailedRadioButton.CheckedChanged += new System.EventHandler(this.OnResourcesToLogFailedRadioButtonCheckedChanged);
            // 
            // resourcesToLogSuccessfulRadioButton
            // 
            this.resourcesToLogSuccessfulRadioButton.AutoSize = true;
            this.resourcesToLogSuccessfulRadioButton.Location = new System.Drawing.Point(7, 67);
            this.resourcesToLogSuccessfulRadioButton.Name = "resourcesToLogSuccessfulRadioButton";
            this.resourcesToLogSuccessfulRadioButton.Size = new System.Drawing.Size(142, 17);
            this.resourcesToLogSuccessfulRadioButton.TabIndex = 2;
            this.resourcesToLogSuccessfulRadioButton.TabStop = true;
            this.resourcesToLogSuccessfulRadioButton.Text = Resources.LoggingUiPageResourcesToLogSuccessRadioButton;
            this.resourcesToLogSuccessfulRadioButton.UseVisualStyleBackColor = true;
            this.resourcesToLogSuccessfulRadioButton.CheckedChanged += new System.EventHandler(this.OnResourcesToLogSuccessfulRadioButtonCheckedChanged);
            // 
            // loggingModeGroupBox
            // 
            this.loggingModeGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.loggingModeGroupBox.Controls.Add(this.loggingModeCentralW3cRadioButton);
            this.loggingModeGroupBox.Controls.Add(this.loggingModeCentralBinaryRadioButton);
            this.loggingModeGroupBox.Controls.Add(this.loggingModeSiteRadioButton);
            this.loggingModeGroupBox.Location = new System.Drawing.Point(4, 105);
            this.loggingModeGroupBox.Name = "loggingModeGroupBox";
            this.loggingModeGroupBox.Size = new System.Drawing.Size(239, 93);
            this.loggingModeGroupBox.TabIndex = 1;
            this.loggingModeGroupBox.TabStop = false;
            this.loggingModeGroupBox.Text = Resources.LoggingUiPageLoggignModeGroupBox;
            // 
            // loggingModeSiteRadioButton
            // 
            this.loggingModeSiteRadioButton.AutoSize = true;
            this.loggingModeSiteRadioButton.Location = new System.Drawing.Point(7, 20);
            this.loggingModeSiteRadioButton.Name = "loggingModeSiteRadioButton";
            this.loggingModeSiteRadioButton.Size = new System.Drawing.Size(63, 17);
            this.loggingModeSiteRadioButton.TabIndex = 0;
            this.loggingModeSiteRadioButton.TabStop = true;
            this.loggingModeSiteRadioButton.Text = Resources.LoggingUiPageLoggingModeSiteRadioButton;
            this.loggingModeSiteRadioButton.UseVisualStyleBackColor = true;
            this.loggingModeSiteRadioButton.CheckedChanged += new System.EventHandler(this.OnLoggingModeSiteRadioButtonCheckedChanged);
            // 
            // loggingModeCentralBinaryRadioButton
            // 
            this.loggingModeCentralBinaryRadioButton.AutoSize = true;
            this.loggingModeCentralBinaryRadioButton.Location = new System.Drawing.Point(7, 44);
            this.loggingModeCentralBinaryRadioButton.Name = "loggingModeCentralBinaryRadioButton";
            this.loggingModeCentralBinaryRadioButton.Size = new System.Drawing.Size(89, 17);
            this.loggingModeCentralBinaryRadioButton.TabIndex = 1;
            this.loggingModeCentralBinaryRadioButton.TabStop = true;
            this.loggingModeCentralBinaryRadioButton.Text = Resources.LoggingUiPageLoggingModeCentralBinaryRadioButton;
            this.loggingModeCentralBinaryRadioButton.UseVisualStyleBackColor = true;
            this.loggingModeCentralBinaryRadioButton.CheckedChanged += new System.EventHandler(this.OnLoggingModeCentralBinaryRadioButtonCheckedChanged);
            // 
            // loggingModeCentralW3cRadioButton
            // 
            this.loggingModeCentralW3cRadioButton.AutoSize = true;
            this.loggingModeCentralW3cRadioButton.Location = new System.Drawing.Point(7, 69);
            this.loggingModeCentralW3cRadioButton.Name = "loggingModeCentralW3cRadioButton";
            this.loggingModeCentralW3cRadioButton.Size = new System.Drawing.Size(85, 17);
            this.loggingModeCentralW3cRadioButton.TabIndex = 2;
            this.loggingModeCentralW3cRadioButton.TabStop = true;
            this.loggingModeCentralW3cRadioButton.Text = Resources.LoggingUiPageLoggingModeCentralW3cRadioButton;
            this.loggingModeCentralW3cRadioButton.UseVisualStyleBackColor = true;
            this.loggingModeCentralW3cRadioButton.CheckedChanged += new System.EventHandler(this.OnLoggingModeCentralW3cRadioButtonCheckedChanged);
            // 
            // logInUtf8CheckBox
            // 
            this.logInUtf8CheckBox.AutoSize = true;
            this.logInUtf8CheckBox.Location = new System.Drawing.Point(4, 204);
            this.logInUtf8CheckBox.Name = "logInUtf8CheckBox";
            this.logInUtf8CheckBox.Size = new System.Drawing.Size(88, 17);
            this.logInUtf8CheckBox.TabIndex = 2;
            this.logInUtf8CheckBox.Text = Resources.LoggingUiPageLogInUtf8CheckBox;
            this.logInUtf8CheckBox.UseVisualStyleBackColor = true;
            this.logInUtf8CheckBox.CheckedChanged += new System.EventHandler(this.OnLogInUtf8CheckBoxCheckedChanged);
            // 
            // ServerLogging
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(437, 324);
            this.Controls.Add(this.serverLoggingSettingsGroupBox);
            this.Name = "ServerLogging";
            this.Text = Resources.LoggingUiPageServerLoggingTitle;
            this.serverLoggingSettingsGroupBox.ResumeLayout(false);
            this.serverLoggingSettingsGroupBox.PerformLayout();
            this.pnlLogFileFormat.ResumeLayout(false);
            this.pnlLogFileFormat.PerformLayout();
            this.resourcesToLogGroupBox.ResumeLayout(false);
            this.resourcesToLogGroupBox.PerformLayout();
            this.loggingModeGroupBox.ResumeLayout(false);
            this.loggingModeGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion Windows Form Designer generated code

        private void OnEnableLoggingCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            // Unchecking greys out the whole panel, but the hidden choices are still read and
            // saved by GetSettingsFromUI.
            pnlLogFileFormat.Enabled = enableLoggingCheckBox.Checked;
            UpdateState(true);
        }

        /// <summary>
        /// Switching radio buttons raises CheckedChanged on both the old and the new button. Each
        /// raise marks the page dirty, so the second call has no further effect.
        /// </summary>
        private void OnResourcesToLogAllRadioButtonCheckedChanged(object sender, EventArgs e)
        {
            UpdateState(true);
        }

        private void OnResourcesToLogFailedRadioButtonCheckedChanged(object sender, EventArgs e)
        {
            UpdateState(true);
        }

        private void OnResourcesToLogSuccessfulRadioButtonCheckedChanged(object sender, EventArgs e)
        {
            UpdateState(true);
        }

        private void OnLoggingModeSiteRadioButtonCheckedChanged(object sender, EventArgs e)
        {
            UpdateState(true);
        }

        private void OnLoggingModeCentralBinaryRadioButtonCheckedChanged(object sender, EventArgs e)
        {
            UpdateState(true);
        }

        private void OnLoggingModeCentralW3cRadioButtonCheckedChanged(object sender, EventArgs e)
        {
            UpdateState(true);
        }

        private void OnLogInUtf8CheckBoxCheckedChanged(object sender, EventArgs e)
        {
            UpdateState(true);
        }

        private void ServerLogging_Load(object sender, EventArgs e)
        {

        }

        #endregion

        /// <summary>
        /// Supplies the page's navigation tasks. It reads the owner's private controls and dirty
        /// flag each time the items are requested.
        /// </summary>
        private sealed class PageTaskList : TaskList
        {
            private ServerLoggingPage _owner;
            public PageTaskList(ServerLoggingPage owner)
            {
                _owner = owner;
            }

            public override ICollection GetTaskItems()
            {
                ArrayList tasks = new ArrayList();

                // The first argument of each item matches the name of one of the public methods
                // below.
                MethodTaskItem configSiteDefaults = new MethodTaskItem("ConfigureSiteDefaults", Resources.ConfigureSiteDefaults, "Configure", null, null);
                MethodTaskItem configCentralBinary = new MethodTaskItem("ConfigureCentralBinary", Resources.ConfigureCentralBinary, "Configure", null, null);
                MethodTaskItem configCentralW3C = new MethodTaskItem("ConfigureCentralW3c", Resources.ConfigureCentralW3C, "Configure", null, null);


                // Radio buttons in one group box exclude each other, so at most one item is
                // enabled. For example, with Binary checked and no pending edits only
                // configCentralBinary is enabled, and any unsaved edit disables all three.
                configSiteDefaults.Enabled = _owner.loggingModeSiteRadioButton.Checked && !_owner._hasChanges;
                configCentralBinary.Enabled = _owner.loggingModeCentralBinaryRadioButton.Checked && !_owner._hasChanges;
                configCentralW3C.Enabled = _owner.loggingModeCentralW3cRadioButton.Checked && !_owner._hasChanges;

                tasks.Add(configSiteDefaults);
                tasks.Add(configCentralBinary);
                tasks.Add(configCentralW3C);
                return (TaskItem[])tasks.ToArray(typeof(TaskItem));
            }
            public void ConfigureSiteDefaults()
            {
                _owner.ConfigureSettings(LoggingMode.Site);
            }
            public void ConfigureCentralBinary()
            {
                _owner.ConfigureSettings(LoggingMode.Binary);
            }
            public void ConfigureCentralW3c()
            {
                _owner.ConfigureSettings(LoggingMode.W3c);
            }
        }
    }
    #region Shared functions

    /// <summary>
    /// Calls server-side methods by name. The (bool) casts throw if the server returns anything but
    /// a bool, while GetConfigurationSettings yields null for a non-bag result, which
    /// EndGetProperties treats as nothing loaded.
    /// </summary>
    internal sealed class LoggingModuleServiceProxy : ModuleServiceProxy
    {
        internal PropertyBag GetConfigurationSettings()
        {
            return Invoke("GetConfigurationSettings") as PropertyBag;
        }

        internal bool UpdateHttpLogSettings(PropertyBag propertyBag)
        {
            return (bool)Invoke("UpdateHttpLogSettings", propertyBag);
        }

        internal bool UpdateSiteSettings(PropertyBag propertyBag)
        {
            return (bool)Invoke("UpdateSiteSettings", propertyBag);
        }

        internal bool UpdateApplicationHostLogSettings(PropertyBag propertyBag)
        {
            return (bool)Invoke("UpdateApplicationHostLogSettings", propertyBag);
        }

        internal bool UpdateCentralBinaryLogSettings(PropertyBag propertyBag)
        {
            return (bool)Invoke("UpdateCentralBinaryLogSettings", propertyBag);
        }

        internal bool UpdateCentralW3cLogSettings(PropertyBag propertyBag)
        {
            return (bool)Invoke("UpdateCentralW3cLogSettings", propertyBag);
        }
    }
    #endregion
}
