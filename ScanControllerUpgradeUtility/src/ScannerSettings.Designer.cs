namespace ScanControllerUpgradeUtility
{
    partial class ScannerSettings
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBoxNetworkSettings = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.LabelIpAddressCurrent = new System.Windows.Forms.Label();
            this.ButtonChangeNetworkSettings = new System.Windows.Forms.Button();
            this.netMaskCtrl = new IPAddressControlLib.IPAddressControl();
            this.checkBoxUseDhcp = new System.Windows.Forms.CheckBox();
            this.IpAddressCurrent = new IPAddressControlLib.IPAddressControl();
            this.IpAddressNew = new IPAddressControlLib.IPAddressControl();
            this.LabelIpAddressNew = new System.Windows.Forms.Label();
            this.labelNetMask = new System.Windows.Forms.Label();
            this.groupBoxScannerName = new System.Windows.Forms.GroupBox();
            this.buttonChangeScannerName = new System.Windows.Forms.Button();
            this.textBoxHostName = new System.Windows.Forms.TextBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBoxNetworkSettings.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.groupBoxScannerName.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxNetworkSettings
            // 
            this.groupBoxNetworkSettings.Controls.Add(this.tableLayoutPanel2);
            this.groupBoxNetworkSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxNetworkSettings.Location = new System.Drawing.Point(0, 0);
            this.groupBoxNetworkSettings.Name = "groupBoxNetworkSettings";
            this.groupBoxNetworkSettings.Size = new System.Drawing.Size(231, 162);
            this.groupBoxNetworkSettings.TabIndex = 18;
            this.groupBoxNetworkSettings.TabStop = false;
            this.groupBoxNetworkSettings.Text = "Scanner Network Settings";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this.LabelIpAddressCurrent, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.ButtonChangeNetworkSettings, 1, 3);
            this.tableLayoutPanel2.Controls.Add(this.netMaskCtrl, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.checkBoxUseDhcp, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.IpAddressCurrent, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.IpAddressNew, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.LabelIpAddressNew, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.labelNetMask, 0, 2);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel2.MinimumSize = new System.Drawing.Size(222, 91);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 4;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(225, 143);
            this.tableLayoutPanel2.TabIndex = 18;
            // 
            // LabelIpAddressCurrent
            // 
            this.LabelIpAddressCurrent.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.LabelIpAddressCurrent.AutoSize = true;
            this.LabelIpAddressCurrent.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LabelIpAddressCurrent.Location = new System.Drawing.Point(4, 11);
            this.LabelIpAddressCurrent.Name = "LabelIpAddressCurrent";
            this.LabelIpAddressCurrent.Size = new System.Drawing.Size(103, 13);
            this.LabelIpAddressCurrent.TabIndex = 17;
            this.LabelIpAddressCurrent.Text = "IP Address (current):";
            this.LabelIpAddressCurrent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ButtonChangeNetworkSettings
            // 
            this.ButtonChangeNetworkSettings.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ButtonChangeNetworkSettings.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ButtonChangeNetworkSettings.Location = new System.Drawing.Point(119, 113);
            this.ButtonChangeNetworkSettings.Name = "ButtonChangeNetworkSettings";
            this.ButtonChangeNetworkSettings.Size = new System.Drawing.Size(99, 22);
            this.ButtonChangeNetworkSettings.TabIndex = 5;
            this.ButtonChangeNetworkSettings.Text = "Change Settings";
            this.ButtonChangeNetworkSettings.UseVisualStyleBackColor = true;
            this.ButtonChangeNetworkSettings.Click += new System.EventHandler(this.buttonChangeIpAddress_Click);
            // 
            // netMaskCtrl
            // 
            this.netMaskCtrl.AllowInternalTab = true;
            this.netMaskCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.netMaskCtrl.AutoHeight = true;
            this.netMaskCtrl.BackColor = System.Drawing.SystemColors.Window;
            this.netMaskCtrl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.netMaskCtrl.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.netMaskCtrl.Location = new System.Drawing.Point(115, 77);
            this.netMaskCtrl.MinimumSize = new System.Drawing.Size(87, 20);
            this.netMaskCtrl.Name = "netMaskCtrl";
            this.netMaskCtrl.ReadOnly = false;
            this.netMaskCtrl.Size = new System.Drawing.Size(107, 20);
            this.netMaskCtrl.TabIndex = 15;
            this.netMaskCtrl.Text = "...";
            // 
            // checkBoxUseDhcp
            // 
            this.checkBoxUseDhcp.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBoxUseDhcp.AutoSize = true;
            this.checkBoxUseDhcp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxUseDhcp.Location = new System.Drawing.Point(17, 115);
            this.checkBoxUseDhcp.Name = "checkBoxUseDhcp";
            this.checkBoxUseDhcp.Size = new System.Drawing.Size(78, 17);
            this.checkBoxUseDhcp.TabIndex = 13;
            this.checkBoxUseDhcp.Text = "Use DHCP";
            this.checkBoxUseDhcp.UseVisualStyleBackColor = true;
            this.checkBoxUseDhcp.CheckedChanged += new System.EventHandler(this.checkBoxUseDhcp_CheckedChanged);
            // 
            // IpAddressCurrent
            // 
            this.IpAddressCurrent.AllowInternalTab = true;
            this.IpAddressCurrent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.IpAddressCurrent.AutoHeight = true;
            this.IpAddressCurrent.BackColor = System.Drawing.SystemColors.Window;
            this.IpAddressCurrent.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.IpAddressCurrent.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.IpAddressCurrent.Enabled = false;
            this.IpAddressCurrent.Location = new System.Drawing.Point(115, 7);
            this.IpAddressCurrent.MinimumSize = new System.Drawing.Size(87, 20);
            this.IpAddressCurrent.Name = "IpAddressCurrent";
            this.IpAddressCurrent.ReadOnly = false;
            this.IpAddressCurrent.Size = new System.Drawing.Size(107, 20);
            this.IpAddressCurrent.TabIndex = 16;
            this.IpAddressCurrent.Text = "...";
            // 
            // IpAddressNew
            // 
            this.IpAddressNew.AllowInternalTab = true;
            this.IpAddressNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.IpAddressNew.AutoHeight = true;
            this.IpAddressNew.BackColor = System.Drawing.SystemColors.Window;
            this.IpAddressNew.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.IpAddressNew.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.IpAddressNew.Location = new System.Drawing.Point(115, 42);
            this.IpAddressNew.MinimumSize = new System.Drawing.Size(87, 20);
            this.IpAddressNew.Name = "IpAddressNew";
            this.IpAddressNew.ReadOnly = false;
            this.IpAddressNew.Size = new System.Drawing.Size(107, 20);
            this.IpAddressNew.TabIndex = 14;
            this.IpAddressNew.Text = "...";
            // 
            // LabelIpAddressNew
            // 
            this.LabelIpAddressNew.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.LabelIpAddressNew.AutoSize = true;
            this.LabelIpAddressNew.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LabelIpAddressNew.Location = new System.Drawing.Point(11, 46);
            this.LabelIpAddressNew.Name = "LabelIpAddressNew";
            this.LabelIpAddressNew.Size = new System.Drawing.Size(90, 13);
            this.LabelIpAddressNew.TabIndex = 10;
            this.LabelIpAddressNew.Text = "IP Address (new):";
            this.LabelIpAddressNew.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelNetMask
            // 
            this.labelNetMask.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.labelNetMask.AutoSize = true;
            this.labelNetMask.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelNetMask.Location = new System.Drawing.Point(28, 81);
            this.labelNetMask.Name = "labelNetMask";
            this.labelNetMask.Size = new System.Drawing.Size(56, 13);
            this.labelNetMask.TabIndex = 11;
            this.labelNetMask.Text = "Net Mask:";
            // 
            // groupBoxScannerName
            // 
            this.groupBoxScannerName.Controls.Add(this.textBoxHostName);
            this.groupBoxScannerName.Controls.Add(this.buttonChangeScannerName);
            this.groupBoxScannerName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxScannerName.Location = new System.Drawing.Point(0, 0);
            this.groupBoxScannerName.MinimumSize = new System.Drawing.Size(0, 75);
            this.groupBoxScannerName.Name = "groupBoxScannerName";
            this.groupBoxScannerName.Padding = new System.Windows.Forms.Padding(5);
            this.groupBoxScannerName.Size = new System.Drawing.Size(231, 87);
            this.groupBoxScannerName.TabIndex = 19;
            this.groupBoxScannerName.TabStop = false;
            this.groupBoxScannerName.Text = "Scanner Name";
            // 
            // buttonChangeScannerName
            // 
            this.buttonChangeScannerName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonChangeScannerName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonChangeScannerName.Location = new System.Drawing.Point(120, 56);
            this.buttonChangeScannerName.Name = "buttonChangeScannerName";
            this.buttonChangeScannerName.Size = new System.Drawing.Size(99, 23);
            this.buttonChangeScannerName.TabIndex = 8;
            this.buttonChangeScannerName.Text = "Change Name";
            this.buttonChangeScannerName.UseMnemonic = false;
            this.buttonChangeScannerName.UseVisualStyleBackColor = true;
            this.buttonChangeScannerName.Click += new System.EventHandler(this.buttonChangeScannerName_Click);
            // 
            // textBoxHostName
            // 
            this.textBoxHostName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxHostName.Location = new System.Drawing.Point(8, 21);
            this.textBoxHostName.Name = "textBoxHostName";
            this.textBoxHostName.Size = new System.Drawing.Size(211, 20);
            this.textBoxHostName.TabIndex = 7;
            this.textBoxHostName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textBoxHostName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxHostName_KeyUp);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.AutoScroll = true;
            this.splitContainer1.Panel1.AutoScrollMinSize = new System.Drawing.Size(0, 75);
            this.splitContainer1.Panel1.Controls.Add(this.groupBoxScannerName);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.AutoScroll = true;
            this.splitContainer1.Panel2.AutoScrollMinSize = new System.Drawing.Size(222, 91);
            this.splitContainer1.Panel2.Controls.Add(this.groupBoxNetworkSettings);
            this.splitContainer1.Size = new System.Drawing.Size(231, 253);
            this.splitContainer1.SplitterDistance = 87;
            this.splitContainer1.TabIndex = 22;
            // 
            // ScannerSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(231, 253);
            this.Controls.Add(this.splitContainer1);
            this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)((((((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.Document)));
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.HideOnClose = true;
            this.Name = "ScannerSettings";
            this.TabText = "Scanner Settings";
            this.Text = "Scanner Settings";
            this.MouseEnter += new System.EventHandler(this.ScannerSettings_MouseEnter);
            this.groupBoxNetworkSettings.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.groupBoxScannerName.ResumeLayout(false);
            this.groupBoxScannerName.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.GroupBox groupBoxNetworkSettings;
        public System.Windows.Forms.CheckBox checkBoxUseDhcp;
        private System.Windows.Forms.Label LabelIpAddressCurrent;
        private IPAddressControlLib.IPAddressControl IpAddressCurrent;
        private System.Windows.Forms.Label LabelIpAddressNew;
        private System.Windows.Forms.Label labelNetMask;
        public IPAddressControlLib.IPAddressControl netMaskCtrl;
        public IPAddressControlLib.IPAddressControl IpAddressNew;
        public System.Windows.Forms.Button ButtonChangeNetworkSettings;
        public System.Windows.Forms.Button buttonChangeScannerName;
        public System.Windows.Forms.TextBox textBoxHostName;
        private System.Windows.Forms.GroupBox groupBoxScannerName;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
