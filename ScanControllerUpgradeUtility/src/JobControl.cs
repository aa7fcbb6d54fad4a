/*
 * Shows the selected scanner's job files in a list, with Start and Stop buttons that set Form1's
 * _monitor_job_status. Start also reloads the list through ScanPackLib using the form's current
 * handle. The two buttons are kept enabled opposite to each other. The pane starts disabled until
 * EnableWindowSelectedState is called.
 */
using System;
using System.Windows.Forms;
using ScanPackHelper;
using ThreeDScanning;
using WeifenLuo.WinFormsUI.Docking;

namespace ScanControllerUpgradeUtility
{
    /// <summary>
    /// The job control pane: lists the selected scanner's job files and starts or stops
    /// monitoring their status.
    /// </summary>
    public class JobControl : DockContent
    {
        private Form1 form;
        public ListBox ListBoxJobFiles = new ListBox { Dock = DockStyle.Fill };
        public Button buttonStart = new Button { Text = "Start", Dock = DockStyle.Bottom };
        public Button buttonStop = new Button { Text = "Stop", Dock = DockStyle.Bottom };

        public JobControl(Form1 form)
        {
            this.form = form;
            Text = TabText = "JobControl";
            Controls.Add(ListBoxJobFiles);
            Controls.Add(buttonStart);
            Controls.Add(buttonStop);
            buttonStart.Click += (sender, e) => MonitorJobStatus(true);
            buttonStop.Click += (sender, e) => MonitorJobStatus(false);
            // Disabled until EnableWindowSelectedState or Form1.JobControls enables it.
            Enabled = false;
        }

        /// <summary>
        /// Start and Stop are enabled opposite to each other, so only one can be pressed at a time.
        /// </summary>
        private void MonitorJobStatus(bool monitor)
        {
            form._monitor_job_status = monitor;
            form.buttonStartEnable(!monitor);
            form.buttonStopEnable(monitor);
            if (monitor)
                RefreshJobFileList();
        }

        public void RefreshJobFileList()
        {
            ScanPackLib.ScannerFileBag fileBag = new ScanPackLib.ScannerFileBag();
            uint numFiles = 0;
            // Asks for at most 100 entries; numFiles receives how many were filled in.
            SPK_RC rc = (SPK_RC)ScanPackLib.spk_scanner_file_list(form.ScannerHandle, ref fileBag, 100, ref numFiles);
            // On failure the list shown is left as it was.
            if (rc != SPK_RC.SPK_RC_OK)
            {
                form.LogMsg(form.EventsLogBox, form.ScanPackFailedMessage(rc), EventsMsgType.error);
                return;
            }
            ListBoxJobFiles.Items.Clear();
            for (int ctr = 0; ctr < numFiles; ctr++)
            {
                string name = fileBag.scanner_file[ctr].name;
                // Keeps names with "job" anywhere, in any case: "MyJob1.xml" is listed,
                // "config.xml" is not.
                if (name.IndexOf("job", StringComparison.OrdinalIgnoreCase) >= 0)
                    ListBoxJobFiles.Items.Add(name);
            }
        }

        public void EnableWindowSelectedState()
        {
            Enabled = true;
        }
    }
}
