/*
 * A dockable panel for renaming a connected scanner controller or changing its network addressing.
 * Both changes take the same path. The new value is written to a local file in the directory from
 * SPK_DATA_DIR. That file is uploaded with ScanPackLib.spk_copy_file to the configuration path in
 * form.ScannerInfo, and the local copy is then deleted. The owning Form1 supplies the scanner
 * handle, name and info, the logging, and the calls that enable or disable its other control
 * groups. The public setters let the form show the current host name, IP and DHCP state.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using ScanPackHelper;
using WeifenLuo.WinFormsUI.Docking;
using ThreeDScanning;
using ScanControllerUpgradeUtility.Properties;

namespace ScanControllerUpgradeUtility
{
    public partial class ScannerSettings : DockContent
    {
        /// <summary>
        /// Owning main window. Every log, error and control-group call goes through it, and it is
        /// used without a null check.
        /// </summary>
        private Form1 form;

        public ScannerSettings(Form1 form)
        {
            // Must run before the tooltip line, since textBoxHostName and toolTip1 only exist
            // after InitializeComponent.
            InitializeComponent();
            this.form = form;
            this.toolTip1.SetToolTip(this.textBoxHostName, Resources.TypeHostNamePressEnter);
        }

        private void buttonChangeScannerName_Click(object sender, EventArgs e)
        {
            ChangeHostName();
        }

        /// <summary>
        /// Shared by the button and by Enter in the text box. Before uploading it disables four of
        /// the form's control groups, and nothing in this method re-enables them, whether the
        /// upload succeeds or fails. The outer finally always clears the wait cursor.
        /// </summary>
        public void ChangeHostName()
        {
            // The null-conditional makes a missing text box count as an empty name.
            if (string.IsNullOrEmpty(this.textBoxHostName?.Text))
            {
                form.Error(Resources.HostNameIsMissing);
                return;
            }
            // A name of 17 characters passes and one of 18 is rejected.
            if (this.textBoxHostName.Text.Length > 17)
            {
                form.Error(Resources.ScannerNameLimitedTo25Characters);
                return;
            }
            try
            {
                // Takes the text before the first '.', so "ctrl1.lab.local" gives "ctrl1"; a name
                // with no '.' is used whole.
                string shortControllerName = form.ScannerName.Split('.')[0];
                string laserFile = form.ScannerInfo.m_LaserFileHostname;
                // If SPK_DATA_DIR is unset, the concatenation yields just ".\\", so the file lands
                // relative to the current directory.
                string path = Environment.GetEnvironmentVariable("SPK_DATA_DIR") + ".\\";
                string updateConfig = form.ScannerInfo.m_LaserPathConfiguration;
                SPK_RC rc;
                string name = textBoxHostName.Text;
                if (File.Exists(path + laserFile))
                {
                    File.Delete(path + laserFile);
                }
                form.LogMsg(form.EventsLogBox, "\n" + string.Format(Resources.SendingRequestToChangeHostName, shortControllerName, name), EventsMsgType.Info);
                FileStream fsLaser = File.Create(path + laserFile);
                try
                {
                    // Only the name's UTF-8 bytes are written, with no key or line ending. The
                    // stream is closed before the upload so the full content is on disk when
                    // spk_copy_file reads it.
                    fsLaser.Write(Encoding.UTF8.GetBytes(name), 0, Encoding.UTF8.GetByteCount(name));
                    fsLaser.Close();
                    form.ScannerUpgradeControls(Form1.EdControl.DISABLE);
                    form.NetworkSettingsControls(Form1.EdControl.DISABLE);
                    form.JobControls(Form1.EdControl.DISABLE);
                    form.ProbeControls(Form1.EdControl.DISABLE);
                    this.UseWaitCursor = true;
                    Cursor.Current = Cursors.WaitCursor;
                    // On a non-success code, the method logs Critical and returns. The local file
                    // is left in place and the control groups stay disabled, but the finally
                    // blocks still dispose the stream and restore the cursor.
                    rc = (SPK_RC)ScanPackLib.spk_copy_file(form.ScannerHandle, laserFile, path, updateConfig, CopyDirection.Upload);
                    if (rc != SPK_RC.EC_SUCCESS)
                    {
                        form.LogMsg(form.EventsLogBox, "Change Host Name - ScanPackLib.spk_copy_file: " + rc.ToString(), EventsMsgType.Critical);
                        return;
                    }
                    form.LogMsg(form.EventsLogBox, string.Format(Resources.StartingUpdateProcedureOnHost, shortControllerName), EventsMsgType.Info);
                    if (File.Exists(path + laserFile))
                    {
                        File.Delete(path + laserFile);
                    }
                }
                finally
                {
                    if (fsLaser != null)
                    {
                        fsLaser.Dispose();
                    }
                }
                return;
            }
            catch (Exception ex)
            {
                // Any exception, including file I/O errors, reaches the user through form.Error
                // with the full exception text.
                form.Error(string.Format(Resources.Exception, ex));
                return;
            }
            finally
            {
                this.UseWaitCursor = false;
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// In static mode both fields must parse as IP addresses; in DHCP mode they are cleared
        /// first. Unlike ChangeHostName, a failed upload here is only logged: the method goes on to
        /// log the update start and delete the local file.
        /// </summary>
        private void buttonChangeIpAddress_Click(object sender, EventArgs e)
        {
            if (!this.checkBoxUseDhcp.Checked)
            {
                IPAddress ipAddress;
                if (!IPAddress.TryParse(this.IpAddressNew.Text, out ipAddress))
                {
                    form.Error(Resources.InvalideIPAddress);
                    return;
                }
                IPAddress netMask;
                if (!IPAddress.TryParse(this.netMaskCtrl.Text, out netMask))
                {
                    form.Error(Resources.InvalidNetMask);
                    return;
                }
            }
            else
            {
                this.IpAddressNew.Clear();
                this.netMaskCtrl.Clear();
            }
            try
            {
                string laserFile = form.ScannerInfo.m_LaserFileIpaddress;
                string path = Environment.GetEnvironmentVariable("SPK_DATA_DIR") + ".\\";
                string updateConfig = form.ScannerInfo.m_LaserPathConfiguration;
                string ipAddressStr = "IP_ADDRESS=" + this.IpAddressNew.Text + "\n";
                string netMaskStr = "NETMASK=" + this.netMaskCtrl.Text;
                string dhcpStr = "USE_DHCP=YES";
                if (File.Exists(path + laserFile))
                {
                    File.Delete(path + laserFile);
                }
                string shortControllerName = form.ScannerName.Split('.')[0];
                form.LogMsg(form.EventsLogBox, string.Format(Resources.StartingIPAddressChange, shortControllerName), EventsMsgType.Info);
                FileStream fsLaser = File.Create(path + laserFile);
                try
                {
                    if (this.checkBoxUseDhcp.Checked)
                    {
                        fsLaser.Write(Encoding.UTF8.GetBytes(dhcpStr), 0, Encoding.UTF8.GetByteCount(dhcpStr));
                        form.LogMsg(form.EventsLogBox, string.Format(Resources.DHCPRequested, shortControllerName), EventsMsgType.Info);
                    }
                    else
                    {
                        fsLaser.Write(Encoding.UTF8.GetBytes(ipAddressStr), 0, Encoding.UTF8.GetByteCount(ipAddressStr));
                        fsLaser.Write(Encoding.UTF8.GetBytes(netMaskStr), 0, Encoding.UTF8.GetByteCount(netMaskStr));
                        form.LogMsg(form.EventsLogBox, string.Format(Resources.IPADdress, this.IpAddressNew.Text), EventsMsgType.Info);
                        form.LogMsg(form.EventsLogBox, string.Format(Resources.NETMask, this.netMaskCtrl.Text), EventsMsgType.Info);
                    }
                    fsLaser.Close();
                    // The upgrade controls are disabled only around the upload and re-enabled
                    // after it, but the outer finally disables them again.
                    form.ScannerUpgradeControls(Form1.EdControl.DISABLE);
                    SPK_RC rc = (SPK_RC)ScanPackLib.spk_copy_file(form.ScannerHandle, laserFile, path, updateConfig, CopyDirection.Upload);
                    form.ScannerUpgradeControls(Form1.EdControl.ENABLE);
                    if (rc != SPK_RC.EC_SUCCESS)
                    {
                        form.LogMsg(form.EventsLogBox, "Change IP Address - ScanPackLib.spk_copy_file: " + rc.ToString(), EventsMsgType.Critical);
                    }
                    form.LogMsg(form.EventsLogBox, string.Format(Resources.StartingUpdateProcedureOnHost, shortControllerName), EventsMsgType.Info);
                    if (File.Exists(path + laserFile))
                    {
                        File.Delete(path + laserFile);
                    }
                }
                finally
                {
                    if (fsLaser != null)
                    {
                        fsLaser.Dispose();
                    }
                }
                return;
            }
            catch (Exception ex)
            {
                form.Error(string.Format(Resources.Exception, ex));
                return;
            }
            finally
            {
                // Runs after success, a failed upload or an exception, but not after the
                // validation returns above, which sit outside the try. It leaves all the listed
                // groups disabled, the network settings cleared and both start and stop buttons
                // off, so the form must re-enable them later.
                form.ScannerUpgradeControls(Form1.EdControl.DISABLE);
                form.JobControls(Form1.EdControl.DISABLE);
                form.ScannerFileControls(Form1.EdControl.DISABLE);
                form.ProbeControls(Form1.EdControl.DISABLE);
                form.NetworkSettingsClear();
                form.NetworkSettingsControls(Form1.EdControl.DISABLE);
                form.buttonStartEnable(false);
                form.buttonStopEnable(false);
            }
        }

        private void checkBoxUseDhcp_CheckedChanged(object sender, EventArgs e)
        {
            // Checking the box empties the static fields. Unchecking leaves them empty for the
            // user to fill in.
            if (this.checkBoxUseDhcp.Checked)
            {
                this.IpAddressNew.Clear();
                this.netMaskCtrl.Clear();
            }
        }

        public void HostName(string name)
        {
            // When the name refers to this computer, the whole panel is disabled. The text box
            // then shows the name as translated by ScanControllers, which is given the local flag.
            bool bControllerIsLocal = ScanControllers.IsLocalComputer(name);
            base.Enabled = !bControllerIsLocal;
            this.textBoxHostName.Text = ScanControllers.TranslateControllerNameToEmulatorIfControllerIsRunningLocally(name, bControllerIsLocal);
        }

        public void IP(IPAddress IP)
        {
            // The target control is disabled in the designer, so this only displays the address.
            this.IpAddressCurrent.IPAddress = IP;
        }

        public void setUseDHCP(bool useDhcp)
        {
            // Setting Checked raises CheckedChanged only when the value changes. So passing true
            // while unchecked also clears the new IP and netmask fields.
            this.checkBoxUseDhcp.Checked = useDhcp;
        }

        public void clearIPAndNetMask()
        {
            this.IpAddressNew.Clear();
            this.netMaskCtrl.Clear();
        }

        public void clearCurrentIP()
        {
            this.IpAddressCurrent.Clear();
        }

        public void addKeyEvent()
        {
            // The designer already attaches this handler. Each call adds another subscription, and
            // Enter then runs ChangeHostName once more for each one.
            textBoxHostName.KeyUp += new KeyEventHandler(textBoxHostName_KeyUp);
        }

        private void textBoxHostName_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter starts the same rename as the button, including its validation.
            if (e.KeyCode == Keys.Return)
            {
                ChangeHostName();
            }
        }

        public void EnableIPChange(bool setting)
        {
            // Leaves the DHCP checkbox and the name controls unchanged.
            this.IpAddressNew.Enabled = setting;
            this.netMaskCtrl.Enabled = setting;
            this.ButtonChangeNetworkSettings.Enabled = setting;
        }

        private void ScannerSettings_MouseEnter(object sender, EventArgs e)
        {
            // The panel takes focus when the pointer enters it, without needing a click.
            Focus();
        }
    }
}
