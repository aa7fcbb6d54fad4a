/*
 * Provides a dockable panel that lists the XML and VDF files on the connected scanner and lets the
 * user install, delete, back up and restore them. Each action goes through the owning main form
 * for the scanner handle, name and home path, for logging and for error display, and calls the
 * ScanPackLib native functions directly for copying, removing and listing files. Deleting and
 * restoring rebuild the list afterwards so it matches the scanner. Restore can start from the
 * button, where the user picks a folder, or from a caller that passes a scanner name as the
 * sender, which restores the newest backup without a dialog. Progress messages go to the
 * maintenance event when it has subscribers and to the form's log otherwise.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using ScanPackHelper;
using WeifenLuo.WinFormsUI.Docking;
using ThreeDScanning;

namespace ScanControllerUpgradeUtility
{
    using ScanControllerUpgradeUtility.Properties;

    public class ScannerFiles : DockContent
    {
        /// <summary>
        /// Files that are created and maintained by the scanner's embedded "Jobs and parameters" feature.
        /// These cannot be deleted through ScanControllerUpgrader.
        /// </summary>
        private static readonly HashSet<string> StoredJobsReservedFileNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "JobDef.xml",
            "init.vdf",
            "ResetFeedback.vdf",
            "InvalidCommandFeedback.vdf",
            "FieldbusStatuses.xml"
        };
        /// <summary>
        /// Owning main form, used by every action here for the scanner handle, name, home path, log
        /// box and error display.
        /// </summary>
        private Form1 form;
        private IContainer components;
        private SplitContainer splitContainer1;
        private OpenFileDialog openFileDialogVersionArchive;
        private FolderBrowserDialog folderBrowserDialogRestore;
        private TableLayoutPanel tableLayoutPanel1;
        public Button buttonBackupAllFiles;
        public Button buttonRestoreAllFiles;
        public Button ButtonDeleteSelectedFiles;
        public Button ButtonInstallConfigurationFiles;
        public ListBox ListBoxScannerFiles;
        /// <summary>
        /// Raised by LogEvent; when nothing is subscribed, the restore code writes its messages to
        /// the form's log instead.
        /// </summary>
        public event EventHandler<EventArgsScannerMaintenanceMessage> ScannerMaintenanceMessageEvent;
        public ScannerFiles(Form1 form)
        {
            // The controls and their handlers are built first, so none of the click handlers can
            // run before the form reference is stored.
            InitializeComponent();
            this.form = form;
        }

        /// <summary>
        /// Installs the scanner configuration files.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ButtonInstallConfigurationFiles_Click(object sender, EventArgs e)
        {
            // The dialog opens in the folder named by SPK_DATA_DIR; if the variable is unset, the
            // null concatenates to just a backslash.
            openFileDialogVersionArchive.InitialDirectory = Environment.GetEnvironmentVariable("SPK_DATA_DIR") + @"\";
            openFileDialogVersionArchive.Filter = "XML files (*.xml)|*.xml";
            openFileDialogVersionArchive.FilterIndex = 1;
            openFileDialogVersionArchive.RestoreDirectory = true;

            if (openFileDialogVersionArchive.ShowDialog() == DialogResult.OK)
            //Get the path of specified file
            {
                try
                {
                    string fileNameToPut;

                    // Multiselect is on, so this is the number of chosen files; SafeFileNames
                    // holds names without folders.
                    int fileCount = openFileDialogVersionArchive.SafeFileNames.GetLength(0);
                    // All picks come from one dialog folder, so the folder of the first selected
                    // file is used as the source for every name.
                    string fileFromPath = Path.GetDirectoryName(openFileDialogVersionArchive.FileName) + Path.DirectorySeparatorChar;

                    string destinationPath = form.ScannerInfo.m_LaserPathHome;
                    form.LogMsg(form.EventsLogBox, string.Format(Resources.ThisContentWillBeOverwrittenOnReboot, destinationPath), EventsMsgType.highlight);
                    // Scanner controls stay disabled while the install runs; the invalid-type
                    // branch below enables them again before it returns.
                    form.ScannerUpgradeControls(Form1.EdControl.DISABLE);

                    //verify all file types before proceeding
                    bool invalidFileType = false;
                    // Every name is checked before anything is copied, so one non-XML name stops
                    // the whole batch with no file sent; each bad name is logged.
                    for (int ctr = 0; ctr < fileCount; ctr++)
                    {
                        fileNameToPut = openFileDialogVersionArchive.SafeFileNames[ctr];
                        if (!form.validFileType(new string[] { ".xml" }, fileNameToPut))
                        {
                            invalidFileType = true;
                            form.LogMsg(form.EventsLogBox, string.Format(Resources.InvalideFileType, fileNameToPut), EventsMsgType.error);
                        }
                    }
                    if (invalidFileType)
                    {
                        form.Error(Resources.OneOrMoreInvalideFileType);
                        form.ScannerUpgradeControls(Form1.EdControl.ENABLE);
                        return;
                    }

                    UseWaitCursor = true;
                    Cursor.Current = Cursors.WaitCursor;

                    bool transferError = false;
                    // Each file is sent with a PUT copy into the scanner home path; one failure is
                    // logged and flagged but does not stop the rest.
                    for (int ctr = 0; ctr < fileCount; ctr++)
                    {
                        fileNameToPut = openFileDialogVersionArchive.SafeFileNames[ctr];

                        if ((SPK_RC)ScanPackLib.spk_copy_file(form.ScannerHandle, fileNameToPut, fileFromPath, destinationPath, CopyDirection.PUT) == SPK_RC.SPK_RC_OK)
                            form.LogMsg(form.EventsLogBox, string.Format(Resources.TransferFileSuccess, fileNameToPut), EventsMsgType.highlight);
                        else
                        { transferError = true; form.LogMsg(form.EventsLogBox, string.Format(Resources.TransferFileFail, fileNameToPut), EventsMsgType.error); }

                        // Pumps pending window messages so log lines appear between transfers
                        // instead of all at the end.
                        Application.DoEvents();
                    }
                    if (transferError)
                    {
                        form.Error(Resources.OneOrMoreTransferFileFail);
                    }

                    // Runs after the copy loop even when some transfers failed.
                    form.UnlockAndCloseSyncDomain();

                    MessageBox.Show(Resources.InstallComplete, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception ex)
                {
                    form.Error(string.Format(Resources.Exception, ex));
                }
                finally
                {
                    // Runs on every exit from the try, including the early return for invalid
                    // types, so the wait cursor never stays on.
                    Cursor.Current = Cursors.Default;
                    UseWaitCursor = false;
                }
            }
        }
        /// <summary>
        /// Deletes the selected files.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ButtonDeleteSelectedFiles_Click(object sender, EventArgs e)
        {
            try
            {
                // Selected names are matched against the reserved set case-insensitively, so
                // "jobdef.XML" is caught as well as "JobDef.xml".
                List<string> protectedSelectedFiles = ListBoxScannerFiles.SelectedItems
                    .Cast<object>()
                    .Select(item => item.ToString())
                    .Where(StoredJobsReservedFileNames.Contains)
                    .ToList();

                // If any reserved file is selected, nothing is deleted, not even the unreserved
                // files in the same selection.
                if (protectedSelectedFiles.Count > 0)
                {
                    MessageBox.Show(
                        string.Format(
                            Resources.EmbeddedJobsProtectedFileDeletionBlocked,
                            string.Join(Environment.NewLine, protectedSelectedFiles)),
                        "",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    // Returning here also skips the list refresh and the completion message, which
                    // sit after the try block.
                    return;
                }

                string localDataFolder = Environment.GetEnvironmentVariable("SPK_DATA_DIR") + @"\";
                // The scanner's dotted suffix is stripped to find the local backup folder; a name
                // with no '.' is used whole.
                string scannerNameWithoutDomain = form.ScannerName.Contains(".") ? form.ScannerName.Substring(0, form.ScannerName.LastIndexOf(".")) : form.ScannerName;
                // For ScannerName "scan.a.b" the local folder becomes SPK_DATA_DIR\scan.a, because
                // only the last dot segment is removed.
                string localScannerBackupFolderName = Path.Combine(localDataFolder, scannerNameWithoutDomain);
                for (int ctr = 0; ctr < ListBoxScannerFiles.SelectedItems.Count; ctr++)
                {
                    string fileToDelete = ListBoxScannerFiles.SelectedItems[ctr].ToString();
                    string fileFromPath = Path.Combine(localScannerBackupFolderName, fileToDelete);
                    form.LogMsg(form.EventsLogBox, Resources.Deleting + fileToDelete, EventsMsgType.highlight);
                    // A failed remove on the scanner is logged, but the local copy is still
                    // deleted and the loop goes on.
                    SPK_RC rc = (SPK_RC)ScanPackLib.spk_scanner_file_remove(form.ScannerHandle, fileToDelete);
                    if (rc != SPK_RC.SPK_RC_OK)
                        form.LogMsg(form.EventsLogBox, form.ScanPackFailedMessage(rc), EventsMsgType.error);
                    // The local delete has its own try, so a failure here is reported and the
                    // remaining selected files are still processed.
                    try
                    {
                        File.Delete(fileFromPath);
                    }
                    catch (Exception ex)
                    {
                        form.Error(ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                form.Error(ex.Message);
            }
            // Reached after either catch as well, so the list is rebuilt from the scanner even
            // when a delete threw.
            RefreshCurrentConfigurationFileList();
            MessageBox.Show(Resources.DeleteComplete, "", MessageBoxButtons.OK, MessageBoxIcon.Information);

        }

        /// <summary>
        /// Clears the current configuration file list.
        /// </summary>
        public void ClearCurrentConfigurationFileList()
        {
            ListBoxScannerFiles.Items.Clear();
        }
        /// <summary>
        /// Refreshes the current configuration file list.
        /// </summary>
        /// <returns></returns>
        public SPK_RC RefreshCurrentConfigurationFileList()
        {
            try
            {
                SPK_RC rc;
                ScanPackLib.ScannerFileBag fileBag = new ScanPackLib.ScannerFileBag();
                // Asks the library for at most 100 entries; numFiles receives how many it filled
                // in.
                uint maxFiles = 100;
                uint numFiles = 0;
                rc = (SPK_RC)ScanPackLib.spk_scanner_file_list(form.ScannerHandle, ref fileBag, maxFiles, ref numFiles);

                // On failure the current list is left as it was and the library's code is returned
                // to the caller.
                if (rc != SPK_RC.SPK_RC_OK)
                {
                    form.LogMsg(form.EventsLogBox, form.ScanPackFailedMessage(rc), EventsMsgType.error);
                    return rc;
                }

                // Cleared only after a successful listing, so a failed refresh never shows an
                // empty list.
                ListBoxScannerFiles.Items.Clear();
                for (int ctr = 0; ctr < numFiles; ctr++)
                {
                    string name = fileBag.scanner_file[ctr].name;
                    // EndsWith here is case-sensitive, so "a.xml" and "b.vdf" are shown but
                    // "C.XML" is not.
                    if (name.EndsWith(".xml") || name.EndsWith(".vdf"))
                    {
                        ListBoxScannerFiles.Items.Add(name);
                    }
                }

                return SPK_RC.SPK_RC_OK;
            }
            catch (Exception ex)
            {
                form.Error(ex.Message);
                // Exceptions are shown to the user and reported to the caller as SPK_RC_FAIL.
                return SPK_RC.SPK_RC_FAIL;
            }

        }

        /// <summary>
        /// Handles the Click event of the backupAllFiles control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        public void buttonBackupAllFiles_Click(object sender, EventArgs e)
        {
            try
            {
                UseWaitCursor = true;
                Cursor.Current = Cursors.WaitCursor;
                string directoryName = "";
                // The backup itself is done by the owning form; this handler only sets the wait
                // cursor and reports exceptions.
                form.BackupScannerFiles(ref directoryName);

            }
            catch (Exception ex)
            {
                form.Error(string.Format(Resources.Exception, ex));
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                UseWaitCursor = false;
            }
        }

        /// <summary>
        /// Logs the event.
        /// </summary>
        /// <param name="scannerName">Name of the scanner.</param>
        /// <param name="message">The message.</param>
        /// <param name="msgType">Type of the MSG.</param>
        /// <returns></returns>
        public bool LogEvent(string scannerName, string message, EventsMsgType msgType)
        {
            // The result tells callers whether anyone was subscribed, and they write to the form's
            // log themselves when it is false.
            bool retVal = ScannerMaintenanceMessageEvent != null;
            if (retVal)
            {
                // Copying the delegate to a local means a handler removed between the check and
                // the call cannot cause a null invocation.
                EventHandler<EventArgsScannerMaintenanceMessage> handler = ScannerMaintenanceMessageEvent;
                if (handler != null)
                {
                    handler(this, new EventArgsScannerMaintenanceMessage(scannerName, message, msgType));
                }
            }
            return retVal;
        }

        /// <summary>
        /// Handles the Click event of the restoreAllFiles control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        public void buttonRestoreAllFiles_Click(object sender, EventArgs e)
        {
            string scannerName = string.Empty;
            try
            {
                UseWaitCursor = true;
                Cursor.Current = Cursors.WaitCursor;

                // Backups are subfolders of SPK_DATA_DIR\<ScannerName> whose names start with
                // "backup", using the full scanner name.
                string[] localPaths = Directory.GetDirectories(Environment.GetEnvironmentVariable("SPK_DATA_DIR") + @"\" + form.ScannerName, "backup*");
                if (localPaths.Length > 0)
                {
                    string backupDirectory = string.Empty;
                    // A string sender carries the scanner name and selects the newest backup with
                    // no dialog; a button click lets the user pick the folder.
                    if (sender is string)
                    {
                        scannerName = sender as string;
                        bool backupFileExists = false;
                        // Keys sort by creation time in ascending order, so the last value is the
                        // newest: of folders made at 09:00 and 10:00, the 10:00 one is used. Two
                        // folders with the same creation time make Add throw, which the outer
                        // catch reports.
                        SortedDictionary<DateTime, DirectoryInfo> sorted = new SortedDictionary<DateTime, DirectoryInfo>();
                        foreach (string localPath in localPaths)
                        {
                            DirectoryInfo directoryInfo = new DirectoryInfo(localPath);
                            sorted.Add(directoryInfo.CreationTime, directoryInfo);
                            backupFileExists = true;
                        }
                        if (!backupFileExists)
                        {
                            string message = string.Format(Resources.FormatScannerMaintenanceNoBackupFoldersExistForScannerExceptionText, scannerName);
                            LogEvent(scannerName, message, EventsMsgType.exception);
                            form.Error(message);
                            return;
                        }
                        else
                        {
                            backupDirectory = sorted.Values.LastOrDefault().FullName;
                        }
                    }
                    else
                    {
                        scannerName = form.ScannerName;
                        folderBrowserDialogRestore.SelectedPath = localPaths[0];
                        // Cancelling the dialog leaves backupDirectory empty, so nothing is copied
                        // and nothing more is logged.
                        if (folderBrowserDialogRestore.ShowDialog() == DialogResult.OK)
                        {
                            backupDirectory = folderBrowserDialogRestore.SelectedPath;
                        }
                    }
                    if (!string.IsNullOrEmpty(backupDirectory))
                    {
                        string message =
                            string.Format("\nRestoring scanner files from local backup folder:\n{0} ...",
                            backupDirectory);
                        if (!LogEvent(scannerName, message, EventsMsgType.highlight))
                        {
                            form.LogMsg(form.EventsLogBox, message, EventsMsgType.highlight);
                        }
                        Application.DoEvents();
                        // Only files directly in the backup folder are sent; subfolders are not
                        // searched.
                        string[] localFilePaths = Directory.GetFiles(backupDirectory);
                        foreach (string localFilePath in localFilePaths)
                        {
                            // Each file is copied into the scanner home path through the form,
                            // which handles errors for each file.
                            form.CopyFileToScanner(scannerName, Path.GetFileName(localFilePath), backupDirectory, form.ScannerInfo.m_LaserPathHome);
                        }
                        // Rebuilt after all copies so the restored files show in the list.
                        RefreshCurrentConfigurationFileList();
                        if (!LogEvent(scannerName, "done", EventsMsgType.highlight))
                        {
                            form.LogMsg(form.EventsLogBox, "done", EventsMsgType.highlight);
                        }
                    }
                }
                else
                {
                    // In button mode scannerName is still empty here, so the event carries an
                    // empty scanner name.
                    string message = "No calibration file backup folders exist for this scanner";
                    LogEvent(scannerName, message, EventsMsgType.exception);
                    form.Error(message);
                }

            }
            catch (Exception ex)
            {
                // Exceptions go to both the maintenance event and the form's error display.
                string message = string.Format(Resources.Exception, ex);
                LogEvent(scannerName, message, EventsMsgType.exception);
                form.Error(message);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                UseWaitCursor = false;
            }
        }
        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <returns></returns>
        public ListBox.ObjectCollection GetItems()
        {
            // Returns the list box's own collection, so a caller that changes it changes what the
            // panel shows.
            return ListBoxScannerFiles.Items;
        }

        #region GUI Improvements
        /// <summary>
        /// Handles the MouseEnter event of the listBoxScannerFiles control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ListBoxScannerFiles_MouseEnter(object sender, EventArgs e)
        {
            // Hovering gives the list keyboard focus, so it takes key and wheel input without a
            // click.
            ListBoxScannerFiles.Focus();
        }

        /// <summary>
        /// Handles the MouseEnter event of the buttonInstallConfigurationFiles control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ButtonInstallConfigurationFiles_MouseEnter(object sender, EventArgs e)
        {
            // Shared by all four buttons as their hover handler; it moves focus to the panel
            // itself.
            Focus();
        }
        #endregion GUI Improvements

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose, not during
            // finalization; the base class then releases the docking content.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a horizontal split with a 2x2 button grid in the top panel (at least 60 pixels
        /// high) and a multi-select file list filling the bottom, and wires each button's click and
        /// hover handlers. HideOnClose hides the panel instead of destroying it when its window is
        /// closed, so it can be shown again with its state intact.
        /// </summary>
        private void InitializeComponent()
        {
            splitContainer1 = new SplitContainer();
            tableLayoutPanel1 = new TableLayoutPanel();
            buttonRestoreAllFiles = new Button();
            buttonBackupAllFiles = new Button();
            ButtonDeleteSelectedFiles = new Button();
            ButtonInstallConfigurationFiles = new Button();
            ListBoxScannerFiles = new ListBox();
            openFileDialogVersionArchive = new OpenFileDialog();
            folderBrowserDialogRestore = new FolderBrowserDialog();
            ((ISupportInitialize)splitContainer1).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // splitContainer1
            // 
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.Location = new Point(0, 0);
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Orientation = Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            splitContainer1.Panel1.AutoScroll = true;
            splitContainer1.Panel1.Controls.Add(tableLayoutPanel1);
            splitContainer1.Panel1MinSize = 60;
            // 
            // splitContainer1.Panel2
            // 
            splitContainer1.Panel2.Controls.Add(ListBoxScannerFiles);
            splitContainer1.Size = new Size(333, 365);
            splitContainer1.SplitterDistance = 60;
            splitContainer1.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.Controls.Add(buttonRestoreAllFiles, 1, 1);
            tableLayoutPanel1.Controls.Add(buttonBackupAllFiles, 1, 0);
            tableLayoutPanel1.Controls.Add(ButtonDeleteSelectedFiles, 0, 0);
            tableLayoutPanel1.Controls.Add(ButtonInstallConfigurationFiles, 0, 1);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.Padding = new Padding(5);
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.Size = new Size(333, 60);
            tableLayoutPanel1.TabIndex = 13;
            // 
            // buttonRestoreAllFiles
            // 
            buttonRestoreAllFiles.Dock = DockStyle.Fill;
            buttonRestoreAllFiles.ImeMode = ImeMode.NoControl;
            buttonRestoreAllFiles.Location = new Point(169, 33);
            buttonRestoreAllFiles.MinimumSize = new Size(0, 20);
            buttonRestoreAllFiles.Name = "buttonRestoreAllFiles";
            buttonRestoreAllFiles.Size = new Size(156, 20);
            buttonRestoreAllFiles.TabIndex = 12;
            buttonRestoreAllFiles.Text = "Restore All Files";
            buttonRestoreAllFiles.UseMnemonic = false;
            buttonRestoreAllFiles.UseVisualStyleBackColor = true;
            buttonRestoreAllFiles.Click += new EventHandler(buttonRestoreAllFiles_Click);
            buttonRestoreAllFiles.MouseEnter += new EventHandler(ButtonInstallConfigurationFiles_MouseEnter);
            // 
            // buttonBackupAllFiles
            // 
            buttonBackupAllFiles.Dock = DockStyle.Fill;
            buttonBackupAllFiles.ImeMode = ImeMode.NoControl;
            buttonBackupAllFiles.Location = new Point(169, 8);
            buttonBackupAllFiles.MinimumSize = new Size(0, 20);
            buttonBackupAllFiles.Name = "buttonBackupAllFiles";
            buttonBackupAllFiles.Size = new Size(156, 20);
            buttonBackupAllFiles.TabIndex = 11;
            buttonBackupAllFiles.Text = "Backup All Files";
            buttonBackupAllFiles.UseMnemonic = false;
            buttonBackupAllFiles.UseVisualStyleBackColor = true;
            buttonBackupAllFiles.Click += new EventHandler(buttonBackupAllFiles_Click);
            buttonBackupAllFiles.MouseEnter += new EventHandler(ButtonInstallConfigurationFiles_MouseEnter);
            // 
            // ButtonDeleteSelectedFiles
            // 
            ButtonDeleteSelectedFiles.Dock = DockStyle.Fill;
            ButtonDeleteSelectedFiles.ImeMode = ImeMode.NoControl;
            ButtonDeleteSelectedFiles.Location = new Point(8, 8);
            ButtonDeleteSelectedFiles.MinimumSize = new Size(0, 20);
            ButtonDeleteSelectedFiles.Name = "ButtonDeleteSelectedFiles";
            ButtonDeleteSelectedFiles.Size = new Size(155, 20);
            ButtonDeleteSelectedFiles.TabIndex = 8;
            ButtonDeleteSelectedFiles.Text = "Delete Selected Files";
            ButtonDeleteSelectedFiles.UseMnemonic = false;
            ButtonDeleteSelectedFiles.UseVisualStyleBackColor = true;
            ButtonDeleteSelectedFiles.Click += new EventHandler(ButtonDeleteSelectedFiles_Click);
            ButtonDeleteSelectedFiles.MouseEnter += new EventHandler(ButtonInstallConfigurationFiles_MouseEnter);
            // 
            // ButtonInstallConfigurationFiles
            // 
            ButtonInstallConfigurationFiles.Dock = DockStyle.Fill;
            ButtonInstallConfigurationFiles.ImeMode = ImeMode.NoControl;
            ButtonInstallConfigurationFiles.Location = new Point(8, 33);
            ButtonInstallConfigurationFiles.MinimumSize = new Size(0, 20);
            ButtonInstallConfigurationFiles.Name = "ButtonInstallConfigurationFiles";
            ButtonInstallConfigurationFiles.Size = new Size(155, 20);
            ButtonInstallConfigurationFiles.TabIndex = 9;
            ButtonInstallConfigurationFiles.Text = "Install XML Files";
            ButtonInstallConfigurationFiles.UseMnemonic = false;
            ButtonInstallConfigurationFiles.UseVisualStyleBackColor = true;
            ButtonInstallConfigurationFiles.Click += new EventHandler(ButtonInstallConfigurationFiles_Click);
            ButtonInstallConfigurationFiles.MouseEnter += new EventHandler(ButtonInstallConfigurationFiles_MouseEnter);
            // 
            // ListBoxScannerFiles
            // 
            ListBoxScannerFiles.Dock = DockStyle.Fill;
            ListBoxScannerFiles.FormattingEnabled = true;
            ListBoxScannerFiles.Location = new Point(0, 0);
            ListBoxScannerFiles.Name = "ListBoxScannerFiles";
            ListBoxScannerFiles.SelectionMode = SelectionMode.MultiExtended;
            ListBoxScannerFiles.Size = new Size(333, 301);
            ListBoxScannerFiles.TabIndex = 10;
            ListBoxScannerFiles.MouseEnter += new EventHandler(ListBoxScannerFiles_MouseEnter);
            // 
            // openFileDialogVersionArchive
            // 
            openFileDialogVersionArchive.FileName = "*.xml";
            openFileDialogVersionArchive.Multiselect = true;
            // 
            // folderBrowserDialogRestore
            // 
            folderBrowserDialogRestore.RootFolder = Environment.SpecialFolder.CommonApplicationData;
            folderBrowserDialogRestore.ShowNewFolderButton = false;
            // 
            // ScannerFiles
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.ControlLight;
            ClientSize = new Size(333, 365);
            Controls.Add(splitContainer1);
            DockAreas = DockAreas.Float | DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom | DockAreas.Document;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            HideOnClose = true;
            Name = "ScannerFiles";
            TabText = "Scanner Files (XML & VDF)";
            Text = "Scanner Files (XML & VDF)";
            TransparencyKey = SystemColors.Desktop;
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize)splitContainer1).EndInit();
            splitContainer1.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }

    namespace ResourcesNonForms
    {
        /// <summary>
        ///   A strongly-typed resource class, for looking up localized strings, etc.
        /// </summary>
        // This class was auto-generated by the StronglyTypedResourceBuilder
        // class via a tool like ResGen or Visual Studio.
        // To add or remove a member, edit your .ResX file then rerun ResGen
        // with the /str option, or rebuild your VS project.
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        internal class ResourceScanControllers
        {

            /// <summary>
            /// Built on first use by the ResourceManager getter and reused for every later lookup.
            /// </summary>
            private static global::System.Resources.ResourceManager resourceMan;

            /// <summary>
            /// While null, GetString uses the current thread's UI culture.
            /// </summary>
            private static global::System.Globalization.CultureInfo resourceCulture;

            [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
            internal ResourceScanControllers()
            {
            }

            /// <summary>
            ///   Returns the cached ResourceManager instance used by this class.
            /// </summary>
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
            internal static global::System.Resources.ResourceManager ResourceManager
            {
                get
                {
                    // The manager is created only when the cached field is still null, so later
                    // calls return the same instance.
                    if ((resourceMan == null))
                    {
                        global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ScanControllerUpgradeUtility.ResourcesNonForms.ResourceScanControllers", typeof(ResourceScanControllers).Assembly);
                        resourceMan = temp;
                    }
                    return resourceMan;
                }
            }

            /// <summary>
            ///   Overrides the current thread's CurrentUICulture property for all
            ///   resource lookups using this strongly typed resource class.
            /// </summary>
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
            internal static global::System.Globalization.CultureInfo Culture
            {
                get
                {
                    return resourceCulture;
                }
                set
                {
                    resourceCulture = value;
                }
            }

            /// <summary>
            ///   Looks up a localized string similar to É
            /// </summary>
            internal static string FormatEmulator
            {
                get
                {
                    // GetString returns null when the key is missing from the resources for the
                    // chosen culture.
                    return ResourceManager.GetString("FormatEmulator", resourceCulture);
                }
            }

            /// <summary>
            ///   Looks up a localized string similar to .
            /// </summary>
            internal static string local
            {
                get
                {
                    // Looked up through the same cached manager and culture override as the other
                    // strings.
                    return ResourceManager.GetString("local", resourceCulture);
                }
            }
        }
    }
}
