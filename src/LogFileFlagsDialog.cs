/*
 * Lets the user pick which W3C fields a log file records, holding the choice as one
 * LogExtFileFlags bit set. Each check box in fieldsGroupBox carries its flag in Tag, so the
 * constructor, the LogExtFileFlags setter and the OK handler loop over the group's controls
 * instead of naming each box. Setting LogExtFileFlags before showing the dialog ticks the boxes.
 * OK rebuilds the value from the boxes and closes with DialogResult.OK, while Cancel closes
 * without touching the stored value.
 */
using System;
using System.Windows.Forms;
using Microsoft.Web.Administration;

namespace Microsoft.Web.Management.Iis.Client
{
    /// <summary>
    /// Chooses the W3C fields that a log file records (logExtFileFlags): one check box per field,
    /// each tagged with its flag. OK keeps the checked fields; Cancel leaves LogExtFileFlags as it
    /// was set.
    /// </summary>
    internal sealed class LogFileFlagsDialog : Form
    {
        /// <summary>
        /// Holds the flags last set through the property; after that, only OnOkButtonClick changes
        /// it.
        /// </summary>
        private LogExtFileFlags _logExtFileFlags;

        private System.Windows.Forms.GroupBox fieldsGroupBox;
        private System.Windows.Forms.CheckBox dateCheckBox;
        private System.Windows.Forms.CheckBox timeCheckBox;
        private System.Windows.Forms.CheckBox clientIPCheckBox;
        private System.Windows.Forms.CheckBox userNameCheckBox;
        private System.Windows.Forms.CheckBox siteNameCheckBox;
        private System.Windows.Forms.CheckBox computerNameCheckBox;
        private System.Windows.Forms.CheckBox serverIPCheckBox;
        private System.Windows.Forms.CheckBox methodCheckBox;
        private System.Windows.Forms.CheckBox uriStemCheckBox;
        private System.Windows.Forms.CheckBox uriQueryCheckBox;
        private System.Windows.Forms.CheckBox httpStatusCheckBox;
        private System.Windows.Forms.CheckBox win32StatusCheckBox;
        private System.Windows.Forms.CheckBox bytesSentCheckBox;
        private System.Windows.Forms.CheckBox bytesRecvCheckBox;
        private System.Windows.Forms.CheckBox timeTakenCheckBox;
        private System.Windows.Forms.CheckBox serverPortCheckBox;
        private System.Windows.Forms.CheckBox userAgentCheckBox;
        private System.Windows.Forms.CheckBox cookieCheckBox;
        private System.Windows.Forms.CheckBox refererCheckBox;
        private System.Windows.Forms.CheckBox protocolVersionCheckBox;
        private System.Windows.Forms.CheckBox hostCheckBox;
        private System.Windows.Forms.CheckBox httpSubStatusCheckBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.ToolTip toolTip1;

        public LogFileFlagsDialog()
        {
            InitializeComponent();
            // Every control in fieldsGroupBox must be a CheckBox whose Tag is a LogExtFileFlags
            // value, since this loop and the two below cast each one.
            foreach (CheckBox fieldCheckBox in fieldsGroupBox.Controls)
            {
                toolTip1.SetToolTip(fieldCheckBox, "<logFile logExtFileFlags=\"" + fieldCheckBox.Tag + "\" />");
            }
        }

        public LoggingMode LoggingMode { get; set; }

        public bool IsServerContext { get; set; }

        public LogExtFileFlags LogExtFileFlags
        {
            get
            {
                return _logExtFileFlags;
            }
            set
            {
                _logExtFileFlags = value;
                foreach (CheckBox fieldCheckBox in fieldsGroupBox.Controls)
                {
                    // A box is ticked when its flag bit is set in value: with only Date and Time
                    // set, only those two boxes end up checked.
                    fieldCheckBox.Checked = (value & (LogExtFileFlags)fieldCheckBox.Tag) != 0;
                }
            }
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.fieldsGroupBox = new System.Windows.Forms.GroupBox();
            this.dateCheckBox = new System.Windows.Forms.CheckBox();
            this.timeCheckBox = new System.Windows.Forms.CheckBox();
            this.clientIPCheckBox = new System.Windows.Forms.CheckBox();
            this.userNameCheckBox = new System.Windows.Forms.CheckBox();
            this.siteNameCheckBox = new System.Windows.Forms.CheckBox();
            this.computerNameCheckBox = new System.Windows.Forms.CheckBox();
            this.serverIPCheckBox = new System.Windows.Forms.CheckBox();
            this.methodCheckBox = new System.Windows.Forms.CheckBox();
            this.uriStemCheckBox = new System.Windows.Forms.CheckBox();
            this.uriQueryCheckBox = new System.Windows.Forms.CheckBox();
            this.httpStatusCheckBox = new System.Windows.Forms.CheckBox();
            this.win32StatusCheckBox = new System.Windows.Forms.CheckBox();
            this.bytesSentCheckBox = new System.Windows.Forms.CheckBox();
            this.bytesRecvCheckBox = new System.Windows.Forms.CheckBox();
            this.timeTakenCheckBox = new System.Windows.Forms.CheckBox();
            this.serverPortCheckBox = new System.Windows.Forms.CheckBox();
            this.userAgentCheckBox = new System.Windows.Forms.CheckBox();
            this.cookieCheckBox = new System.Windows.Forms.CheckBox();
            this.refererCheckBox = new System.Windows.Forms.CheckBox();
            this.protocolVersionCheckBox = new System.Windows.Forms.CheckBox();
            this.hostCheckBox = new System.Windows.Forms.CheckBox();
            this.httpSubStatusCheckBox = new System.Windows.Forms.CheckBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip();
            this.fieldsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // fieldsGroupBox
            // 
            this.fieldsGroupBox.Controls.Add(this.dateCheckBox);
            this.fieldsGroupBox.Controls.Add(this.timeCheckBox);
            this.fieldsGroupBox.Controls.Add(this.clientIPCheckBox);
            this.fieldsGroupBox.Controls.Add(this.userNameCheckBox);
            this.fieldsGroupBox.Controls.Add(this.siteNameCheckBox);
            this.fieldsGroupBox.Controls.Add(this.computerNameCheckBox);
            this.fieldsGroupBox.Controls.Add(this.serverIPCheckBox);
            this.fieldsGroupBox.Controls.Add(this.methodCheckBox);
            this.fieldsGroupBox.Controls.Add(this.uriStemCheckBox);
            this.fieldsGroupBox.Controls.Add(this.uriQueryCheckBox);
            this.fieldsGroupBox.Controls.Add(this.httpStatusCheckBox);
            this.fieldsGroupBox.Controls.Add(this.win32StatusCheckBox);
            this.fieldsGroupBox.Controls.Add(this.bytesSentCheckBox);
            this.fieldsGroupBox.Controls.Add(this.bytesRecvCheckBox);
            this.fieldsGroupBox.Controls.Add(this.timeTakenCheckBox);
            this.fieldsGroupBox.Controls.Add(this.serverPortCheckBox);
            this.fieldsGroupBox.Controls.Add(this.userAgentCheckBox);
            this.fieldsGroupBox.Controls.Add(this.cookieCheckBox);
            this.fieldsGroupBox.Controls.Add(this.refererCheckBox);
            this.fieldsGroupBox.Controls.Add(this.protocolVersionCheckBox);
            this.fieldsGroupBox.Controls.Add(this.hostCheckBox);
            this.fieldsGroupBox.Controls.Add(this.httpSubStatusCheckBox);
            this.fieldsGroupBox.Location = new System.Drawing.Point(12, 12);
            this.fieldsGroupBox.Name = "fieldsGroupBox";
            this.fieldsGroupBox.Size = new System.Drawing.Size(330, 280);
            this.fieldsGroupBox.TabIndex = 0;
            this.fieldsGroupBox.TabStop = false;
            this.fieldsGroupBox.Text = "W3C logging fields";
            // 
            // dateCheckBox
            // 
            this.dateCheckBox.AutoSize = true;
            this.dateCheckBox.Location = new System.Drawing.Point(10, 20);
            this.dateCheckBox.Name = "dateCheckBox";
            this.dateCheckBox.Size = new System.Drawing.Size(150, 17);
            this.dateCheckBox.TabIndex = 0;
            this.dateCheckBox.Tag = Microsoft.Web.Administration.LogExtFileFlags.Date;
            this.dateCheckBox.Text = "Date";
            this.dateCheckBox.UseVisualStyleBackColor = true;
            // 
            // timeCheckBox
            // 
            this.timeCheckBox.AutoSize = true;
            this.timeCheckBox.Location = new System.Drawing.Point(10, 43);
            this.timeCheckBox.Name = "timeCheckBox";
            this.timeCheckBox.Size = new System.Drawing.Size(150, 17);
            this.timeCheckBox.TabIndex = 1;
            this.timeCheckBox.Tag = Microsoft.Web.Administration.LogExtFileFlags.Time;
            this.timeCheckBox.Text = "Time";
            this.timeCheckBox.UseVisualStyleBackColor = true;
            // 
            // clientIPCheckBox
            // 
            this.clientIPCheckBox.AutoSize = true;
            this.clientIPCheckBox.Location = new System.Drawing.Point(10, 66);
            this.clientIPCheckBox.Name = "clientIPCheckBox";
            this.clientIPCheckBox.Size = new System.Drawing.Size(150, 17);
            this.clientIPCheckBox.TabIndex = 2;
            this.clientIPCheckBox.Tag = Microsoft.Web.Administration.LogExtFileFlags.ClientIP;
            this.clientIPCheckBox.Text = "Client IP Address";
            this.clientIPCheckBox.UseVisualStyleBackColor = true;
            // 
            // userNameCheckBox
            // 
            this.userNameCheckBox.AutoSize = true;
            this.userNameCheckBox.Location = new System.Drawing.Point(10, 89);
            this.userNameCheckBox.Name = "userNameCheckBox";
            this.userNameCheckBox.Size = new System.Drawing.Size(150, 17);
            this.userNameCheckBox.TabIndex = 3;
            this.userNameCheckBox.Tag = Microsoft.Web.Administration.LogExtFileFlags.UserName;
            this.userNameCheckBox.Text = "User Name";
            this.userNameCheckBox.UseVisualStyleBackColor = true;
            // 
            // siteNameCheckBox
            // 
            this.siteNameCheckBox.AutoSize = true;
            this.siteNameCheckBox.Location = new System.Drawing.Point(10, 112);
            this.siteNameCheckBox.Name = "siteNameCheckBox";
            this.siteNameCheckBox.Size = new System.Drawing.Size(150, 17);
            this.siteNameCheckBox.TabIndex = 4;
            this.siteNameCheckBox.Tag = Microsoft.Web.Administration.LogExtFileFlags.SiteName;
            this.siteNameCheckBox.Text = "Service Name";
            this.siteNameCheckBox.UseVisualStyleBackColor = true;
            // 
            // computerNameCheckBox
            // 
            this.computerNameCheckBox.AutoSize = true;
            this.computerNameCheckBox.Location = new System.Drawing.Point(10, 135);
            this.computerNameCheckBox.Name = "computerNameCheckBox";
            this.computerNameCheckBox.Size = new System.Drawing.Size(150, 17);
            this.computerNameCheckBox.TabIndex = 5;
            this.computerNameCheckBox.Tag = Microsoft.Web.Administration.LogExtFileFlags.ComputerName;
            this.computerNameCheckBox.Text = "Server Name";
            this.computerNameCheckBox.UseVisualStyleBackColor = true;
            // 
            // serverIPCheckBox
            // 
            this.serverIPCheckBox.AutoSize = true;
            this.serverIPCheckBox.Location = new System.Drawing.Point(10, 158);
            this.serverIPCheckBox.Name = "serverIPCheckBox";
            this.serverIPCheckBox.Size = new System.Drawing.Size(150, 17);
            this.serverIPCheckBox.TabIndex = 6;
            this.serverIPCheckBox.Tag = Microsoft.Web.Administration.LogExtFileFlags.ServerIP;
            this.serverIPCheckBox.Text = "Server IP Address";
            this.serverIPCheckBox.UseVisualStyleBackColor = true;
            // 
            // methodCheckBox
            // 
            this.methodCheckBox.AutoSize = true;
            this.methodCheckBox.Location = new System.Drawing.Point(10, 181);
            this.methodCheckBox.Name = "methodCheckBox";
            this.methodCheckBox.Size = new System.Drawing.Size(150, 17);
            this.methodCheckBox.TabIndex = 7;
            this.methodCheckBox.Tag = Microsoft.Web.Administration.LogExtFileFlags.Method;
            this.methodCheckBox.Text = "Method";
            this.methodCheckBox.UseVisualStyleBackColor = true;
            // 
            // uriStemCheckBox
            // 
            this.uriStemCheckBox.AutoSize = true;
            this.uriStemCheckBox.Location = new System.Drawing.Point(10, 204);
            this.uriStemCheckBox.Name = "uriStemCheckBox";
            this.uriStemCheckBox.Size = new System.Drawing.Size(150, 17);
            this.uriStemCheckBox.TabIndex = 8;
            this.uriStemCheckBox.Tag = Microsoft.Web.Administration.LogExtFileFlags.UriStem;
            this.uriStemCheckBox.Text = "URI Stem";
            this.uriStemCheckBox.UseVisualStyleBackColor = true;
            // 
            // uriQueryCheckBox
            // 
            this.uriQueryCheckBox.AutoSize = true;
            this.uriQueryCheckBox.Location = new System.Drawing.Point(10, 227);
            this.uriQueryCheckBox.Name = "uriQueryCheckBox";
            this.uriQueryCheckBox.Size = new System.Drawing.Size(150, 17);
            this.uriQueryCheckBox.TabIndex = 9;
            this.uriQueryCheckBox.Tag = Microsoft.Web.Administration.LogExtFileFlags.UriQuery;
            this.uriQueryCheckBox.Text = "URI Query";
            this.uriQueryCheckBox.UseVisualStyleBackColor = true;
            // 
            // httpStatusCheckBox
            // 
            this.httpStatusCheckBox.AutoSize = true;
            this.httpStatusCheckBox.Location = new System.Drawing.Point(10, 250);
            this.httpStatusCheckBox.Name = "httpStatusCheckBox";
            this.httpStatusCheckBox.Size = new System.Drawing.Size(150, 17);
            this.httpStatusCheckBox.TabIndex = 10;
            this.httpStatusCheckBox.Tag = Microsoft.Web.Administration.LogExtFileFlags.HttpStatus;
            this.httpStatusCheckBox.Text = "Protocol Status";
            this.httpStatusCheckBox.UseVisualStyleBackColor = true;
            // 
            // win32StatusCheckBox
            // 
            this.win32StatusCheckBox.AutoSize = true;
            this.win32StatusCheckBox.Location = new System.Drawing.Point(170, 20);
            this.win32StatusCheckBox.Name = "win32StatusCheckBox";
            this.win32StatusCheckBox.Size = new System.Drawing.Size(150, 17);
            this.win32StatusCheckBox.TabIndex = 11;
            this.win32StatusCheckBox.Tag = Microsoft.Web.Administration.LogExtFileFlags.Win32Status;
            this.win32StatusCheckBox.Text = "Win32 Status";
            this.win32StatusCheckBox.UseVisualStyleBackColor = true;
            // 
            // bytesSentCheckBox
            // 
            this.bytesSentCheckBox.AutoSize = true;
            this.bytesSentCheckBox.Location = new System.Drawing.Point(170, 43);
            this.bytesSentCheckBox.Name = "bytesSentCheckBox";
            this.bytesSentCheckBox.Size = new System.Drawing.Size(150, 17);
            this.bytesSentCheckBox.TabIndex = 12;
            this.bytesSentCheckBox.Tag = Microsoft.Web.Administration.LogExtFileFlags.BytesSent;
            this.bytesSentCheckBox.Text = "Bytes Sent";
            this.bytesSentCheckBox.UseVisualStyleBackColor = true;
            // 
            // bytesRecvCheckBox
            // 
            this.bytesRecvCheckBox.AutoSize = true;
            this.bytesRecvCheckBox.Location = new System.Drawing.Point(170, 66);
            this.bytesRecvCheckBox.Name = "bytesRecvCheckBox";
            this.bytesRecvCheckBox.Size = new System.Drawing.Size(150, 17);
            this.bytesRecvCheckBox.TabIndex = 13;
            this.bytesRecvCheckBox.Tag = Microsoft.Web.Administration.LogExtFileFlags.BytesRecv;
            this.bytesRecvCheckBox.Text = "Bytes Received";
            this.bytesRecvCheckBox.UseVisualStyleBackColor = true;
            // 
            // timeTakenCheckBox
            // 
            this.timeTakenCheckBox.AutoSize = true;
            this.timeTakenCheckBox.Location = new System.Drawing.Point(170, 89);
            this.timeTakenCheckBox.Name = "timeTakenCheckBox";
            this.timeTakenCheckBox.Size = new System.Drawing.Size(150, 17);
            this.timeTakenCheckBox.TabIndex = 14;
            this.timeTakenCheckBox.Tag = Microsoft.Web.Administration.LogExtFileFlags.TimeTaken;
            this.timeTakenCheckBox.Text = "Time Taken";
            this.timeTakenCheckBox.UseVisualStyleBackColor = true;
            // 
            // serverPortCheckBox
            // 
            this.serverPortCheckBox.AutoSize = true;
            this.serverPortCheckBox.Location = new System.Drawing.Point(170, 112);
            this.serverPortCheckBox.Name = "serverPortCheckBox";
            this.serverPortCheckBox.Size = new System.Drawing.Size(150, 17);
            this.serverPortCheckBox.TabIndex = 15;
            this.serverPortCheckBox.Tag = Microsoft.Web.Administration.LogExtFileFlags.ServerPort;
            this.serverPortCheckBox.Text = "Server Port";
            this.serverPortCheckBox.UseVisualStyleBackColor = true;
            // 
            // userAgentCheckBox
            // 
            this.userAgentCheckBox.AutoSize = true;
            this.userAgentCheckBox.Location = new System.Drawing.Point(170, 135);
            this.userAgentCheckBox.Name = "userAgentCheckBox";
            this.userAgentCheckBox.Size = new System.Drawing.Size(150, 17);
            this.userAgentCheckBox.TabIndex = 16;
            this.userAgentCheckBox.Tag = Microsoft.Web.Administration.LogExtFileFlags.UserAgent;
            this.userAgentCheckBox.Text = "User Agent";
            this.userAgentCheckBox.UseVisualStyleBackColor = true;
            // 
            // cookieCheckBox
            // 
            this.cookieCheckBox.AutoSize = true;
            this.cookieCheckBox.Location = new System.Drawing.Point(170, 158);
            this.cookieCheckBox.Name = "cookieCheckBox";
            this.cookieCheckBox.Size = new System.Drawing.Size(150, 17);
            this.cookieCheckBox.TabIndex = 17;
            this.cookieCheckBox.Tag = Microsoft.Web.Administration.LogExtFileFlags.Cookie;
            this.cookieCheckBox.Text = "Cookie";
            this.cookieCheckBox.UseVisualStyleBackColor = true;
            // 
            // refererCheckBox
            // 
            this.refererCheckBox.AutoSize = true;
            this.refererCheckBox.Location = new System.Drawing.Point(170, 181);
            this.refererCheckBox.Name = "refererCheckBox";
            this.refererCheckBox.Size = new System.Drawing.Size(150, 17);
            this.refererCheckBox.TabIndex = 18;
            this.refererCheckBox.Tag = Microsoft.Web.Administration.LogExtFileFlags.Referer;
            this.refererCheckBox.Text = "Referer";
            this.refererCheckBox.UseVisualStyleBackColor = true;
            // 
            // protocolVersionCheckBox
            // 
            this.protocolVersionCheckBox.AutoSize = true;
            this.protocolVersionCheckBox.Location = new System.Drawing.Point(170, 204);
            this.protocolVersionCheckBox.Name = "protocolVersionCheckBox";
            this.protocolVersionCheckBox.Size = new System.Drawing.Size(150, 17);
            this.protocolVersionCheckBox.TabIndex = 19;
            this.protocolVersionCheckBox.Tag = Microsoft.Web.Administration.LogExtFileFlags.ProtocolVersion;
            this.protocolVersionCheckBox.Text = "Protocol Version";
            this.protocolVersionCheckBox.UseVisualStyleBackColor = true;
            // 
            // hostCheckBox
            // 
            this.hostCheckBox.AutoSize = true;
            this.hostCheckBox.Location = new System.Drawing.Point(170, 227);
            this.hostCheckBox.Name = "hostCheckBox";
            this.hostCheckBox.Size = new System.Drawing.Size(150, 17);
            this.hostCheckBox.TabIndex = 20;
            this.hostCheckBox.Tag = Microsoft.Web.Administration.LogExtFileFlags.Host;
            this.hostCheckBox.Text = "Host";
            this.hostCheckBox.UseVisualStyleBackColor = true;
            // 
            // httpSubStatusCheckBox
            // 
            this.httpSubStatusCheckBox.AutoSize = true;
            this.httpSubStatusCheckBox.Location = new System.Drawing.Point(170, 250);
            this.httpSubStatusCheckBox.Name = "httpSubStatusCheckBox";
            this.httpSubStatusCheckBox.Size = new System.Drawing.Size(150, 17);
            this.httpSubStatusCheckBox.TabIndex = 21;
            this.httpSubStatusCheckBox.Tag = Microsoft.Web.Administration.LogExtFileFlags.HttpSubStatus;
            this.httpSubStatusCheckBox.Text = "Protocol Substatus";
            this.httpSubStatusCheckBox.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(186, 302);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.OnOkButtonClick);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(267, 302);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // LogFileFlagsDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(354, 337);
            this.Controls.Add(this.fieldsGroupBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LogFileFlagsDialog";
            this.ShowInTaskbar = false;
            this.Text = "W3C Logging Fields";
            this.fieldsGroupBox.ResumeLayout(false);
            this.fieldsGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private void OnOkButtonClick(object sender, EventArgs e)
        {
            // Starting from zero means the result holds exactly the checked boxes' flags, and bits
            // that no box carries are not kept.
            _logExtFileFlags = 0;
            foreach (CheckBox fieldCheckBox in fieldsGroupBox.Controls)
            {
                if (fieldCheckBox.Checked)
                {
                    _logExtFileFlags |= (LogExtFileFlags)fieldCheckBox.Tag;
                }
            }
            // The OK button has no DialogResult of its own, so setting it here is what closes the
            // modal dialog.
            DialogResult = DialogResult.OK;
        }
    }
}
