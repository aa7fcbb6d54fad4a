/*
 * Tests the scanner list control by itself, hosted in a bare form on the shared STA thread.
 * WithControl builds the control, records its log and connection events, adds the image columns,
 * calls Init and waits until three simulated scanners are listed, then runs the test and closes
 * the control. Grid clicks are raised by invoking the grid's protected OnCellContentClick by
 * reflection. xUnit creates a new instance for each test, so the recorded lists start empty each
 * time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ThreeDScanning;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The ThreeDScanning.ScanControllers control hosted in a form, as the example does.
    /// </summary>
    public class ScanControllersTests
    {
        /// <summary>
        /// The handlers add to both lists under a lock on the list, and Logged reads under the same
        /// lock.
        /// </summary>
        private readonly List<LogEventArgs> log = new List<LogEventArgs>();
        private readonly List<ConnectionStatusChangedArgs> connections = new List<ConnectionStatusChangedArgs>();
        private ScanControllers control;
        private DataGridView grid;

        private void WithControl(Action test)
        {
            Ui.Run(() =>
            {
                control = new ScanControllers { Dock = DockStyle.Fill };
                control.LogEvent += (s, e) => { lock (log) log.Add(e); };
                control.ConnectionStatusChanged += (s, e) => { lock (connections) connections.Add(e); };
                grid = Ui.Find<DataGridView>(control);
                // Mono's grid makes no column for the byte[] image fields; the host adds them.
                foreach (string column in new[] { "StatusImage", "LockButton", "UnlockButton" })
                    grid.Columns.Add(new DataGridViewImageColumn { Name = column, DataPropertyName = column });
                using (Form host = new Form())
                {
                    host.Controls.Add(control);
                    host.Show();
                    // Init must succeed, then ScannersList is polled while messages are pumped
                    // until it holds the three simulated scanners.
                    Assert.True(control.Init());
                    Assert.True(Ui.Pump(() => control.ScannersList.Count == 3));
                    try { test(); }
                    catch { control.Close(); throw; }
                    Assert.True(control.Close());
                }
            });
        }

        private void Click(string scanner, string column)
        {
            // First throws if no row carries that name.
            int row = grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["Name"].Value == scanner).Index;
            typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { new DataGridViewCellEventArgs(grid.Columns[column].Index, row) });
        }

        private bool Logged(string text)
        {
            lock (log) return log.Any(e => e.Message.Contains(text));
        }

        [Fact]
        public void InitListsEveryScannerAndFilterNarrowsTheRows()
        {
            WithControl(() =>
            {
                Assert.Equal("kn_available", control.ScannersList["ctl1.local"]);
                Assert.Equal("kn_not_available", control.ScannersList["ctl3.local"]);
                // The filter leaves only ctl2.local; the grid's new-row placeholder is excluded
                // from the comparison.
                control.FilterScanners("ctl2");
                Assert.Equal(new[] { "ctl2.local" }, grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => (string)r.Cells["Name"].Value));
            });
        }

        [Fact]
        public void CloseStopsMonitoringAfterGridClicks()
        {
            string added = Path.Combine(Ui.ScannersDir, "ctl4.local");
            WithControl(() =>
            {
                // Three clicks on the name cell come before Close, and WithControl then calls
                // Close a second time, which must still return true.
                for (int i = 0; i < 3; i++)
                    Click("ctl1.local", "Name");
                Assert.True(control.Close());
                Directory.CreateDirectory(added);
                try
                {
                    File.WriteAllText(Path.Combine(added, "scanner.ini"), "ip=127.0.0.5\n");
                    // A fourth scanner appears after Close, and a 2500 ms pump must not see it
                    // listed; the finally removes its folder.
                    Assert.False(Ui.Pump(() => control.ScannersList.Count == 4, 2500));
                }
                finally { Directory.Delete(added, true); }
            });
        }

        [Fact]
        public void LockAndUnlockByButtonAndByConnect()
        {
            WithControl(() =>
            {
                Click("ctl1.local", "LockButton");
                Assert.True(Ui.Pump(() => Logged("Locked ctl1.local")));
                Assert.Equal("ctl1.local", control.ConnectedScannerName);
                Assert.NotEqual(0u, control.ScannerHandle);
                Click("ctl1.local", "UnlockButton");
                Assert.Equal("", control.ConnectedScannerName);

                control.Connect("ctl2.local");
                Assert.Equal("ctl2.local", control.ConnectedScannerName);
                control.Disconnect("ctl2.local");
                Assert.Equal("", control.ConnectedScannerName);
                // Each change is recorded as the connected flag and the last connected name;
                // disconnects carry an empty name.
                lock (connections)
                    Assert.Equal(new[] { "True ctl1.local", "False ", "True ctl2.local", "False " }, connections.Select(c => c.GetConnected() + " " + c.GetLastConnected()));
            });
        }

        [Fact]
        public void ScannerLockedByAnotherOwnerIsRefusedAndReported()
        {
            WithControl(() =>
            {
                // ctl3.local is owned by internal use, so Connect fails and no connection event is
                // raised.
                control.Connect("ctl3.local");
                Assert.Equal("", control.ConnectedScannerName);
                Assert.True(Logged("Error locking sync domain ctl3.local"));
                Assert.True(Logged("Connection failed"));
                Assert.Empty(connections);
            });
        }

        [Fact]
        public void HeldScannerThatVanishesIsReleasedAndLockedAgainWhenBack()
        {
            string ini = Path.Combine(Ui.ScannersDir, "ctl1.local", "scanner.ini");
            WithControl(() =>
            {
                Click("ctl1.local", "LockButton");
                Assert.True(Ui.Pump(() => control.ConnectedScannerName == "ctl1.local"));
                Click("ctl2.local", "Name");
                // Moving scanner.ini away makes ctl1 vanish; the pump waits until the lock is
                // released and two events are recorded, and the finally moves the file back.
                File.Move(ini, ini + ".gone");
                try { Assert.True(Ui.Pump(() => control.ConnectedScannerName == "" && connections.Count == 2)); }
                finally { File.Move(ini + ".gone", ini); }
                // Once the file is back, the control locks ctl1 again by itself, raising a third
                // event.
                Assert.True(Ui.Pump(() => connections.Count == 3));
                Assert.Equal("ctl1.local", control.ConnectedScannerName);
                lock (connections)
                    Assert.Equal(new[] { "True ctl1.local", "False ", "True ctl1.local" }, connections.Select(c => c.GetConnected() + " " + c.GetLastConnected()));
                // Releasing ctl1 here lets WithControl close a control with no scanner held.
                control.Disconnect("ctl1.local");
            });
        }

        [Fact]
        public void NameClickRaisesScannerInfo()
        {
            WithControl(() =>
            {
                ScanControllerInfo info = null;
                // info is read straight after Click, so the event is raised during the click
                // itself.
                control.ScanControllerInfo += (s, e) => info = e.Info;
                Click("ctl3.local", "Name");
                Assert.Equal("Scan controller SC-30", info.Model);
                Assert.Equal("SC30-0003", info.SerialNo);
                Assert.Equal("Busy", info.Message);
                Assert.Equal(12.5f, info.Power);
                Assert.Equal("127.0.0.4", info.IPAddress);
                Assert.Equal("0x1", info.StatusCode);
                Assert.Equal("internal use", info.Owner);
            });
        }

        [Fact]
        public void DisconnectingAnUnknownScannerIsLogged()
        {
            WithControl(() =>
            {
                // An unknown name is only logged and raises no connection event.
                control.Disconnect("nosuch.local");
                Assert.True(Logged("Disconnecting from nosuch.local"));
                Assert.True(Logged("Error aquiring sync domain... nosuch.local"));
                Assert.Empty(connections);
            });
        }
    }
}
