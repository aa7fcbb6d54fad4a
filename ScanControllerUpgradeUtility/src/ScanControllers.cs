/*
 * Hosts the laser discovery control in a dockable panel and turns its select, lock, unlock and
 * ScanPack error events into state changes, log lines and button updates on the owning Form1. The
 * ScanPack library is queried by scanner name for scanner info and a sync-domain handle, and those
 * results, the execution environment and the SFTP and lock flags are stored on the form for the
 * rest of the program. Controller names are rewritten into an emulator-style name when they match
 * this computer, for display in log messages. After a selection, a request to the scanner's web
 * server runs asynchronously, and its reply sets the DHCP flag and possibly the net mask in the
 * scanner settings.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using IpgLaserDiscoveryControl;
using System.Net;
using ThreeDScanning;
using ScanPackHelper;
using System.Runtime.InteropServices;
using FirmwareUpdateUtilities.Extensions;

namespace ScanControllerUpgradeUtility
{
    public partial class ScanControllers : DockContent
    {
        /// <summary>
        /// The owning main form. Every handler reads and writes its state, so it must be set before
        /// any event arrives.
        /// </summary>
        Form1 form;
        /// <summary>
        /// The constructor does not subscribe to the discovery control's events;
        /// prepareLaserDiscoveryControl must be called afterwards, or selection, locking and errors
        /// never reach the form.
        /// </summary>
        public ScanControllers(Form1 form)
        {
            InitializeComponent();
            this.form = form;
        }

        /// <summary>
        /// Every error reported with IpgScannerScanPackErrorEventArgs is logged. A
        /// locking-unsupported error triggers a lookup of the current lock owner, and a missing
        /// sync-domain handle is handled as an unlock. Other codes are only logged.
        /// </summary>
        void laserDiscoveryCtrl1_ScanPackError(object sender, EventArgs e)
        {
            if (e is IpgScannerScanPackErrorEventArgs ipgScannerScanPackErrorEventArgs)
            {
                // The library reports its error as an enum of its own, read as the matching
                // SPK_RC value.
                SPK_RC rc = (SPK_RC)ipgScannerScanPackErrorEventArgs.ScanPackError;
                form.LogMsg(form.EventsLogBox, string.Format("Scanner '{0}' reports: {1}.", TranslateControllerNameToEmulatorIfControllerIsRunningLocally(ipgScannerScanPackErrorEventArgs.ScannerName), rc.ToString()), EventsMsgType.ERROR);
                if (rc == SPK_RC.SPK_RC_LOCKING_UNSUPPORTED_OPERATION)
                {
                    try
                    {
                        // If the sync domain cannot be fetched here, the lock-owner lookup is
                        // skipped and nothing further is logged.
                        uint syncDomain = 0;
                        rc = (SPK_RC)ScanPackLib.spk_get_sync_domain(ipgScannerScanPackErrorEventArgs.ScannerName, ref syncDomain);
                        if (rc == SPK_RC.SPK_RC_OK)
                        {
                            ScanPackLib.MessageBag bag = new ScanPackLib.MessageBag();
                            rc = (SPK_RC)ScanPackLib.spk_get_lock_owner(syncDomain, ref bag, 100);
                            if (rc != SPK_RC.SPK_RC_OK)
                                form.LogMsg(form.EventsLogBox, string.Format(ScanControllerUpgradeUtility.Properties.Resources.LockOwnwerNotSupported, TranslateControllerNameToEmulatorIfControllerIsRunningLocally(ipgScannerScanPackErrorEventArgs.ScannerName)), EventsMsgType.ERROR);
                            else
                                form.LogMsg(form.EventsLogBox, string.Format(ScanControllerUpgradeUtility.Properties.Resources.ScannerOwnedBy, TranslateControllerNameToEmulatorIfControllerIsRunningLocally(ipgScannerScanPackErrorEventArgs.ScannerName), bag.Message), EventsMsgType.ERROR);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exceptions from the native calls are passed to form.Error instead of the
                        // events log.
                        form.Error(ex.Message);
                    }
                }
                else if (rc == SPK_RC.SPK_RC_SYNC_DOMAIN_HANDLE_NOT_FOUND)
                {
                    // This error is expected when ScanPack internally notices that the laser
                    // has been unlocked.  No further actions should be required.
                    form.buttonStartEnable(false);
                    form.buttonStopEnable(false);
                    form.ScannerHasBeenUnlocked();
                }
            }
        }

        /// <summary>
        /// Steps run in a fixed order: refuse while locked, fetch scanner info, then the sync
        /// domain, store both on the form, then query owner, environment and file support. A
        /// failure in either of the first two fetches returns before SetScannerInfo, so the form
        /// keeps the previous scanner.
        /// </summary>
        private void laserDiscoveryCtrl1_IpgScannerSelected(object sender, EventArgs e)
        {
            if (e is IpgScannerSelectedEventArgs ipgScannerSelectedEventArgs)
            {
                form.CheckForAndUpdateFirmwareBundleVersionFilesIfNeeded();

                // The firmware bundle check above still runs when the selection is refused here.
                if (form.ScannerIsLocked)
                {
                    form.Error("Scanner select not allowed because a scanner is currently locked");
                    return;
                }

                try
                {
                    uint syncDomain = 0;
                    ScanPackLib.SyncDomainInformation scanner_info = new ScanPackLib.SyncDomainInformation();
                    this.UseWaitCursor = true;
                    Cursor.Current = Cursors.WaitCursor;
                    form.LogMsg(form.EventsLogBox, string.Format("\nSelecting (not locking) {0} ...", TranslateControllerNameToEmulatorIfControllerIsRunningLocally(ipgScannerSelectedEventArgs.ScannerName)), EventsMsgType.GENERAL);
                    // Pumps pending messages so the wait cursor and the log line appear before the
                    // blocking native calls start.
                    Application.DoEvents();

                    // Get scanner info
                    if (0 != ScanPackLib.spk_get_scanner_info(ipgScannerSelectedEventArgs.ScannerName, ref scanner_info))
                    {
                        form.LogMsg(form.EventsLogBox, string.Format("{0}: Error getting sync domain info", TranslateControllerNameToEmulatorIfControllerIsRunningLocally(ipgScannerSelectedEventArgs.ScannerName)), EventsMsgType.WARNING);
                        return;
                    }

                    // Get the sync domain handle
                    if (0 != ScanPackLib.spk_get_sync_domain(ipgScannerSelectedEventArgs.ScannerName, ref syncDomain))
                    {
                        form.LogMsg(form.EventsLogBox, string.Format("{0}: Error getting sync domain", TranslateControllerNameToEmulatorIfControllerIsRunningLocally(ipgScannerSelectedEventArgs.ScannerName)), EventsMsgType.WARNING);
                        return;
                    }

                    // Keep info about the scanner we selected
                    form.SetScannerInfo(ipgScannerSelectedEventArgs.ScannerName, syncDomain, scanner_info);

                    // Now get the owner of the sync domain - call should fail if the selected scanner is not supported by the scanpack version used.
                    ScanPackLib.MessageBag bag = new ScanPackLib.MessageBag();

                    // The owner text is empty when the lock-owner query fails, so the status line
                    // then shows only the scanner name.
                    string owner = 0 == ScanPackLib.spk_get_lock_owner(syncDomain, ref bag, 100) ? string.Format("Lock owner: {0}", bag.Message) : string.Empty;

                    // The initial value is used only if the call succeeds without writing it. On
                    // failure the environment is recorded as Unknown and ScannerResponseFlag is
                    // cleared.
                    ScanPackLib.ClExecutionEnvironment_t environment = ScanPackLib.ClExecutionEnvironment_t.SDOMAIN_RUNNING_ON_SCANNER;
                    if (ScanPackLib.spk_get_execution_environment(syncDomain, ref environment) != 0)
                    {
                        form.ScannerFetchedSyncDomainDetails_EmulatorCached = ControllerExecutionEnvironmentIs.Unknown;
                        form.ScannerResponseFlag = false;
                    }
                    else
                    {
                        // Any environment other than running on the scanner is recorded as
                        // Emulator.
                        form.ScannerFetchedSyncDomainDetails_EmulatorCached = environment == ScanPackLib.ClExecutionEnvironment_t.SDOMAIN_RUNNING_ON_SCANNER ? ControllerExecutionEnvironmentIs.Hardware : ControllerExecutionEnvironmentIs.Emulator;
                        form.ScannerResponseFlag = true;
                    }

                    // form.ScannerName here is the name just stored by SetScannerInfo.
                    form.SetTextBoxScannerStatus(string.Format("Scanner selected: {0}   {1}", form.ScannerName, owner));
                    form.LogMsg(form.EventsLogBox, string.Format("IP Address: {0}", scanner_info.m_LaserIpaddress), EventsMsgType.SUCCESS);
                    if (form.ScanPackSupportsListAndRemove)
                    {
                        // Only SFTP_init_err marks the scanner as lacking SFTP; every other return
                        // code, including other errors, sets ScannerSupportsSftp to true.
                        if ((ErrorNumbers.Err)form.ScannerFiles.RefreshCurrentConfigurationFileList() == ErrorNumbers.Err.SFTP_init_err)
                        {
                            form.ScannerSupportsSftp = false;
                            MessageBox.Show(Properties.Resources.SFTP_INIT_ERROR, Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else
                        {
                            form.ScannerSupportsSftp = true;
                        }
                        form.LogMsg(form.EventsLogBox, string.Format("ScannerSupportsSftp: {0}", form.ScannerSupportsSftp), form.ScannerSupportsSftp ? EventsMsgType.SUCCESS : EventsMsgType.ERROR);
                    }
                    else
                    {
                        form.LogMsg(form.EventsLogBox, "ScanPack does not support listing and removing of scanner files!", EventsMsgType.ERROR);
                    }

                    // Check if we running against a real scanner or an emulator
                    if (ipgScannerSelectedEventArgs.Particularities?.IsScannerEmulator != null && ipgScannerSelectedEventArgs.Particularities.IsScannerEmulator.Value)
                        form.LogMsg(form.EventsLogBox, "SCANNER IS EMULATED", EventsMsgType.SUCCESS);

                    // refresh joblist and show setmode state
                    if ("internal use".Equals(bag.Message))
                    {
                        // Reached only when the lock-owner message is exactly "internal use". The
                        // job list is refreshed only if listing and SFTP are both available, but
                        // the selected window state is enabled either way.
                        if (form.ScanPackSupportsListAndRemove &&
                            form.ScannerSupportsSftp)
                        {
                            form.JobControl.RefreshJobFileList();
                            Console.WriteLine("jobsrefreshed");
                        }
                        form.JobControl.EnableWindowSelectedState();
                    }

                    // enable buttons
                    form.ScannerFiles.buttonBackupAllFiles.Enabled = true;
                    form.ButtonShowVersionInformation.Enabled = true;


                    // The host name is the part of the scanner name before the first dot, e.g.
                    // "ctl7.lab" becomes "ctl7"; a name with no dot is used whole.
                    form.ScannerSettings.HostName(form.ScannerName.Split('.')[0]);

                    // Start is enabled only while the form is not monitoring job status.
                    if (!form._monitor_job_status)
                    {
                        form.buttonStartEnable(true);
                    }

                    try
                    {
                        // If the stored address does not parse, both the settings IP and the DHCP
                        // check are skipped and the parse error is logged.
                        form.ScannerSettings.IP(IPAddress.Parse(form.ScannerInfo.m_LaserIpaddress));
                        // The address string is used as the host part of the URL requested from
                        // the scanner.
                        isUsingDHCP(form.ScannerInfo.m_LaserIpaddress, IPAddress.Parse(form.ScannerInfo.m_LaserIpaddress));
                    }
                    catch
                    {
                        form.LogMsg(form.EventsLogBox, string.Format(ScanControllerUpgradeUtility.Properties.Resources.ErrorPassingCurrentLaserIPAddress, form.ScannerInfo.m_LaserIpaddress), EventsMsgType.ERROR);
                    }
                }
                catch
                {
                    // Any other exception in the selection steps lands here and returns early, so
                    // "done" is not logged. The finally block still restores the cursor.
                    form.LogMsg(form.EventsLogBox, string.Format("{0}: Error getting sync domain info", TranslateControllerNameToEmulatorIfControllerIsRunningLocally(ipgScannerSelectedEventArgs.ScannerName)), EventsMsgType.WARNING);
                    return;
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                    this.UseWaitCursor = false;
                }

                // The colour of "done" follows ScannerSupportsSftp, which keeps its earlier value
                // when ScanPack cannot list and remove files.
                form.LogMsg(form.EventsLogBox, "done", form.ScannerSupportsSftp ? EventsMsgType.SUCCESS : EventsMsgType.ERROR);
            }
        }

        /// <summary>
        /// Resets the buttons and form state the same way as the missing sync-domain handle error
        /// does.
        /// </summary>
        void laserDiscoveryCtrl1_IpgScannerUnLocked(object sender, EventArgs e)
        {
            form.buttonStartEnable(false);
            form.buttonStopEnable(false);
            form.ScannerHasBeenUnlocked();
        }

        /// <summary>
        /// The name is rewritten only when both resource strings are non-empty. For this computer's
        /// own name the format receives the local resource string, otherwise the name itself; if
        /// either resource is empty the name is returned unchanged.
        /// </summary>
        public static string ConstructLocalEmulatorName(string scannerName)
        {
            string modifiedScannerName = scannerName;

            string localServerName = ScanControllerUpgradeUtility.ResourcesNonForms.ResourceScanControllers.local;
            string fmtEmulatorServer = ScanControllerUpgradeUtility.ResourcesNonForms.ResourceScanControllers.FormatEmulator;
            if (!string.IsNullOrEmpty(localServerName)
                && !string.IsNullOrEmpty(fmtEmulatorServer))
            {
                modifiedScannerName = string.Format(fmtEmulatorServer, (IsLocalComputer(scannerName) ? localServerName : scannerName));
            }
            return modifiedScannerName;
        }

        /// <summary>
        /// This overload lets a caller that already knows whether the controller is local skip the
        /// computer-name comparison.
        /// </summary>
        public static string TranslateControllerNameToEmulatorIfControllerIsRunningLocally(string controllerName, bool isLocalComputer)
        {
            if (isLocalComputer)
            {
                return ConstructLocalEmulatorName(controllerName);
            }
            else
            {
                return controllerName;
            }
        }

        public static string TranslateControllerNameToEmulatorIfControllerIsRunningLocally(string controllerName)
        {
            return TranslateControllerNameToEmulatorIfControllerIsRunningLocally(controllerName, IsLocalComputer(controllerName));
        }

        /// <summary>
        /// Compares the machine name with the scanner name after RemoveLocal, ignoring case with
        /// invariant rules. An empty machine name always yields false.
        /// </summary>
        public static bool IsLocalComputer(string scannerName)
        {
            string computerName = SystemInformation.ComputerName;
            return string.IsNullOrEmpty(computerName) ? false : 0 == string.Compare(computerName, scannerName.RemoveLocal(),
                StringComparison.InvariantCultureIgnoreCase);
        }


        /// <summary>
        /// The lock handler passes true as the fourth argument to SetScannerInfo and updates the
        /// settings IP, but unlike selection it does not start the DHCP check.
        /// </summary>
        void laserDiscoveryCtrl1_IpgScannerLocked(object sender, EventArgs e)
        {
            if (e is IpgScannerLockedEventArgs ipgScannerLockedEventArgs)
            {
                form.SetScannerInfo(ipgScannerLockedEventArgs.ScannerName, ipgScannerLockedEventArgs.SyncDomainHandle, ipgScannerLockedEventArgs.ScannerInfo, true);
                form.ScannerHasBeenLocked();
                try
                {
                    form.ScannerSettings.IP(IPAddress.Parse(form.ScannerInfo.m_LaserIpaddress));
                }
                catch
                {
                    form.LogMsg(form.EventsLogBox, string.Format(ScanControllerUpgradeUtility.Properties.Resources.ErrorPassingCurrentLaserIPAddress, form.ScannerInfo.m_LaserIpaddress), EventsMsgType.ERROR);
                }
            }
        }

        /// <summary>
        /// Each call adds another subscription, so calling it twice makes every handler run twice
        /// per event.
        /// </summary>
        public void prepareLaserDiscoveryControl()
        {
            laserDiscoveryCtrl1.IpgScannerLocked += new EventHandler(laserDiscoveryCtrl1_IpgScannerLocked);
            laserDiscoveryCtrl1.IpgScannerUnLocked += new EventHandler(laserDiscoveryCtrl1_IpgScannerUnLocked);
            laserDiscoveryCtrl1.IpgScannerSelected += new EventHandler(laserDiscoveryCtrl1_IpgScannerSelected);
            laserDiscoveryCtrl1.ScanPackError += new EventHandler(laserDiscoveryCtrl1_ScanPackError);
        }

        /// <summary>
        /// The request runs asynchronously, so this method returns before the result is known. The
        /// completion callback disposes the client and writes the DHCP flag and net mask into the
        /// scanner settings.
        /// </summary>
        private void isUsingDHCP(string name, IPAddress ip)
        {
            try
            {
                WebClient client = new WebClient();
                Uri uri = new Uri("http://" + name + "/cgi-bin/ifconfig.sh");
                client.DownloadStringCompleted += (sender, e) =>
                {
                    // A request that failed has no result; it is reported below as unidentified.
                    string content = e.Error == null ? e.Result : string.Empty;
                    client.Dispose();
                    if (content.Contains("configuration type"))                     //server reached
                    {
                        if (content.Contains("DHCP"))                               //DHCP
                        {
                            form.LogMsg(form.EventsLogBox, "Scanner is using DHCP", EventsMsgType.SUCCESS);
                            form.ScannerSettings.setUseDHCP(true);
                        }
                        else                                                        //Static IP
                        {
                            form.ScannerSettings.setUseDHCP(false);
                            // The interface section is taken from the first "eth0" up to the first
                            // "lo" in the reply.
                            int startIndex = content.IndexOf("eth0");
                            int endIndex = content.IndexOf("lo");
                            string subContent = content.Substring(startIndex, endIndex - startIndex);
                            startIndex = subContent.IndexOf("Mask") + 5;
                            endIndex = subContent.IndexOf("\n", startIndex);
                            string mask = subContent.Substring(startIndex, endIndex - startIndex);
                            if (isMask(mask))
                            {
                                form.LogMsg(form.EventsLogBox, "Scanner is using static IP.\nNet mask: " + mask, EventsMsgType.SUCCESS);
                                // The net mask control is filled only when isMask accepts the
                                // parsed text; otherwise it keeps its current value.
                                form.ScannerSettings.netMaskCtrl.Text = mask;
                            }
                            else
                            {
                                form.LogMsg(form.EventsLogBox, "Unable to retrieve correct netmask", EventsMsgType.ERROR);
                            }
                        }
                    }
                    else
                    {
                        form.LogMsg(form.EventsLogBox, "Unable to identify if scanner is using DHCP", EventsMsgType.ERROR);
                    }
                };
                client.DownloadStringAsync(uri);
            }
            catch (Exception)
            {
                // This catch only covers building and starting the request; the completion
                // callback handles a failed request itself.
                form.LogMsg(form.EventsLogBox, "Unable to idnetify if scanner is using DHCP", EventsMsgType.ERROR);
            }
        }
        /// <summary>
        /// Wired in InitializeComponent, so the panel takes focus when the mouse enters it.
        /// </summary>
        private void ScanControllers_MouseEnter(object sender, EventArgs e)
        {
            Focus();
        }

        private bool isMask(string mask)
        {
            try
            {
                string digits = "";
                int dotCount = 0;
                for (int i = 0; i < mask.Length; i++)
                {
                    if (mask.Substring(i, 1) != ".")
                    {
                        digits += mask.Substring(i, 1);
                    }
                    else
                    {
                        dotCount++;
                    }
                }
                if (dotCount == 3 && Int64.TryParse(digits, out _))
                {
                    string[] seg = mask.Split('.');
                    int count = 0;
                    for (int i = 0; i < seg.Length; i++)
                    {

                        // Counts the low bits by shifting right until the value is zero. A segment
                        // above 255 still adds all its bits, so 511 adds 9.
                        for (int num = int.Parse(seg[i]); num > 0; num >>= 1)
                        {
                            count += num & 1;

                        }
                    }

                    if (count <= 30 && count >= 8)
                    {
                        Console.WriteLine(count);
                        return true;
                    }
                }

                return false;
            }
            catch
            {
                return false;
            }
        }
    }
}
