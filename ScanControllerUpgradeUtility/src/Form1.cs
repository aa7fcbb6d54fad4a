/*
 * Serves as the main window, with each pane shown as an MDI child of it. It keeps the selected
 * scanner's name, handle, info and lock flag, which the panes read and set through SetScannerInfo
 * and the lock and unlock methods. Lock changes enable or disable the scanner-bound controls in
 * the other panes, and ScanPack calls here all use ScannerHandle. The library is started in the
 * constructor before any pane is built. On close, the lock is released first and the library is
 * shut down after.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using ScanPackHelper;
using ThreeDScanning;

namespace ScanControllerUpgradeUtility
{
    public enum ControllerExecutionEnvironmentIs
    {
        Unknown,
        Hardware,
        Emulator
    }

    /// <summary>
    /// The main window: an MDI container showing each pane as an MDI child, holding the selected
    /// scanner's state that the panes read and set.
    /// </summary>
    public class Form1 : Form
    {
        public enum EdControl
        {
            ENABLE,
            DISABLE
        }

        /// <summary>
        /// Looked for directly in the folder named by the SPK_DATA_DIR environment variable.
        /// </summary>
        public const string FirmwareBundleVersionsFileName = "FirmwareBundleVersions.xml";

        public ScanControllers ScanControllers;
        public Log EventsLogBox;
        public ScannerFiles ScannerFiles;
        public ScannerSettings ScannerSettings;
        public BridgeWaitEvent BridgeWaitEvent;
        public JobControl JobControl;
        public Button ButtonShowVersionInformation;
        public TextBox textBoxScannerStatus;

        /// <summary>
        /// These four properties are replaced together by SetScannerInfo; ScannerIsLocked is also
        /// flipped by ScannerHasBeenLocked and ScannerHasBeenUnlocked.
        /// </summary>
        public string ScannerName { get; private set; }
        public uint ScannerHandle { get; private set; }
        public ScanPackLib.SyncDomainInformation ScannerInfo { get; private set; }
        public bool ScannerIsLocked { get; private set; }
        public ControllerExecutionEnvironmentIs ScannerFetchedSyncDomainDetails_EmulatorCached { get; set; }
        public bool ScannerResponseFlag { get; set; }
        /// <summary>
        /// Getter-only with an initialiser, so it is true for the whole life of the form.
        /// </summary>
        public bool ScanPackSupportsListAndRemove { get; } = true;
        public bool ScannerSupportsSftp { get; set; }
        /// <summary>
        /// Set by the JobControl Start and Stop buttons.
        /// </summary>
        public bool _monitor_job_status;
        /// <summary>
        /// Starts empty and is replaced as a whole on each successful read of the versions file, so
        /// the version button lists nothing until a file has been read.
        /// </summary>
        public List<ControllerVersionsInfo> ControllerVersions = new List<ControllerVersionsInfo>();
        /// <summary>
        /// Last-write time (UTC) of the versions file when it was last read; it starts at
        /// DateTime.MinValue, so the first existing file is always read.
        /// </summary>
        private DateTime firmwareBundleVersionsFileTime;

        public Form1()
        {
            Text = "Scan Controller Upgrade Utility";
            IsMdiContainer = true;
            Size = new System.Drawing.Size(1200, 800);
            WindowState = FormWindowState.Maximized;
            ButtonShowVersionInformation = new Button { Text = "Version information", Dock = DockStyle.Left, AutoSize = true, Enabled = false };
            ButtonShowVersionInformation.Click += ButtonShowVersionInformation_Click;
            textBoxScannerStatus = new TextBox { ReadOnly = true, Dock = DockStyle.Fill };
            // Docking follows the reverse of the order in which controls were added, so the
            // button, added last, takes the left edge first and the Fill text box gets the rest.
            Panel top = new Panel { Dock = DockStyle.Top, Height = 28 };
            top.Controls.Add(textBoxScannerStatus);
            top.Controls.Add(ButtonShowVersionInformation);
            Controls.Add(top);

            // The ScanPack library is initialised before the panes are constructed and stays open
            // until spk_close in OnFormClosed.
            ScanPackLib.InitLaserLIB();
            EventsLogBox = new Log();
            ScanControllers = new ScanControllers(this);
            ScannerFiles = new ScannerFiles(this);
            ScannerSettings = new ScannerSettings(this);
            BridgeWaitEvent = new BridgeWaitEvent();
            JobControl = new JobControl(this);
            // Runs only once every pane, including JobControl, has been constructed.
            ScanControllers.prepareLaserDiscoveryControl();
            EventsLogBox.localize(null);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The panes become MDI children only here, once the parent window is being loaded, and
            // are then tiled side by side.
            foreach (Form pane in new Form[] { ScanControllers, EventsLogBox, ScannerFiles, ScannerSettings, JobControl, BridgeWaitEvent })
            {
                pane.MdiParent = this;
                pane.Show();
            }
            LayoutMdi(MdiLayout.TileVertical);
            // The form starts in the unlocked state: scanner-bound controls and both job buttons
            // are disabled until a scanner is locked.
            ScannerHasBeenUnlocked();
            buttonStartEnable(false);
            buttonStopEnable(false);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The lock must be released while the library is still open, so spk_close comes after
            // it.
            UnlockAndCloseSyncDomain();
            ScanPackLib.spk_close();
            base.OnFormClosed(e);
        }

        public void LogMsg(Log target, string msg, EventsMsgType msgType)
        {
            target.display(msg, msgType);
        }

        /// <summary>
        /// Logs the message as an error, then shows a modal box that blocks until it is dismissed.
        /// </summary>
        public void Error(string msg)
        {
            LogMsg(EventsLogBox, msg, EventsMsgType.ERROR);
            MessageBox.Show(msg, Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Calling this overload also clears ScannerIsLocked, since locked is passed as false.
        /// </summary>
        public void SetScannerInfo(string name, uint handle, ScanPackLib.SyncDomainInformation info)
        {
            SetScannerInfo(name, handle, info, false);
        }

        /// <summary>
        /// Only stores the values; enabling the controls that depend on the lock is left to
        /// ScannerHasBeenLocked.
        /// </summary>
        public void SetScannerInfo(string name, uint handle, ScanPackLib.SyncDomainInformation info, bool locked)
        {
            ScannerName = name;
            ScannerHandle = handle;
            ScannerInfo = info;
            ScannerIsLocked = locked;
        }

        public void SetTextBoxScannerStatus(string status)
        {
            textBoxScannerStatus.Text = status;
        }

        public void buttonStartEnable(bool enable)
        {
            JobControl.buttonStart.Enabled = enable;
        }

        public void buttonStopEnable(bool enable)
        {
            JobControl.buttonStop.Enabled = enable;
        }

        /// <summary>
        /// Sets the flag, enables the upgrade, file and network controls, then reloads the
        /// scanner's configuration file list.
        /// </summary>
        public void ScannerHasBeenLocked()
        {
            ScannerIsLocked = true;
            ScannerUpgradeControls(EdControl.ENABLE);
            ScannerFileControls(EdControl.ENABLE);
            NetworkSettingsControls(EdControl.ENABLE);
            ScannerFiles.RefreshCurrentConfigurationFileList();
        }

        /// <summary>
        /// The reverse of ScannerHasBeenLocked, but no list is refreshed; it is also called from
        /// OnLoad to set the starting state.
        /// </summary>
        public void ScannerHasBeenUnlocked()
        {
            ScannerIsLocked = false;
            ScannerUpgradeControls(EdControl.DISABLE);
            ScannerFileControls(EdControl.DISABLE);
            NetworkSettingsControls(EdControl.DISABLE);
        }

        /// <summary>
        /// ENABLE maps to Enabled = true, and any other value maps to false; the next helpers do
        /// the same.
        /// </summary>
        public void ScannerUpgradeControls(EdControl ed)
        {
            ScannerFiles.buttonRestoreAllFiles.Enabled = ed == EdControl.ENABLE;
            ScannerFiles.ButtonInstallConfigurationFiles.Enabled = ed == EdControl.ENABLE;
        }

        public void ScannerFileControls(EdControl ed)
        {
            ScannerFiles.ButtonDeleteSelectedFiles.Enabled = ed == EdControl.ENABLE;
            ScannerFiles.ListBoxScannerFiles.Enabled = ed == EdControl.ENABLE;
        }

        public void NetworkSettingsControls(EdControl ed)
        {
            ScannerSettings.EnableIPChange(ed == EdControl.ENABLE);
            ScannerSettings.buttonChangeScannerName.Enabled = ed == EdControl.ENABLE;
        }

        public void JobControls(EdControl ed)
        {
            JobControl.Enabled = ed == EdControl.ENABLE;
        }

        public void ProbeControls(EdControl ed)
        {
            BridgeWaitEvent.Enabled = ed == EdControl.ENABLE;
        }

        public void NetworkSettingsClear()
        {
            ScannerSettings.clearIPAndNetMask();
            ScannerSettings.clearCurrentIP();
        }

        /// <summary>
        /// Path.GetExtension keeps the leading dot, so the list must hold entries like ".xml"; case
        /// is ignored, so {".XML"} accepts "a.xml", and a file with no extension gives "", which
        /// matches only if "" is listed.
        /// </summary>
        public bool validFileType(string[] extensions, string file)
        {
            return extensions.Contains(Path.GetExtension(file), StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// For example, "ScanPack call failed on S1: SPK_RC_FAIL"; an rc with no enum name prints
        /// as its number.
        /// </summary>
        public string ScanPackFailedMessage(SPK_RC rc)
        {
            return string.Format("ScanPack call failed on {0}: {1}", ScannerName, rc);
        }

        /// <summary>
        /// Releases the lock that this program holds on the selected scanner, if any.
        /// </summary>
        public void UnlockAndCloseSyncDomain()
        {
            // Does nothing when no lock is held. A failed unlock is only logged, and the form is
            // still switched to the unlocked state.
            if (ScannerIsLocked)
            {
                SPK_RC rc = (SPK_RC)ScanPackLib.spk_unlock_sync_domain(ScannerHandle);
                if (rc != SPK_RC.SPK_RC_OK)
                    LogMsg(EventsLogBox, ScanPackFailedMessage(rc), EventsMsgType.error);
                ScannerHasBeenUnlocked();
            }
        }

        public bool CopyFileToScanner(string scannerName, string file, string fromDir, string toPath)
        {
            // PUT sends file from the local fromDir to toPath on the scanner; both outcomes are
            // logged, and the result is true only for SPK_RC_OK.
            SPK_RC rc = (SPK_RC)ScanPackLib.spk_copy_file(ScannerHandle, file, fromDir, toPath, CopyDirection.PUT);
            if (rc == SPK_RC.SPK_RC_OK)
                LogMsg(EventsLogBox, string.Format(Properties.Resources.TransferFileSuccess, file), EventsMsgType.highlight);
            else
                LogMsg(EventsLogBox, string.Format(Properties.Resources.TransferFileFail, file) + " " + ScanPackFailedMessage(rc), EventsMsgType.error);
            return rc == SPK_RC.SPK_RC_OK;
        }

        /// <summary>
        /// Copies every scanner file into a new backup folder under SPK_DATA_DIR\scanner name and
        /// returns that folder in directoryName.
        /// </summary>
        public void BackupScannerFiles(ref string directoryName)
        {
            // The folder name gets a timestamp down to milliseconds, so two backups taken in the
            // same second still get separate folders; an unset SPK_DATA_DIR concatenates as empty,
            // giving a path that starts at "\".
            directoryName = Path.Combine(Environment.GetEnvironmentVariable("SPK_DATA_DIR") + @"\" + ScannerName, "backup" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff"));
            // Creates any missing parent folders as well.
            Directory.CreateDirectory(directoryName);
            LogMsg(EventsLogBox, string.Format("\nBacking up scanner files to local folder:\n{0} ...", directoryName), EventsMsgType.highlight);
            ScanPackLib.ScannerFileBag fileBag = new ScanPackLib.ScannerFileBag();
            uint numFiles = 0;
            // Asks for at most 100 entries; numFiles receives how many were filled in.
            SPK_RC rc = (SPK_RC)ScanPackLib.spk_scanner_file_list(ScannerHandle, ref fileBag, 100, ref numFiles);
            // On failure the new folder stays empty, directoryName is still returned, and "done"
            // is not logged.
            if (rc != SPK_RC.SPK_RC_OK)
            {
                Error(ScanPackFailedMessage(rc));
                return;
            }
            for (int ctr = 0; ctr < numFiles; ctr++)
            {
                string name = fileBag.scanner_file[ctr].name;
                // GET copies each file from the scanner's home path into the backup folder; a
                // failed file is logged and the loop goes on to the next.
                rc = (SPK_RC)ScanPackLib.spk_copy_file(ScannerHandle, name, ScannerInfo.m_LaserPathHome, directoryName, CopyDirection.GET);
                if (rc != SPK_RC.SPK_RC_OK)
                    LogMsg(EventsLogBox, string.Format(Properties.Resources.TransferFileFail, name), EventsMsgType.error);
            }
            LogMsg(EventsLogBox, "done", EventsMsgType.highlight);
        }

        /// <summary>
        /// Reads the firmware bundle versions file under SPK_DATA_DIR again when it has changed
        /// since it was last read.
        /// </summary>
        public void CheckForAndUpdateFirmwareBundleVersionFilesIfNeeded()
        {
            string path = Environment.GetEnvironmentVariable("SPK_DATA_DIR") + @"\" + FirmwareBundleVersionsFileName;
            try
            {
                // Returns with the current list kept when the file is missing or its write time
                // equals the one recorded at the last read.
                if (!File.Exists(path) || File.GetLastWriteTimeUtc(path) == firmwareBundleVersionsFileTime)
                    return;
                using (FileStream stream = File.OpenRead(path))
                {
                    // If deserialising throws, the list and the recorded time are both left
                    // unchanged, so the next call tries the file again.
                    ControllerVersions = (List<ControllerVersionsInfo>)new XmlSerializer(typeof(List<ControllerVersionsInfo>)).Deserialize(stream);
                }
                // The time is recorded only after a successful read.
                firmwareBundleVersionsFileTime = File.GetLastWriteTimeUtc(path);
                LogMsg(EventsLogBox, string.Format("Firmware bundle versions read from {0}", path), EventsMsgType.Info);
            }
            catch (Exception ex)
            {
                // Any exception from the file or serializer is logged, not rethrown.
                LogMsg(EventsLogBox, string.Format(Properties.Resources.Exception, ex.Message), EventsMsgType.error);
            }
        }

        private void ButtonShowVersionInformation_Click(object sender, EventArgs e)
        {
            // The file is checked again on every click, so edits to it show without a restart.
            CheckForAndUpdateFirmwareBundleVersionFilesIfNeeded();
            LogMsg(EventsLogBox, "\nController version information:", EventsMsgType.Title);
            foreach (ControllerVersionsInfo info in ControllerVersions)
            {
                LogMsg(EventsLogBox, string.Format("{0}  {1}  {2}", info.Description, info.PartNumber, info.Version), EventsMsgType.Info);
            }
        }
    }
}
