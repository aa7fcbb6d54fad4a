/*
 * Drives the main window end to end on the shared STA thread. Each test builds a fresh Form1 and
 * Answerer inside Ui.Run, pulls the discovery control out of the scanner pane by reflection, and
 * acts through it and the panes' buttons. Results are checked in three places: the events log
 * text, the message-box texts the Answerer records, and the simulated scanners' files. Tests that
 * change those files either restore the text afterwards or delete what they created, so later
 * tests see the same scanner folders.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FirmwareUpdateUtilities.Extensions;
using IpgLaserDiscoveryControl;
using ScanControllerUpgradeUtility;
using ThreeDScanning;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The program's main window with its real panes, driven through the discovery
    /// control and the panes' buttons, against the simulated scanners.
    /// </summary>
    public class ProgramTests
    {
        /// <summary>
        /// These three fields are set by each WithForm call and are only meaningful inside its
        /// callback, so every helper below must be called from within a test passed to WithForm.
        /// </summary>
        private Form1 form;
        private LaserDiscoveryCtrl discovery;
        private Answerer answers;

        /// <summary>
        /// The test runs on the one STA runner thread that Ui.Run owns, with a new Answerer and
        /// Form1 for each call.
        /// </summary>
        private void WithForm(Action test)
        {
            Ui.Run(() =>
            {
                // The Answerer is created before the form, so its timer is already running for any
                // modal window the form opens while starting.
                using (answers = new Answerer())
                using (form = new Form1())
                {
                    // laserDiscoveryCtrl1 is a non-public field of the scanner pane, read by
                    // Ui.Field, which searches the type and its base types, so renaming that field
                    // in the pane breaks every test here.
                    discovery = (LaserDiscoveryCtrl)Ui.Field(form.ScanControllers, "laserDiscoveryCtrl1");
                    form.Show();
                    // DoEvents lets the messages queued by Show be handled before the test starts
                    // acting on the form.
                    Application.DoEvents();
                    // The finally closes the form even when an assertion throws, before the using
                    // blocks dispose the form and stop the Answerer's timer.
                    try { test(); }
                    finally { form.Close(); }
                }
            });
        }

        /// <summary>
        /// The log pane keeps its rich text box in a field of the same name as the form's property,
        /// so the text is read by reflection.
        /// </summary>
        private string LogText => ((RichTextBox)Ui.Field(form.EventsLogBox, "EventsLogBox")).Text;

        /// <summary>
        /// Pump re-checks while processing messages for up to its default 5000 ms and returns false
        /// if the text never appears, so log lines written later still count; the check is
        /// containment over the whole log, so expected lines may arrive in any order.
        /// </summary>
        private bool Logged(string text)
        {
            return Ui.Pump(() => LogText.Contains(text));
        }

        /// <summary>
        /// Same wait over every message box recorded so far; messages pile up for the whole test
        /// unless the test clears them.
        /// </summary>
        private bool Answered(string text)
        {
            return Ui.Pump(() => answers.Messages.Any(m => m.Contains(text)));
        }

        /// <summary>
        /// The last check confirms that the form itself saw the lock, not only the discovery
        /// control.
        /// </summary>
        private void Lock(string scanner)
        {
            Assert.True(discovery.Select(scanner));
            Assert.True(discovery.Lock());
            Assert.True(form.ScannerIsLocked);
        }

        /// <summary>
        /// The file argument may be a subpath such as config/hostname inside the scanner's folder.
        /// </summary>
        private static string ScannerPath(string scanner, string file)
        {
            return Path.Combine(Ui.ScannersDir, scanner, file);
        }

        /// <summary>
        /// Runs the test with the file's text and puts that text back afterwards, pass or fail.
        /// </summary>
        private static void Restoring(string file, Action<string> test)
        {
            // The text is read before the test runs, so a missing file throws before anything has
            // been changed.
            string original = File.ReadAllText(file);
            try { test(original); }
            finally { File.WriteAllText(file, original); }
        }

        private void Click(Button button)
        {
            // PerformClick does nothing on a disabled button, so the button's state is asserted
            // first rather than surfacing as a later, less clear failure.
            Assert.True(button.Enabled);
            button.PerformClick();
            Application.DoEvents();
        }

        /// <summary>
        /// Answers the next file dialog of the scanner files pane with the given file.
        /// </summary>
        private void ChooseFile(string path)
        {
            object dialog = Ui.Field(form.ScannerFiles, "openFileDialogVersionArchive");
            // Dialog is set before the click so the Answerer's timer can answer the modal window
            // the click opens; the handler ignores the window it is handed and works on the fields
            // of the pane's own dialog object, typing the path and pressing Open.
            answers.Dialog = open =>
            {
                ((ComboBox)Ui.Field(dialog, "fileNameComboBox")).Text = path;
                ((Button)Ui.Field(dialog, "openSaveButton")).PerformClick();
            };
            Click(form.ScannerFiles.ButtonInstallConfigurationFiles);
        }

        private static string BackupsOf(string scanner)
        {
            // Deletes and recreates the scanner's folder under the data directory so backup tests
            // start with no backup folders, and returns its full path.
            string folder = Path.Combine(Ui.DataDir, scanner);
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
            return Directory.CreateDirectory(folder).FullName;
        }

        [Fact]
        public void StartShowsEveryPaneAndReappliesTheLanguage()
        {
            WithForm(() =>
            {
                // Each of the six panes must be an MDI child of this form and visible once Show
                // and DoEvents have run.
                foreach (Form pane in new Form[] { form.ScanControllers, form.EventsLogBox, form.ScannerFiles, form.ScannerSettings, form.JobControl, form.BridgeWaitEvent })
                {
                    Assert.Same(form, pane.MdiParent);
                    Assert.True(pane.Visible);
                }
                // This is the UI culture of the shared runner thread after the form started.
                Assert.Equal("en-US", Thread.CurrentThread.CurrentUICulture.Name);
                // With nothing locked, deleting files and changing network settings start
                // disabled.
                Assert.False(form.ScannerFiles.ButtonDeleteSelectedFiles.Enabled);
                Assert.False(form.ScannerSettings.ButtonChangeNetworkSettings.Enabled);
            });
        }

        [Fact]
        public void SelectingAScannerFillsThePanesAndAsksItsIfconfigPage()
        {
            WithForm(() =>
            {
                Assert.True(discovery.Select("ctl1.local"));
                // The address, SFTP support and mask lines are checked independently, so their
                // order in the log does not matter.
                Assert.True(Logged("IP Address: 127.0.0.2"));
                Assert.True(Logged("ScannerSupportsSftp: True"));
                Assert.True(Logged("Net mask: 255.255.255.0"));
                Assert.Equal("255.255.255.0", form.ScannerSettings.netMaskCtrl.Text);
                Assert.Contains("MyJob.xml", form.ScannerFiles.ListBoxScannerFiles.Items.Cast<string>());
                Assert.Equal("ctl1", form.ScannerSettings.textBoxHostName.Text);
                // IpAddressCurrent is not public, so it is read by reflection.
                Assert.Equal("127.0.0.2", ((Control)Ui.Field(form.ScannerSettings, "IpAddressCurrent")).Text);
                Assert.True(form.ScannerFiles.buttonBackupAllFiles.Enabled);
                Assert.True(form.ButtonShowVersionInformation.Enabled);
                // Selecting alone fills the panes but does not lock the scanner.
                Assert.False(form.ScannerIsLocked);
            });
        }

        [Fact]
        public void SelectingAnEmulatorWithoutSftpWarnsAndReadsDhcp()
        {
            WithForm(() =>
            {
                Assert.True(discovery.Select("ctl2.local"));
                // ctl2.local has no SFTP, so a message box is expected; the Answerer records and
                // closes it.
                Assert.True(Answered("SFTP could not be started"));
                Assert.True(Logged("ScannerSupportsSftp: False"));
                Assert.True(Logged("SCANNER IS EMULATED"));
                Assert.True(Logged("Scanner is using DHCP"));
                Assert.True(form.ScannerSettings.checkBoxUseDhcp.Checked);
                // Selecting ctl3.local afterwards clears the DHCP box again, so the box follows
                // each selection instead of staying set.
                Assert.True(discovery.Select("ctl3.local"));
                Assert.True(Logged("Net mask: 255.255.0.0"));
                Assert.False(form.ScannerSettings.checkBoxUseDhcp.Checked);
            });
        }

        [Fact]
        public void UnreachableIfconfigPageIsLogged()
        {
            string ini = ScannerPath("ctl1.local", "scanner.ini");
            Restoring(ini, original =>
            {
                File.WriteAllText(ini, original.Replace("127.0.0.2", "127.255.255.255"));
                WithForm(() =>
                {
                    Assert.True(discovery.Select("ctl1.local"));
                    Assert.True(Logged("Unable to identify if scanner is using DHCP"));
                });
            });
        }

        [Fact]
        public void ScannerNameWithoutDomainPartIsSelectedRenamedReaddressedAndCleaned()
        {
            // Copies ctl1.local's whole folder tree to a scanner named ctl4 without a domain part;
            // file.Replace(from, to) rewrites the path prefix, for example
            // .../ctl1.local/config/network becomes .../ctl4/config/network.
            string from = Path.Combine(Ui.ScannersDir, "ctl1.local"), to = Path.Combine(Ui.ScannersDir, "ctl4");
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file.Replace(from, to)));
                File.Copy(file, file.Replace(from, to));
            }
            File.WriteAllText(ScannerPath("ctl4", "scanner.ini"), File.ReadAllText(ScannerPath("ctl1.local", "scanner.ini")).Replace("127.0.0.2", "127.0.0.5"));
            File.WriteAllText(ScannerPath("ctl4", "Obsolete.xml"), "<old/>");
            // The finally deletes the copied scanner whatever happens, because
            // ScanControllersTests waits for exactly three scanners.
            try
            {
                WithForm(() =>
                {
                    Lock("ctl4");
                    Assert.Equal("ctl4", form.ScannerSettings.textBoxHostName.Text);
                    Assert.True(Logged("Net mask: 255.255.255.0"));
                    // IndexOf returns -1 when the file is not listed, and SetSelected then throws,
                    // so a missing entry fails here.
                    form.ScannerFiles.ListBoxScannerFiles.SetSelected(form.ScannerFiles.ListBoxScannerFiles.Items.IndexOf("Obsolete.xml"), true);
                    Click(form.ScannerFiles.ButtonDeleteSelectedFiles);
                    Assert.True(Answered("Delete complete."));
                    Assert.False(File.Exists(ScannerPath("ctl4", "Obsolete.xml")));

                    form.ScannerSettings.textBoxHostName.Text = "renamed";
                    Click(form.ScannerSettings.buttonChangeScannerName);
                    Assert.Equal("renamed", File.ReadAllText(ScannerPath("ctl4", "config/hostname")));

                    // Click asserts the button is enabled, so the network controls are switched on
                    // before the DHCP change.
                    form.ScannerSettings.EnableIPChange(true);
                    form.ScannerSettings.checkBoxUseDhcp.Checked = true;
                    Click(form.ScannerSettings.ButtonChangeNetworkSettings);
                    Assert.Equal("USE_DHCP=YES", File.ReadAllText(ScannerPath("ctl4", "config/network")));
                });
            }
            finally { Directory.Delete(to, true); }
        }

        [Fact]
        public void LockEnablesAndUnlockDisablesTheControls()
        {
            WithForm(() =>
            {
                Lock("ctl1.local");
                Assert.Equal("ctl1.local", form.ScannerName);
                // A locked scanner has a nonzero handle.
                Assert.NotEqual(0u, form.ScannerHandle);
                Assert.True(form.ScannerFiles.ButtonDeleteSelectedFiles.Enabled);
                Assert.True(form.ScannerSettings.ButtonChangeNetworkSettings.Enabled);

                // Select's result is ignored; the refusal shows as a message box, and the
                // unchanged ScannerName proves the selection was not applied.
                discovery.Select("ctl2.local");
                Assert.True(Answered("Scanner select not allowed because a scanner is currently locked"));
                Assert.Equal("ctl1.local", form.ScannerName);

                Assert.True(discovery.Unlock());
                Assert.False(form.ScannerIsLocked);
                Assert.False(form.ScannerFiles.ButtonDeleteSelectedFiles.Enabled);
                Assert.False(form.ScannerSettings.ButtonChangeNetworkSettings.Enabled);
            });
        }

        [Fact]
        public void LockRefusedByAnotherOwnerIsLoggedWithTheOwner()
        {
            WithForm(() =>
            {
                // In the simulation ctl3.local is held by another owner, named internal use, so
                // Lock returns false and the log names that owner.
                Assert.True(discovery.Select("ctl3.local"));
                Assert.False(discovery.Lock());
                Assert.True(Logged("reports: SPK_RC_LOCKING_UNSUPPORTED_OPERATION"));
                Assert.True(Logged("ctl3.local is locked by internal use."));
                Assert.False(form.ScannerIsLocked);
            });
        }

        [Fact]
        public void InstallCopiesXmlFilesAndReleasesTheScanner()
        {
            string file = Path.Combine(Ui.DataDir, "Installed.xml");
            File.WriteAllText(file, "<installed/>");
            WithForm(() =>
            {
                Lock("ctl1.local");
                // The install goes through the file dialog, which ChooseFile answers with the
                // path.
                ChooseFile(file);
                Assert.True(Answered("Install complete."));
                Assert.Equal("<installed/>", File.ReadAllText(ScannerPath("ctl1.local", "Installed.xml")));
                // The scanner is no longer locked afterwards, so a successful install releases it.
                Assert.False(form.ScannerIsLocked);
            });
        }

        [Fact]
        public void InstallRefusesOtherFileTypes()
        {
            string file = Path.Combine(Ui.DataDir, "Refused.vdf");
            File.WriteAllText(file, "vdf");
            WithForm(() =>
            {
                Lock("ctl1.local");
                ChooseFile(file);
                Assert.True(Answered("One or more files have an invalid file type."));
                Assert.True(Logged("Refused.vdf"));
                Assert.False(File.Exists(ScannerPath("ctl1.local", "Refused.vdf")));
                // After the refusal the install button stays enabled for another choice.
                Assert.True(form.ScannerFiles.ButtonInstallConfigurationFiles.Enabled);
            });
        }

        [Fact]
        public void DeleteRemovesSelectedFilesButRefusesProtectedOnes()
        {
            // Obsolete.xml is created in ctl1's real folder; the second delete removes it again.
            File.WriteAllText(ScannerPath("ctl1.local", "Obsolete.xml"), "<old/>");
            WithForm(() =>
            {
                Lock("ctl1.local");
                ListBox files = form.ScannerFiles.ListBoxScannerFiles;

                files.SetSelected(files.Items.IndexOf("JobDef.xml"), true);
                // With the protected JobDef.xml selected together with Obsolete.xml, the whole
                // request is refused and neither file is removed.
                files.SetSelected(files.Items.IndexOf("Obsolete.xml"), true);
                Click(form.ScannerFiles.ButtonDeleteSelectedFiles);
                Assert.True(Answered("reserved for embedded jobs"));
                Assert.True(File.Exists(ScannerPath("ctl1.local", "Obsolete.xml")));

                files.ClearSelected();
                files.SetSelected(files.Items.IndexOf("Obsolete.xml"), true);
                // Clearing the recorded messages ties the next match to this click alone.
                answers.Messages.Clear();
                Click(form.ScannerFiles.ButtonDeleteSelectedFiles);
                Assert.True(Answered("Delete complete."));
                Assert.False(File.Exists(ScannerPath("ctl1.local", "Obsolete.xml")));
                Assert.DoesNotContain("Obsolete.xml", files.Items.Cast<string>());
                Assert.True(File.Exists(ScannerPath("ctl1.local", "JobDef.xml")));
            });
        }

        [Fact]
        public void BackupCopiesEveryScannerFileToANewFolder()
        {
            // Empties the scanner's backup folder first, so exactly one new backup folder can be
            // expected.
            string backups = BackupsOf("ctl1.local");
            WithForm(() =>
            {
                Assert.True(discovery.Select("ctl1.local"));
                Click(form.ScannerFiles.buttonBackupAllFiles);
                string backup = Assert.Single(Directory.GetDirectories(backups, "backup*"));
                // Both sides are top-level file names sorted, and Ui.ScannerFiles leaves out
                // scanner.ini, so the backup must hold every other top-level scanner file and
                // nothing more.
                Assert.Equal(Ui.ScannerFiles("ctl1.local").OrderBy(f => f), Directory.GetFiles(backup).Select(Path.GetFileName).OrderBy(f => f));
            });
        }

        [Fact]
        public void RestoreCopiesTheChosenBackupFolderToTheScanner()
        {
            string backup = Directory.CreateDirectory(Path.Combine(BackupsOf("ctl1.local"), "backup1")).FullName;
            File.WriteAllText(Path.Combine(backup, "Restored.xml"), "<restored/>");
            WithForm(() =>
            {
                Lock("ctl1.local");
                object dialog = Ui.Field(form.ScannerFiles, "folderBrowserDialogRestore");
                // The folder dialog is answered by pressing OK, accepting the folder it holds.
                answers.Dialog = open => ((Button)Ui.Field(dialog, "okButton")).PerformClick();
                Click(form.ScannerFiles.buttonRestoreAllFiles);
                Assert.True(Logged("Restoring scanner files from local backup folder"));
                Assert.Equal("<restored/>", File.ReadAllText(ScannerPath("ctl1.local", "Restored.xml")));
                Assert.Contains("Restored.xml", form.ScannerFiles.ListBoxScannerFiles.Items.Cast<string>());
            });
        }

        [Fact]
        public void RestoreWithoutBackupsSaysSo()
        {
            // Only the side effect is used: the folder is emptied so no backup exists.
            BackupsOf("ctl1.local");
            WithForm(() =>
            {
                Lock("ctl1.local");
                Click(form.ScannerFiles.buttonRestoreAllFiles);
                Assert.True(Answered("No calibration file backup folders exist for this scanner"));
            });
        }

        [Fact]
        public void ChangeHostNameUploadsTheNameFile()
        {
            string hostname = ScannerPath("ctl1.local", "config/hostname");
            Restoring(hostname, _ => WithForm(() =>
            {
                Lock("ctl1.local");
                form.ScannerSettings.textBoxHostName.Text = "renamed";
                Click(form.ScannerSettings.buttonChangeScannerName);
                // The log names the host without its domain part.
                Assert.True(Logged("Starting update procedure on host ctl1"));
                Assert.Equal("renamed", File.ReadAllText(hostname));
                form.ScannerSettings.textBoxHostName.Text = "entered";
                // OnKeyUp is protected, so it is invoked by reflection with Return, which must
                // upload the name without pressing the button.
                typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form.ScannerSettings.textBoxHostName, new object[] { new KeyEventArgs(Keys.Return) });
                Assert.Equal("entered", File.ReadAllText(hostname));
            }));
        }

        [Fact]
        public void EmptyOrTooLongHostNameIsRefused()
        {
            string hostname = ScannerPath("ctl1.local", "config/hostname");
            // No Restoring here because nothing should change; the final assertion checks the file
            // still matches.
            string original = File.ReadAllText(hostname);
            WithForm(() =>
            {
                Lock("ctl1.local");
                form.ScannerSettings.textBoxHostName.Text = "";
                Click(form.ScannerSettings.buttonChangeScannerName);
                Assert.True(Answered("The host name is missing."));
                // Eighteen characters, one over the limit the message names.
                form.ScannerSettings.textBoxHostName.Text = new string('a', 18);
                Click(form.ScannerSettings.buttonChangeScannerName);
                Assert.True(Answered("limited to 17 characters"));
                Assert.Equal(original, File.ReadAllText(hostname));
            });
        }

        [Fact]
        public void ChangeNetworkSettingsUploadsStaticOrDhcp()
        {
            string network = ScannerPath("ctl1.local", "config/network");
            Restoring(network, _ => WithForm(() =>
            {
                Lock("ctl1.local");
                form.ScannerSettings.IpAddressNew.Text = "127.0.0.9";
                form.ScannerSettings.netMaskCtrl.Text = "255.255.0.0";
                Click(form.ScannerSettings.ButtonChangeNetworkSettings);
                // A static address is written as two lines, IP_ADDRESS and NETMASK, joined by a
                // bare newline.
                Assert.Equal("IP_ADDRESS=127.0.0.9\nNETMASK=255.255.0.0", File.ReadAllText(network));
                // A successful upload disables the button, so it is re-enabled before the DHCP
                // case.
                Assert.False(form.ScannerSettings.ButtonChangeNetworkSettings.Enabled);

                form.ScannerSettings.EnableIPChange(true);
                form.ScannerSettings.checkBoxUseDhcp.Checked = true;
                Click(form.ScannerSettings.ButtonChangeNetworkSettings);
                Assert.Equal("USE_DHCP=YES", File.ReadAllText(network));
            }));
        }

        [Fact]
        public void InvalidAddressOrMaskIsRefused()
        {
            string network = ScannerPath("ctl1.local", "config/network");
            string original = File.ReadAllText(network);
            WithForm(() =>
            {
                Lock("ctl1.local");
                // Each invalid value is paired with a valid other one, so each message is tied to
                // its own field.
                form.ScannerSettings.IpAddressNew.Text = "no address";
                form.ScannerSettings.netMaskCtrl.Text = "255.255.0.0";
                Click(form.ScannerSettings.ButtonChangeNetworkSettings);
                Assert.True(Answered("Invalid IP address."));
                form.ScannerSettings.IpAddressNew.Text = "127.0.0.9";
                form.ScannerSettings.netMaskCtrl.Text = "no mask";
                Click(form.ScannerSettings.ButtonChangeNetworkSettings);
                Assert.True(Answered("Invalid net mask."));
                Assert.Equal(original, File.ReadAllText(network));
                // After a refusal the button stays enabled, unlike after a successful upload.
                Assert.True(form.ScannerSettings.ButtonChangeNetworkSettings.Enabled);
            });
        }

        [Fact]
        public void VersionInformationIsReadAgainWhenTheFileChanges()
        {
            string file = Path.Combine(Ui.DataDir, Form1.FirmwareBundleVersionsFileName);
            Restoring(file, original => WithForm(() =>
            {
                Assert.True(discovery.Select("ctl1.local"));
                Click(form.ButtonShowVersionInformation);
                Assert.True(Logged("Scan controller firmware  P30-001234  4.2.1"));

                File.WriteAllText(file, original.Replace("4.2.1", "4.3.0"));
                // The write time is pushed a minute ahead so the change is seen even if the
                // rewrite lands within the file system's timestamp resolution.
                File.SetLastWriteTimeUtc(file, DateTime.UtcNow.AddMinutes(1));
                Click(form.ButtonShowVersionInformation);
                Assert.True(Logged("Scan controller firmware  P30-001234  4.3.0"));
            }));
        }

        [Fact]
        public void LogQueuesLinesUntilLoadedAndColoursThem()
        {
            // The log window is used on its own here, without Form1.
            Ui.Run(() =>
            {
                using (Log log = new Log())
                {
                    // A line displayed before Show is held until the window loads and then appears
                    // before later lines.
                    log.display("queued", EventsMsgType.ERROR);
                    log.Show();
                    log.display("shown", EventsMsgType.SUCCESS);
                    RichTextBox box = (RichTextBox)Ui.Field(log, "EventsLogBox");
                    Assert.True(Ui.Pump(() => box.Text.Contains("shown")));
                    // Carriage returns are removed so the check does not depend on line endings.
                    Assert.Equal("queued\nshown\n", box.Text.Replace("\r", ""));
                    // queued covers positions 0 to 5, the newline is at 6, and shown covers 7 to
                    // 11, so each selection reads the colour of one line.
                    box.Select(0, 6);
                    Assert.Equal(EventsMsgType.ERROR.TranslateToColor().ToArgb(), box.SelectionColor.ToArgb());
                    box.Select(7, 5);
                    Assert.Equal(EventsMsgType.SUCCESS.TranslateToColor().ToArgb(), box.SelectionColor.ToArgb());
                }
            });
        }
    }
}
