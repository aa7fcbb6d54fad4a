/*
 * Stand-in for outside code that can't be had: the IPG laser discovery control. Written only from
 * the callers in this repo. It lists the scanners that ScanPackLib reports (polled once a second),
 * and its Lock and Unlock buttons lock and unlock the selected scanner through ScanPackLib. The
 * public Select, Lock, Unlock and RefreshLockState methods do what the list and buttons do, so
 * the control can also be driven from code.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ScanPackHelper;

namespace IpgLaserDiscoveryControl
{
    /// <summary>
    /// The control's own copy of the ScanPack error codes; the values match SPK_RC.
    /// </summary>
    public enum ScanPackErrorCode
    {
        SPK_RC_FAIL = (int)SPK_RC.SPK_RC_FAIL,
        SPK_RC_SYNC_DOMAIN_NOT_FOUND = (int)SPK_RC.SPK_RC_SYNC_DOMAIN_NOT_FOUND,
        SPK_RC_SYNC_DOMAIN_HANDLE_NOT_FOUND = (int)SPK_RC.SPK_RC_SYNC_DOMAIN_HANDLE_NOT_FOUND,
        SPK_RC_LOCKING_UNSUPPORTED_OPERATION = (int)SPK_RC.SPK_RC_LOCKING_UNSUPPORTED_OPERATION,
        SPK_RC_FILE_NOT_FOUND = (int)SPK_RC.SPK_RC_FILE_NOT_FOUND,
        SPK_RC_SFTP_INIT_ERROR = (int)SPK_RC.SPK_RC_SFTP_INIT_ERROR
    }

    public class ScannerParticularities
    {
        public ScannerParticularities(bool? isScannerEmulator)
        {
            IsScannerEmulator = isScannerEmulator;
        }

        /// <summary>
        /// Null when the execution environment could not be read.
        /// </summary>
        public bool? IsScannerEmulator { get; private set; }
    }

    public class IpgScannerSelectedEventArgs : EventArgs
    {
        public IpgScannerSelectedEventArgs(string scannerName, ScannerParticularities particularities)
        {
            ScannerName = scannerName;
            Particularities = particularities;
        }

        public string ScannerName { get; private set; }
        public ScannerParticularities Particularities { get; private set; }
    }

    public class IpgScannerLockedEventArgs : EventArgs
    {
        public IpgScannerLockedEventArgs(string scannerName, uint syncDomainHandle, ScanPackLib.SyncDomainInformation scannerInfo)
        {
            ScannerName = scannerName;
            SyncDomainHandle = syncDomainHandle;
            ScannerInfo = scannerInfo;
        }

        public string ScannerName { get; private set; }
        public uint SyncDomainHandle { get; private set; }
        public ScanPackLib.SyncDomainInformation ScannerInfo { get; private set; }
    }

    public class IpgScannerScanPackErrorEventArgs : EventArgs
    {
        public IpgScannerScanPackErrorEventArgs(string scannerName, ScanPackErrorCode scanPackError)
        {
            ScannerName = scannerName;
            ScanPackError = scanPackError;
        }

        public string ScannerName { get; private set; }
        public ScanPackErrorCode ScanPackError { get; private set; }
    }

    public class LaserDiscoveryCtrl : UserControl
    {
        public event EventHandler IpgScannerSelected;
        public event EventHandler IpgScannerLocked;
        public event EventHandler IpgScannerUnLocked;
        public event EventHandler ScanPackError;

        private ListBox listBoxScanners;
        private Panel panelButtons;
        private Button buttonLock;
        private Button buttonUnlock;
        private Timer timerRefresh;

        /// <summary>
        /// Availability of each listed scanner, as last reported by ScanPackLib.
        /// </summary>
        private Dictionary<string, bool> available = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
        private string lockedName = "";
        private uint lockedHandle;
        private bool updating;

        public LaserDiscoveryCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The selected scanner name, or null.
        /// </summary>
        private string SelectedName
        {
            get { return listBoxScanners.SelectedItem as string; }
        }

        /// <summary>
        /// Selects a listed scanner (ignoring case) and raises IpgScannerSelected. An unknown name
        /// raises ScanPackError and gives false.
        /// </summary>
        public bool Select(string scannerName)
        {
            string name = FindListed(scannerName);
            if (name == null)
            {
                RefreshLockState();
                name = FindListed(scannerName);
            }
            if (name == null)
            {
                FireScanPackError(scannerName, SPK_RC.SPK_RC_SYNC_DOMAIN_NOT_FOUND);
                return false;
            }

            updating = true;
            listBoxScanners.SelectedItem = name;
            updating = false;
            UpdateButtons();

            bool? isEmulator = null;
            uint handle = 0;
            ScanPackLib.ClExecutionEnvironment_t environment = ScanPackLib.ClExecutionEnvironment_t.SDOMAIN_RUNNING_ON_SCANNER;
            if (ScanPackLib.spk_get_sync_domain(name, ref handle) == 0 && ScanPackLib.spk_get_execution_environment(handle, ref environment) == 0)
                isEmulator = environment == ScanPackLib.ClExecutionEnvironment_t.SDOMAIN_RUNNING_ON_EMULATOR;

            IpgScannerSelected?.Invoke(this, new IpgScannerSelectedEventArgs(name, new ScannerParticularities(isEmulator)));
            return true;
        }

        /// <summary>
        /// Locks the selected scanner and raises IpgScannerLocked. Only one scanner is held at a
        /// time; a ScanPack failure raises ScanPackError and gives false.
        /// </summary>
        public bool Lock()
        {
            string name = SelectedName;
            if (name == null || lockedName != "")
                return lockedName != "" && string.Equals(lockedName, name, StringComparison.OrdinalIgnoreCase);

            uint handle = 0;
            int rc = ScanPackLib.spk_get_sync_domain(name, ref handle);
            if (rc == 0)
                rc = ScanPackLib.spk_lock_sync_domain(handle);
            ScanPackLib.SyncDomainInformation info = new ScanPackLib.SyncDomainInformation();
            if (rc == 0)
                rc = ScanPackLib.spk_get_sync_domain_info(handle, ref info);
            if (rc != 0)
            {
                FireScanPackError(name, (SPK_RC)rc);
                RefreshLockState();
                return false;
            }

            lockedName = name;
            lockedHandle = handle;
            RefreshLockState();
            IpgScannerLocked?.Invoke(this, new IpgScannerLockedEventArgs(name, handle, info));
            return true;
        }

        /// <summary>
        /// Unlocks the scanner this control locked and raises IpgScannerUnLocked. A ScanPack
        /// failure raises ScanPackError and gives false.
        /// </summary>
        public bool Unlock()
        {
            if (lockedName == "")
                return false;

            string name = lockedName;
            int rc = ScanPackLib.spk_unlock_sync_domain(lockedHandle);
            if (rc != 0)
            {
                if (rc == (int)SPK_RC.SPK_RC_SYNC_DOMAIN_HANDLE_NOT_FOUND)
                    lockedName = "";
                FireScanPackError(name, (SPK_RC)rc);
                RefreshLockState();
                return false;
            }

            lockedName = "";
            RefreshLockState();
            IpgScannerUnLocked?.Invoke(this, EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// Reads the scanner list again and updates the list and buttons. When the held scanner has
        /// gone, ScanPackError is raised with the handle-not-found code; when it was unlocked
        /// outside this control, IpgScannerUnLocked is raised.
        /// </summary>
        public void RefreshLockState()
        {
            if (updating)
                return;

            ScanPackLib.SyncDomainNamesBag bag = new ScanPackLib.SyncDomainNamesBag();
            uint count = 0;
            if (ScanPackLib.spk_get_sync_domain_names(ref bag, 256, ref count) != 0)
                return;

            available.Clear();
            for (int i = 0; i < count; i++)
                available[bag.sdn[i].name] = bag.sdn[i].ConnectionStatus == (uint)CONNECTION_STATUS.KN_AVAILABLE;

            updating = true;
            try
            {
                string selected = SelectedName;
                List<string> names = bag.sdn.Take((int)count).Select(s => s.name).ToList();
                if (!names.SequenceEqual(listBoxScanners.Items.Cast<string>()))
                {
                    listBoxScanners.Items.Clear();
                    listBoxScanners.Items.AddRange(names.ToArray());
                    if (selected != null && names.Contains(selected))
                        listBoxScanners.SelectedItem = selected;
                }
                listBoxScanners.Refresh();
            }
            finally
            {
                updating = false;
            }

            if (lockedName != "" && !ScanPackLib.IsLockedByMe(lockedHandle))
            {
                string name = lockedName;
                ScanPackLib.MessageBag owner = new ScanPackLib.MessageBag();
                bool gone = ScanPackLib.spk_get_lock_owner(lockedHandle, ref owner, 100) == (int)SPK_RC.SPK_RC_SYNC_DOMAIN_HANDLE_NOT_FOUND;
                lockedName = "";
                if (gone)
                    FireScanPackError(name, SPK_RC.SPK_RC_SYNC_DOMAIN_HANDLE_NOT_FOUND);
                else
                    IpgScannerUnLocked?.Invoke(this, EventArgs.Empty);
            }

            UpdateButtons();
        }

        #region Helpers
        private string FindListed(string scannerName)
        {
            return listBoxScanners.Items.Cast<string>().FirstOrDefault(n => string.Equals(n, scannerName, StringComparison.OrdinalIgnoreCase));
        }

        private void UpdateButtons()
        {
            string name = SelectedName;
            buttonLock.Enabled = name != null && lockedName == "";
            buttonUnlock.Enabled = lockedName != "";
        }

        private void FireScanPackError(string scannerName, SPK_RC rc)
        {
            ScanPackError?.Invoke(this, new IpgScannerScanPackErrorEventArgs(scannerName, (ScanPackErrorCode)(int)rc));
        }
        #endregion

        #region Event handlers
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            RefreshLockState();
            timerRefresh.Start();
        }

        private void listBoxScanners_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!updating && SelectedName != null)
                Select(SelectedName);
        }

        /// <summary>
        /// Shows the status after each name; the items themselves stay plain names.
        /// </summary>
        private void listBoxScanners_Format(object sender, ListControlConvertEventArgs e)
        {
            string name = e.ListItem as string;
            bool free;
            if (name == null || !available.TryGetValue(name, out free))
                return;
            if (string.Equals(name, lockedName, StringComparison.OrdinalIgnoreCase))
                e.Value = name + "  (locked)";
            else if (!free)
                e.Value = name + "  (busy)";
        }

        private void buttonLock_Click(object sender, EventArgs e)
        {
            Lock();
        }

        private void buttonUnlock_Click(object sender, EventArgs e)
        {
            Unlock();
        }

        private void timerRefresh_Tick(object sender, EventArgs e)
        {
            RefreshLockState();
        }
        #endregion

        #region Component Designer generated code
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.listBoxScanners = new ListBox();
            this.panelButtons = new Panel();
            this.buttonLock = new Button();
            this.buttonUnlock = new Button();
            this.timerRefresh = new Timer(this.components);
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // listBoxScanners
            // 
            this.listBoxScanners.Dock = DockStyle.Fill;
            this.listBoxScanners.FormattingEnabled = true;
            this.listBoxScanners.IntegralHeight = false;
            this.listBoxScanners.Name = "listBoxScanners";
            this.listBoxScanners.TabIndex = 0;
            this.listBoxScanners.SelectedIndexChanged += new EventHandler(this.listBoxScanners_SelectedIndexChanged);
            this.listBoxScanners.Format += new ListControlConvertEventHandler(this.listBoxScanners_Format);
            // 
            // buttonLock
            // 
            this.buttonLock.Dock = DockStyle.Left;
            this.buttonLock.Enabled = false;
            this.buttonLock.Name = "buttonLock";
            this.buttonLock.Size = new Size(75, 26);
            this.buttonLock.TabIndex = 1;
            this.buttonLock.Text = "Lock";
            this.buttonLock.Click += new EventHandler(this.buttonLock_Click);
            // 
            // buttonUnlock
            // 
            this.buttonUnlock.Dock = DockStyle.Right;
            this.buttonUnlock.Enabled = false;
            this.buttonUnlock.Name = "buttonUnlock";
            this.buttonUnlock.Size = new Size(75, 26);
            this.buttonUnlock.TabIndex = 2;
            this.buttonUnlock.Text = "Unlock";
            this.buttonUnlock.Click += new EventHandler(this.buttonUnlock_Click);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonLock);
            this.panelButtons.Controls.Add(this.buttonUnlock);
            this.panelButtons.Dock = DockStyle.Bottom;
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new Size(221, 26);
            // 
            // timerRefresh
            // 
            this.timerRefresh.Interval = 1000;
            this.timerRefresh.Tick += new EventHandler(this.timerRefresh_Tick);
            // 
            // LaserDiscoveryCtrl
            // 
            this.Controls.Add(this.listBoxScanners);
            this.Controls.Add(this.panelButtons);
            this.Name = "LaserDiscoveryCtrl";
            this.Size = new Size(221, 234);
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
