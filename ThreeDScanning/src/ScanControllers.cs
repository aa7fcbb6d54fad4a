/*
 * Shows the laser scanners reported by ScanPackLib in a grid and lets the operator lock or unlock
 * one of them. Init starts the library, fills a byte-image table bound to the grid, and registers
 * a thread-pool wait that fires every second until a shared AutoResetEvent is set. Each tick
 * marshals onto the UI thread, adds, updates or removes rows, and requeues a lost scanner's
 * connection once it is reported available again. DeviceLockedByMe, DeviceWasLockedByMe and
 * bConnecting are shared between the UI thread, the monitor and Connect, which runs on a pool
 * thread. Results reach the host only through the log, connection-status and scanner-info events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ScanPackHelper;

namespace ThreeDScanning
{
    public class ScanControllers : UserControl
    {  
        /// <summary>
        /// Guards InitLaserLIB so the native library is started once per control instance, even if
        /// Init is called again.
        /// </summary>
        private bool LaserLibInitialized = false;

        /// <summary>
        /// One row per scanner, keyed on Name, with the images stored as byte arrays; it is created
        /// in Init and is null before that.
        /// </summary>
        private DataTable Scanners_Table;

        /// <summary>
        /// Icon resources converted once in Init, because the image columns of the table are typed
        /// byte[].
        /// </summary>
        private byte[] imgAvail, imgBusy, imgBusyByOther, imgLock, imgLockDisable, imgUnlock, imgUnlockDisable, imgUnlockNotAllowed;

        #region Events
        public event LogEventHandler LogEvent;
        public event ConnectionStatusChangedHandler ConnectionStatusChanged;

        public event ScanControllerInfoHandler ScanControllerInfo;
        #endregion

        #region Properties

        /// <summary>
        /// The assigned value is not read; any assignment sets the stop event.
        /// </summary>
        public bool StopMonitoring
        {
            set
            {
                StartStopIpgLasersDiscoveryMonitor(false);
            }
        }

        public uint ScannerHandle { get; set; }

        /// <summary>
        /// Updates only the row of the scanner this station holds; the name comparison ignores
        /// case. With no scanner held, DeviceLockedByMe is "" and no row changes. The stored flag
        /// is also read by CheckLockState and by the Unlock click.
        /// </summary>
        public bool UnlockAllowed
        {
            set
            {
                unlockAllowed = value;
                foreach (DataRow r in Scanners_Table.Rows)
                    if (r["Name"].ToString().ToLower() == DeviceLockedByMe.ToLower())
                        if (value) r["UnlockButton"] = imgUnlock;
                        else r["UnlockButton"] = imgUnlockNotAllowed;

                // Commits the image edits so the monitor's own change check in its finally block
                // starts from an unchanged table.
                Scanners_Table.AcceptChanges();
            }
        }

        public string ConnectedScannerName { get { return DeviceLockedByMe; } }

        /// <summary>
        /// Returns a snapshot sorted by name, mapping each name to its lowercased status text.
        /// Names are the table's primary key, so Add never meets a duplicate.
        /// </summary>
        public SortedDictionary<string, string> ScannersList
        {
            get
            {
                SortedDictionary<string, string> dic = new SortedDictionary<string, string>();
                foreach (DataRow r in Scanners_Table.Rows)
                    dic.Add(r["Name"].ToString(), r["Status"].ToString());
                return dic;
            }
        }
        #endregion

        #region Constructor
        public ScanControllers()
        {
            // DoubleBuffered is not public on DataGridView, so reflection sets it to reduce
            // flicker during the once-a-second refresh.
            InitializeComponent();
            // Using reflection to set DoubleBuffered
            typeof(DataGridView).InvokeMember("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.SetProperty, null, dgvScanners, new object[] { true });
            unlockAllowed = true;
        }

        /// <summary>
        /// Returns false only when the native library fails to start. A stopped discovery service
        /// is logged but does not stop initialisation.
        /// </summary>
        public bool Init()
        {
            #region Check Ipg Scanners DiscoveryService (Bonjour)
            try
            {
                // The ServiceController constructor and Status throw when the service is not
                // installed; the catch turns that into a warning.
                using (ServiceController ipgScannersDiscoveryService = new ServiceController(BonjourServiceName))
                {
                    if (ipgScannersDiscoveryService.Status != ServiceControllerStatus.Running)
                    {
                        FireLogEvent(this, new LogEventArgs(string.Format("Ipg scanners discovery service '{0}' is not running!", BonjourServiceName), EventsMsgType.Fatal));
                        FireLogEvent(this, new LogEventArgs(string.Format("Please restart '{0}' using 'Administrative tools'.\r\n", BonjourServiceName), EventsMsgType.Info));
                    }
                }
            }
            catch (Exception ex) { FireLogEvent(this, new LogEventArgs(string.Format("Error while checking Ipg scanners discovery service status {0} ...", ex.Message), EventsMsgType.Warning)); }
            #endregion

            #region Init ScanPack
            if (!InitLaserLIB()) return false;
            #endregion


            // Clears the selection so the first monitor ticks do not try to reselect or reconnect
            // a stale name.
            scannerNameSelected = string.Empty;

            #region SyncDomain Scanners List(dgvScanners)
            // Install the Images
            imgAvail        = ImageToByteArray(SyncDomainControl.Properties.Resources.Unlocked);
            imgBusy         = ImageToByteArray(SyncDomainControl.Properties.Resources.Locked);
            imgBusyByOther  = ImageToByteArray(SyncDomainControl.Properties.Resources.LockedByOther);

            imgLock             = ImageToByteArray(SyncDomainControl.Properties.Resources.Lock);
            imgLockDisable      = ImageToByteArray(SyncDomainControl.Properties.Resources.LockDisabled);
            imgUnlock           = ImageToByteArray(SyncDomainControl.Properties.Resources.Unlock);
            imgUnlockDisable    = ImageToByteArray(SyncDomainControl.Properties.Resources.UnlockDisabled);
            imgUnlockNotAllowed = ImageToByteArray(SyncDomainControl.Properties.Resources.UnlockNotAllowed);


            // Create the Scanners List Table
            if (Scanners_Table == null) Scanners_Table = CreateScannersTable();

            // Bind the datasource
            dgvScanners.DataSource = Scanners_Table;
            // The raw status text and the info text are kept in the table but hidden; Info is
            // shown as the Name cell's tooltip instead.
            if (dgvScanners.Columns["Status"] != null) dgvScanners.Columns["Status"].Visible = false;
            if (dgvScanners.Columns["StatusImage"] != null) dgvScanners.Columns["StatusImage"].HeaderText = "Status";
            if (dgvScanners.Columns["UnlockButton"] != null) dgvScanners.Columns["UnlockButton"].HeaderText = "Unlock";
            if (dgvScanners.Columns["LockButton"] != null) dgvScanners.Columns["LockButton"].HeaderText = "Lock";
            if (dgvScanners.Columns["Info"] != null) dgvScanners.Columns["Info"].Visible = false;

            dgvScanners.RowsDefaultCellStyle.BackColor = Color.White;
            dgvScanners.AlternatingRowsDefaultCellStyle.BackColor = Color.WhiteSmoke;

            // The click handler is attached here rather than in InitializeComponent, so button
            // clicks are handled only after the table and images exist.
            dgvScanners.CellContentClick += new DataGridViewCellEventHandler(dgvScanners_CellContentClick);
            #endregion

            // Start IpgDiscoveryMonitor
            StartStopIpgLasersDiscoveryMonitor(true);

            // Set focus
            dgvScanners.Focus();

            return true;
        }

        /// <summary>
        /// Stops the monitor before closing the library so no tick calls into ScanPackLib after
        /// spk_close. A failed close shows an error box and returns false.
        /// </summary>
        public bool Close()
        {
            bool bDisconnected = false;

            try
            {
                StartStopIpgLasersDiscoveryMonitor(false);
            }
            catch { }

            try
            {
                SPK_RC rc = (SPK_RC)ScanPackLib.spk_close();
                if (rc != SPK_RC.SCANPACK_SUCCESS)
                {
                    Error("ScanPackLib.spk_close");
                    return false;
                }
                bDisconnected = true;
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }

            return bDisconnected;
        }

        #endregion

        #region Events Handlers

        /// <summary>
        /// Filters the bound view on a substring of the name. For example, "a%b" becomes "Name LIKE
        /// '%a[%]b%'". A null or empty filter formats as "Name LIKE '%%'", which matches every row.
        /// </summary>
        public void FilterScanners(string filter)
        {
            Scanners_Table.DefaultView.RowFilter = string.Format("Name LIKE '%{0}%'", EscapeLikeValue(filter));
        }

        /// <summary>
        /// The monitor is stopped while the click is handled and restarted at the end, so a tick
        /// cannot rebuild rows while the handler reads them.
        /// </summary>
        private void dgvScanners_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            StartStopIpgLasersDiscoveryMonitor(false);

            if (e.RowIndex >= 0)
            {
                // Remembered so the monitor can reselect this row after each refresh.
                scannerNameSelected = dgvScanners.Rows[e.RowIndex].Cells["Name"].Value.ToString();

                string column = dgvScanners.Columns[e.ColumnIndex].Name;

                #region Lock button
                if          (column == "LockButton")
                {
                    // A lock is tried only when this station holds no scanner. Connect runs on a
                    // pool thread so the UI is not blocked while the library locks the scanner.
                    if (DeviceLockedByMe == "")
                        try
                        {
                            ThreadPool.QueueUserWorkItem(new WaitCallback(Connect), scannerNameSelected);
                        }
                        catch (Exception exc)
                        {
                            FireLogEvent(this, new LogEventArgs("Exception getting scanner info... " + exc.Message, EventsMsgType.Warning));
                        }
                }
                #endregion
                #region Unlock button
                else if     (column == "UnlockButton")
                {
                    // Unlock acts only on the row this station holds, compared ignoring case. It
                    // also requires unlockAllowed and that no Connect is in progress.
                    if (DeviceLockedByMe.ToLower() == scannerNameSelected.ToLower())
                        try
                        {
                            if (unlockAllowed)
                                if (!bConnecting && DisconnectAndCloseSyncDomain(scannerNameSelected))
                                {
                                    FireConnectionStatusChanged(this, new ConnectionStatusChangedArgs(false, ""));
                                    DeviceLockedByMe = "";
                                }
                        }
                        catch (Exception exc)
                        {
                            FireLogEvent(this, new LogEventArgs("Exception disconnecting the scanner... " + exc.Message, EventsMsgType.Warning));
                        }
                }
                #endregion
                #region Name cell
                else if     (column == "Name")
                {
                    // Stores the details text in the Info column, which CellFormatting copies into
                    // the Name cell's tooltip. When the handle lookup fails, the text becomes "".
                    string scanner_name = dgvScanners.Rows[e.RowIndex].Cells["Name"].Value.ToString();
                    DataRow dr = Scanners_Table.Rows.Find(scanner_name);
                    dr["Info"] = GetScanControllerInfo(scanner_name, ref dr);
                }                
                #endregion
            }

            StartStopIpgLasersDiscoveryMonitor(true);
        }

        /// <summary>
        /// Runs after each rebind: the Name column fills the remaining width, and the status
        /// columns size to their visible cells.
        /// </summary>
        private void dgvScanners_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            dgvScanners.Columns["Status"].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            dgvScanners.Columns["StatusImage"].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            dgvScanners.Columns["Name"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }

        #endregion

        #region Connect/Disconnect methods
        /// <summary>
        /// Looks up the handle by name and then unlocks it. A failure at either step logs two
        /// warnings and returns false, and the caller then keeps DeviceLockedByMe unchanged.
        /// </summary>
        private bool DisconnectAndCloseSyncDomain(string _name)
        {
            uint tmphandle = 0;
            SPK_RC rc;

            // Get handle
            rc = (SPK_RC)ScanPackLib.spk_get_sync_domain(_name, ref tmphandle);
            if (rc != SPK_RC.SCANPACK_SUCCESS)
            {
                FireLogEvent(this, new LogEventArgs(string.Format("Error aquiring sync domain... {0}", _name), EventsMsgType.Warning));
                FireLogEvent(this, new LogEventArgs(ScanPackFailedMessage(rc), EventsMsgType.Warning));
                return false;
            }

            // Recorded in the public ScannerHandle before the unlock, so the property holds this
            // handle even if the unlock fails.
            ScannerHandle = tmphandle;

            rc = (SPK_RC)ScanPackLib.spk_unlock_sync_domain(ScannerHandle);
            if (rc != SPK_RC.SCANPACK_SUCCESS)
            {
                FireLogEvent(this, new LogEventArgs(string.Format("Error unlocking sync domain: {0}...", ScannerHandle), EventsMsgType.Warning));
                FireLogEvent(this, new LogEventArgs(ScanPackFailedMessage(rc), EventsMsgType.Warning));
                return false;
            }

            FireLogEvent(this, new LogEventArgs(string.Format("Unlocked {0}", _name), EventsMsgType.Info));
            return true;
        }

        /// <summary>
        /// Returns 0 for every failure, which Connect treats as "not connected". On success, it
        /// sets the selected name and raises ConnectionStatusChanged(true, name) before returning
        /// the handle.
        /// </summary>
        private UInt32 GetSyncDomainAndConnect(string host_name)
        {
            uint tmphandle = 0;

            // Get handle
            SPK_RC rc = (SPK_RC)ScanPackLib.spk_get_sync_domain(host_name, ref tmphandle);
            if (rc != SPK_RC.SCANPACK_SUCCESS)
            {
                FireLogEvent(this, new LogEventArgs("Error getting sync domain handle...", EventsMsgType.Warning));
                FireLogEvent(this, new LogEventArgs(ScanPackFailedMessage(rc), EventsMsgType.Warning));
                return 0;
            }

            ScannerHandle = tmphandle;
            
            // Lock
            rc = (SPK_RC)ScanPackLib.spk_lock_sync_domain(ScannerHandle);
            if (rc != SPK_RC.SCANPACK_SUCCESS)
            {
                FireLogEvent(this, new LogEventArgs(string.Format("Error locking sync domain {0} ...", host_name), EventsMsgType.Warning));
                FireLogEvent(this, new LogEventArgs(ScanPackFailedMessage(rc), EventsMsgType.Warning));
                return 0;
            }

            FireLogEvent(this, new LogEventArgs(string.Format("Locked {0}", host_name), EventsMsgType.Title));
            
            scannerNameSelected = host_name;
            FireConnectionStatusChanged(this, new ConnectionStatusChangedArgs(true, scannerNameSelected));

            return ScannerHandle;
        }

        /// <summary>
        /// Adapts the public Connect to the WaitCallback signature used by
        /// ThreadPool.QueueUserWorkItem.
        /// </summary>
        private void Connect(object scannerName)
        {
            Connect((string)scannerName);
        }

        /// <summary>
        /// DeviceLockedByMe is set before the lock attempt, so a tick that sees the scanner become
        /// unavailable shows it as busy by this station. DeviceWasLockedByMe is cleared so the
        /// monitor requeues a reconnect only once. While bConnecting is true, monitor ticks return
        /// without touching the table.
        /// </summary>
        public void Connect(string scannerName)
        {
            FireLogEvent(this, new LogEventArgs(string.Format("Connecting to {0}", scannerName), EventsMsgType.Info));

            bConnecting = true;
            DeviceLockedByMe = scannerName;
            DeviceWasLockedByMe = "";

            // The handle property is overwritten with the result, so it becomes 0 when the
            // connection fails.
            if ((ScannerHandle = GetSyncDomainAndConnect(scannerName)) == 0)
            {
                FireLogEvent(this, new LogEventArgs("Connection failed", EventsMsgType.Warning));
                DeviceLockedByMe = "";
            }

            bConnecting = false;
        }

        /// <summary>
        /// Clears DeviceLockedByMe only when the unlock succeeds; on failure, the station still
        /// counts as holding the scanner.
        /// </summary>
        public void Disconnect(string scannerName)
        {
            FireLogEvent(this, new LogEventArgs(string.Format("Disconnecting from {0}", scannerName), EventsMsgType.Info));

            if (DisconnectAndCloseSyncDomain(scannerName))
            {
                FireConnectionStatusChanged(this, new ConnectionStatusChangedArgs(false, ""));
                FireLogEvent(this, new LogEventArgs(string.Format("Disconnected from {0}", scannerName), EventsMsgType.Info));
                DeviceLockedByMe = "";
            }
        }
        #endregion

        #region SPK Library
        
        /// <summary>
        /// Returns true without calling the library when it is already initialised. Both a nonzero
        /// return code and an exception are logged as fatal and give false.
        /// </summary>
        private bool InitLaserLIB()
        {
            SPK_RC rc = SPK_RC.SCANPACK_SUCCESS;

            try
            {
                if (!LaserLibInitialized)
                {
                    rc = (SPK_RC)ScanPackLib.InitLaserLIB();
                    if (rc != SPK_RC.SCANPACK_SUCCESS)
                    {
                        FireLogEvent(this, new LogEventArgs(ScanPackFailedMessage(rc), EventsMsgType.Fatal));
                        return false;
                    }

                    LaserLibInitialized = true;
                }
            }
            catch (Exception exc)
            {
                FireLogEvent(this, new LogEventArgs(string.Format("Application generated an exception: '{0}", exc), EventsMsgType.Fatal));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Formats the enum value, so the message shows the member name when rc matches a defined
        /// member and its number when it does not.
        /// </summary>
        private string ScanPackFailedMessage(SPK_RC rc)
        {
            return string.Format("ScanPack failed with error code: {0}", rc);
        }

        #endregion

        #region Lasers Discovery Monitoring (ScanPackLib)
        /// <summary>
        /// Shared stop signal for the registered wait: Reset before registering, Set to stop.
        /// </summary>
        private AutoResetEvent _stop = new AutoResetEvent(false);
        /// <summary>
        /// The wait registered by the last start, unregistered by the next stop.
        /// </summary>
        private RegisteredWaitHandle monitorHandle;

        /// <summary>
        /// Name of the scanner this station holds, or "" when none; it is compared
        /// case-insensitively throughout.
        /// </summary>
        private string DeviceLockedByMe = "";
        /// <summary>
        /// Set when the held scanner disappears from the list, so the monitor can reconnect once it
        /// is reported available again.
        /// </summary>
        private string DeviceWasLockedByMe = "";
        private bool unlockAllowed = true;
        /// <summary>
        /// True while Connect is running; monitor ticks and unlock clicks are skipped during that
        /// time.
        /// </summary>
        private bool bConnecting = false;
        /// <summary>
        /// Period in milliseconds of the registered wait, which is how often the scanner list is
        /// polled.
        /// </summary>
        private int checkIpglasersConfigurationInterval = 1000;
        private string scannerNameSelected = string.Empty;

        private string BonjourServiceName = "Bonjour Service";

        #region Task Info (mainly for RegisteredWaitHandle)
        /// <summary>
        /// Carries the RegisterWaitForSingleObject handle into the callback so the callback can
        /// unregister its own wait when the stop event fires.
        /// </summary>
        internal class TaskInfo
        {
            public RegisteredWaitHandle handle = null;
        }
        #endregion


        /// <summary>
        /// Registers a repeating wait, since executeOnlyOnce is false. The callback then runs with
        /// timedOut true every interval until a stop sets _stop and unregisters the wait. The
        /// handle is stored in ti after registration returns, and the callback reads it from the
        /// same object.
        /// </summary>
        private void StartStopIpgLasersDiscoveryMonitor(bool start)
        {
            TaskInfo ti = new TaskInfo();
            if(start)
            {
                _stop.Reset();
                ti.handle = monitorHandle = ThreadPool.RegisterWaitForSingleObject(_stop, 
                                                                   new WaitOrTimerCallback(IpgLasersDiscoveryMonitorCallback), 
                                                                   ti, 
                                                                   checkIpglasersConfigurationInterval, 
                                                                   false);
            }
            else
            {
                // A restart may reset the event before the wait sees it, so the wait is also
                // unregistered here.
                _stop.Set();
                if (monitorHandle != null) monitorHandle.Unregister(null);
            }
        }

        /// <summary>
        /// Calls several library queries on one handle, builds a tab-aligned text for the tooltip,
        /// and raises ScanControllerInfo with the same values plus the lock owner. The return codes
        /// of the queries after the handle lookup are not checked.
        /// </summary>
        private string GetScanControllerInfo(string name, ref DataRow nr)
        {
            string info = "";

            uint handle = 0;
            if (ScanPackLib.spk_get_sync_domain(name, ref handle) == 0)
            {
                LaserDescription descr = new LaserDescription();
                ScanPackLib.GetLaserDescription(handle, out descr);


                ScanPackLib.Laser_Status_Record laserstatus = new ScanPackLib.Laser_Status_Record();
                ScanPackLib.GetLaserStatus(handle, ref laserstatus);


                ScanPackLib.SyncDomainInformation sdinfo = new ScanPackLib.SyncDomainInformation();
                ScanPackLib.spk_get_sync_domain_info(handle, ref sdinfo);


                UInt32 rescode = 0;
                ScanPackLib.spk_check_scanner(name, ref rescode);
                // The check result is shown in hex; for example, a rescode of 255 gives "0xFF".
                string scanCheckStatus = "0x" + rescode.ToString("X");


                info =  
                    "Model:\t\t" + descr.Model + "\n" +
                    "Serial:\t\t" + descr.SN + "\n" +
                    "Message:\t" + laserstatus.Message + "\n" +
                    "Power:\t\t" + laserstatus.Power + "\n" +
                    "IP Address:\t" + sdinfo.m_LaserIpaddress +
                    "\nStatus Code:\t" + scanCheckStatus;


                ScanPackLib.MessageBag owner = new ScanPackLib.MessageBag();
                uint esize = 1024;
                ScanPackLib.spk_get_lock_owner(handle, ref owner, esize);


                ScanControllerInfo sci = new ScanControllerInfo
                {
                    Name = name,
                    Model = descr.Model,
                    SerialNo = descr.SN,
                    Message = laserstatus.Message,
                    Power = laserstatus.Power,
                    IPAddress = sdinfo.m_LaserIpaddress,
                    StatusCode = scanCheckStatus,
                    Owner = owner.Message
                };

                FireScanControllerInfo(this, new ScanControllerInfoArgs(sci));
            }

            return info;
        }

        /// <summary>
        /// Available scanners get an enabled lock button and a disabled unlock button. Unavailable
        /// ones get a disabled lock button, and the unlock button is enabled only when this station
        /// holds the scanner and unlocking is allowed. Any other status leaves both buttons
        /// unchanged.
        /// </summary>
        private void CheckLockState(DataRow dr, string name, CONNECTION_STATUS connectionStatus)
        {
            try
            {
                switch (connectionStatus)
                {
                    case CONNECTION_STATUS.KN_AVAILABLE:
                        dr["LockButton"] = imgLock;
                        dr["UnlockButton"] = imgUnlockDisable;
                        break;
                    case CONNECTION_STATUS.KN_NOT_AVAILABLE:
                        dr["LockButton"] = imgLockDisable;
                        if (DeviceLockedByMe.ToLower() == name.ToLower())
                        {
                            if (unlockAllowed) dr["UnlockButton"] = imgUnlock;
                            else dr["UnlockButton"] = imgUnlockNotAllowed;
                        }
                        else
                            dr["UnlockButton"] = imgUnlockDisable;
                        break;
                }
            }
            catch { }
        }

        private object lockObject = new object();

        #region IpgLasersDiscoveryMonitorCallback
        /// <summary>
        /// Runs on a pool thread. The guards skip work once the control is gone, before its handle
        /// exists (BeginInvoke needs a handle), and while Connect is running.
        /// </summary>
        private void IpgLasersDiscoveryMonitorCallback(object state, bool timedOut)
        {
            if (IsDisposed) return;
            if (Disposing) return;
            if (!IsHandleCreated) return; // for InvokeRequired not to throw erroro first time
            if (bConnecting) return;      // do not update ipg scanners list when trying to connect


            try
            {
                TaskInfo ti = (TaskInfo)state;

                // The wait operation timed out if the timedOut parameter is true. 
                if (!timedOut) // event fired signal...
                {
                    if (ti.handle != null) // unregister wait object..
                        ti.handle.Unregister(null);
                }

                if (timedOut)
                {
                    // All table and grid work is marshalled to the UI thread, because the table is
                    // bound to the grid.
                    BeginInvoke(new MethodInvoker(() =>
                    {
#region Thread method
                        try
                        {
                            #region Get available laser infos
                            ScanPackLib.SyncDomainNamesBag bag = new ScanPackLib.SyncDomainNamesBag();
                            uint size = 256;
                            uint count = 0;
                            // Fills a fixed bag and reports how many entries are valid in count. A
                            // failed read logs a warning and leaves the table as it was for this
                            // tick.
                            SPK_RC rc = (SPK_RC)ScanPackLib.spk_get_sync_domain_names(ref bag, size, ref count);
                            if (rc != SPK_RC.SCANPACK_SUCCESS)
                            {
                                FireLogEvent(this, new LogEventArgs("Getting scanners list error:" + ScanPackFailedMessage(rc), EventsMsgType.Warning));
                                return;
                            }
                            #endregion

                            #region Update available laser infos
                            string name;
                            DataRow nr;
                            string status;
                            for (int i = 0; i < count; i++)
                            {
                                name = bag.sdn[i].name;
                                // Find uses the Name primary key, so each reported name has at
                                // most one row.
                                nr = Scanners_Table.Rows.Find(name);
                                if (nr == null)
                                {
                                    nr = Scanners_Table.NewRow();
                                    nr["Name"] = name;
                                    // Status is stored as the lowercased enum member name, and any
                                    // value other than available counts as not available. The
                                    // image is chosen in three ways: available shows imgAvail,
                                    // unavailable and held by this station shows imgBusy, and
                                    // otherwise imgBusyByOther.
                                    nr["Status"] = bag.sdn[i].ConnectionStatus == (uint)CONNECTION_STATUS.KN_AVAILABLE ? CONNECTION_STATUS.KN_AVAILABLE.ToString().ToLower() : CONNECTION_STATUS.KN_NOT_AVAILABLE.ToString().ToLower();
                                    nr["StatusImage"] = bag.sdn[i].ConnectionStatus == (uint)CONNECTION_STATUS.KN_AVAILABLE ? imgAvail : bag.sdn[i].name.ToLower() == DeviceLockedByMe.ToLower() ? imgBusy : imgBusyByOther;
                                    Scanners_Table.Rows.Add(nr);
                                    CheckLockState(nr, nr["Name"].ToString(), (CONNECTION_STATUS)bag.sdn[i].ConnectionStatus);
                                }
                                else
                                {
                                    status = bag.sdn[i].ConnectionStatus == (uint)CONNECTION_STATUS.KN_AVAILABLE ? CONNECTION_STATUS.KN_AVAILABLE.ToString().ToLower() : CONNECTION_STATUS.KN_NOT_AVAILABLE.ToString().ToLower();
                                    // Existing rows are rewritten only when their status text
                                    // changes, which keeps unchanged rows out of the commit check
                                    // in the finally block.
                                    if (nr["Status"].ToString().ToLower() != status)
                                    {
                                        nr["Status"] = status;
                                        nr["StatusImage"] = bag.sdn[i].ConnectionStatus == (uint)CONNECTION_STATUS.KN_AVAILABLE ? imgAvail : bag.sdn[i].name.ToLower() == DeviceLockedByMe.ToLower() ? imgBusy : imgBusyByOther;
                                        CheckLockState(nr, nr["Name"].ToString(), (CONNECTION_STATUS)bag.sdn[i].ConnectionStatus);
                                    }
                                }
                                
                                // reconnect if possible and allowed
                                if (DeviceWasLockedByMe.ToLower() == name.ToLower() && bag.sdn[i].ConnectionStatus == (uint)CONNECTION_STATUS.KN_AVAILABLE)
                                {
                                    // Example: scanner A is held, then vanishes, so
                                    // DeviceWasLockedByMe becomes "A". When A returns as
                                    // available, this queues Connect, and Connect clears
                                    // DeviceWasLockedByMe so it is queued once. The argument is
                                    // the loop's name, not scannerNameSelected.
                                    ThreadPool.QueueUserWorkItem(new WaitCallback(Connect), name);
                                }
                            }
                            #endregion

                            #region Remove disappeared laser
                            // Remove Scanners not in list anymore
                            var rows = new List<DataRow>();
                            // A row is dropped when no entry in the bag has its name; the lookup
                            // then yields an entry whose name is null or empty. Removal happens
                            // after the scan so the row collection is not changed while it is
                            // enumerated.
                            foreach (DataRow _nr in Scanners_Table.Rows) if (String.IsNullOrEmpty(bag.sdn.FirstOrDefault(p => p.name == _nr["Name"].ToString()).name)) rows.Add(_nr);
                            rows.ForEach(_nr => 
                            {
                                // If the vanished row is the scanner this station holds, the host is
                                // told it is disconnected. The held name moves into
                                // DeviceWasLockedByMe so the reconnect branch above can pick it up.
                                if (_nr["Name"].ToString().ToLower() == DeviceLockedByMe.ToLower())
                                {
                                    FireConnectionStatusChanged(this, new ConnectionStatusChangedArgs(false, ""));
                                    DeviceWasLockedByMe = DeviceLockedByMe;
                                    DeviceLockedByMe = "";
                                }
                                Scanners_Table.Rows.Remove(_nr);
                            });
                            rows.Clear();
                            #endregion

                            #region Select last selected scanner
                            // Restores the highlight on the last selected scanner after the rows
                            // have been rebuilt.
                            if (!string.IsNullOrEmpty(scannerNameSelected))
                            {
                                var dgvRows = from DataGridViewRow r in dgvScanners.Rows
                                              where r.Cells["Name"].Value.ToString().Equals(scannerNameSelected)
                                              select r;
                                
                                if (dgvRows.Count() > 0)
                                    dgvRows.First().Selected = true;
                            }
                            #endregion
                        }
                        catch (ObjectDisposedException) { return; }
                        catch (System.Exception exc)
                        {
                            FireLogEvent(this, new LogEventArgs(string.Format("Error during datasource monitoring: {0}", exc.Message), EventsMsgType.Warning));
                        }
                        finally 
                        { 
                            // Accept modifications (only if necessary)
                            bool acceptChanges = false;
                            // Commits only when some row was added or modified; removed rows are
                            // already gone from Rows.
                            foreach (DataRow dr in Scanners_Table.Rows)
                                acceptChanges |= dr.RowState != DataRowState.Unchanged;
                            if (acceptChanges)
                                Scanners_Table.AcceptChanges();
                        }
#endregion
                    }));
                }
            }
            catch (ObjectDisposedException) { return; }
            catch (System.Data.ConstraintException) { return; }
        }
        #endregion

        #endregion

        #region Sync Domain Scanners List (Using DataGridView)

        /// <summary>
        /// Builds the bound table with Name as primary key and a default view sorted by name.
        /// Returns null if building fails.
        /// </summary>
        private DataTable CreateScannersTable()
        {
            try
            {
                DataTable Scanners_Table = new DataTable();

                Scanners_Table.Columns.Add("Name", typeof(string));
                Scanners_Table.Columns.Add("Status", typeof(string));
                Scanners_Table.Columns.Add("Info", typeof(string));
                Scanners_Table.Columns.Add("StatusImage", typeof(byte[]));
                Scanners_Table.Columns.Add("LockButton", typeof(byte[]));
                Scanners_Table.Columns.Add("UnlockButton", typeof(byte[]));

                Scanners_Table.DefaultView.Sort = "Name ASC";

                Scanners_Table.PrimaryKey = new[] { Scanners_Table.Columns["Name"] };

                return Scanners_Table;
            }
            catch { return null; }
        }

        #endregion

        #region Fire Events Methods
        /// <summary>
        /// Each raiser invokes its event only when a handler is attached. The handler runs on
        /// whichever thread raised it: the UI thread, or a pool thread during Connect.
        /// </summary>
        private void FireLogEvent(object source, LogEventArgs e)
        {
            if (LogEvent != null) LogEvent(source, e);
        }

        private void FireConnectionStatusChanged(object source, ConnectionStatusChangedArgs e)
        {
            if (ConnectionStatusChanged != null) ConnectionStatusChanged(source, e);
        }

        private void FireScanControllerInfo(object source, ScanControllerInfoArgs e)
        {
            if (ScanControllerInfo != null) ScanControllerInfo(source, e);
        }

        #endregion

        #region Helper functions
        /// <summary>
        /// Serialises an icon to its file bytes so it fits a byte[] column. Returns null if Save
        /// throws.
        /// </summary>
        private byte[] ImageToByteArray(Icon icon)
        {
            try
            {
                using (var ms = new MemoryStream())
                {
                    icon.Save(ms);
                    return ms.ToArray();
                }
            }
            catch { return null; }
        }

        /// <summary>
        /// Makes the text literal inside a DataView LIKE pattern by wrapping [, ], * and % in
        /// brackets and doubling single quotes. For example, "x'y" becomes "x''y". A null or empty
        /// value is returned as it is.
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            if (string.IsNullOrEmpty(value)) return value;
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '[' || c == ']' || c == '*' || c == '%') sb.Append('[').Append(c).Append(']');
                else if (c == '\'') sb.Append("''");
                else sb.Append(c);
            }
            return sb.ToString();
        }

        private void Error(string message) { MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error); }

        #endregion

        /// <summary>
        /// Copies the Info text into the Name cell's tooltip for rows whose details have been
        /// fetched.
        /// </summary>
        private void dgvScanners_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (dgvScanners.Rows[e.RowIndex].Cells["Info"].Value != null)
                dgvScanners.Rows[e.RowIndex].Cells["Name"].ToolTipText = dgvScanners.Rows[e.RowIndex].Cells["Info"].Value.ToString();
        }

        /// <summary>
        /// Clears the selection of any cell whose state changes, so no cell keeps the selection
        /// highlight.
        /// </summary>
        private void dgvScanners_CellStateChanged(object sender, DataGridViewCellStateChangedEventArgs e)
        {
            e.Cell.Selected = false;
        }

        /// <summary>
        /// Moves focus to the control when the pointer hovers over the grid.
        /// </summary>
        private void dgvScanners_MouseHover(object sender, EventArgs e) { this.Focus(); }

        #region Component Designer generated code
        private System.ComponentModel.IContainer components = null;
        private DataGridView dgvScanners;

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
            DataGridViewCellStyle columnHeadersCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle();
            this.dgvScanners = new DataGridView();
            ((ISupportInitialize)(this.dgvScanners)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvScanners
            // 
            this.dgvScanners.AllowUserToAddRows = false;
            this.dgvScanners.AllowUserToDeleteRows = false;
            this.dgvScanners.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvScanners.BackgroundColor = Color.White;
            this.dgvScanners.BorderStyle = BorderStyle.None;
            this.dgvScanners.CellBorderStyle = DataGridViewCellBorderStyle.None;
            this.dgvScanners.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            columnHeadersCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            columnHeadersCellStyle.BackColor = SystemColors.Control;
            columnHeadersCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            columnHeadersCellStyle.ForeColor = Color.Maroon;
            columnHeadersCellStyle.SelectionBackColor = SystemColors.Highlight;
            columnHeadersCellStyle.SelectionForeColor = SystemColors.HighlightText;
            columnHeadersCellStyle.WrapMode = DataGridViewTriState.True;
            this.dgvScanners.ColumnHeadersDefaultCellStyle = columnHeadersCellStyle;
            this.dgvScanners.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = SystemColors.Window;
            defaultCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            defaultCellStyle.ForeColor = SystemColors.ControlText;
            defaultCellStyle.SelectionBackColor = Color.Gold;
            defaultCellStyle.SelectionForeColor = Color.Black;
            defaultCellStyle.WrapMode = DataGridViewTriState.False;
            this.dgvScanners.DefaultCellStyle = defaultCellStyle;
            this.dgvScanners.Dock = DockStyle.Fill;
            this.dgvScanners.Location = new Point(0, 0);
            this.dgvScanners.MultiSelect = false;
            this.dgvScanners.Name = "dgvScanners";
            this.dgvScanners.ReadOnly = true;
            this.dgvScanners.RowHeadersVisible = false;
            this.dgvScanners.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.dgvScanners.Size = new Size(243, 250);
            this.dgvScanners.TabIndex = 2;
            this.dgvScanners.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dgvScanners_CellFormatting);
            this.dgvScanners.CellStateChanged += new DataGridViewCellStateChangedEventHandler(this.dgvScanners_CellStateChanged);
            this.dgvScanners.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(this.dgvScanners_DataBindingComplete);
            this.dgvScanners.MouseHover += new EventHandler(this.dgvScanners_MouseHover);
            // 
            // ScanControllers
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.dgvScanners);
            this.Margin = new Padding(2);
            this.Name = "ScanControllers";
            this.Size = new Size(243, 250);
            ((ISupportInitialize)(this.dgvScanners)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }

    /// <summary>
    /// Details of one scanner passed to ScanControllerInfo handlers; the DisplayName attributes
    /// give the labels that component-model consumers such as a PropertyGrid show.
    /// </summary>
    public class ScanControllerInfo
    {
        [DisplayName("Name")]
        public string Name { get; set; }
        [DisplayName("Model")]
        public string Model { get; set; }
        [DisplayName("Serial Number")]
        public string SerialNo { get; set; }
        [DisplayName("Message")]
        public string Message { get; set; }
        [DisplayName("Power")]
        public float Power { get; set; }
        [DisplayName("IP Address")]
        public string IPAddress { get; set; }
        [DisplayName("Status Code")]
        public string StatusCode { get; set; }
        [DisplayName("Owner")]
        public string Owner { get; set; }
    }

    /// <summary>
    /// Reports a lock or unlock. The name is the scanner just locked when connected is true, and ""
    /// for disconnects.
    /// </summary>
    public class ConnectionStatusChangedArgs : EventArgs
    {
        private bool Connected;
        private string LastConnected;

        public ConnectionStatusChangedArgs(bool connected, string lastConnected)
        {
            Connected = connected;
            LastConnected = lastConnected;
        }

        public bool GetConnected() { return Connected; }
        public string GetLastConnected() { return LastConnected; }
    }
}
