/*
 * Hosts the ScanControllers control in a window: Init on load, Close on closing, and every log
 * message, connection change and clicked scanner's details written to the console.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ThreeDScanning;

namespace Example
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();

            ScanControllers scanControllers = new ScanControllers { Dock = DockStyle.Fill };
            scanControllers.LogEvent += (s, e) => Console.WriteLine("[{0}] {1}", e.MsgType, e.Message);
            scanControllers.ConnectionStatusChanged += (s, e) => Console.WriteLine("Connected: {0} {1}", e.GetConnected(), e.GetLastConnected());
            scanControllers.ScanControllerInfo += (s, e) => Console.WriteLine("Info: {0} {1} {2}", e.Info.Name, e.Info.Model, e.Info.IPAddress);

            // Mono's grid makes no column for the byte[] image fields, so on Mono they are added
            // by name before Init binds the table.
            if (Type.GetType("Mono.Runtime") != null)
                foreach (string column in new[] { "StatusImage", "LockButton", "UnlockButton" })
                    scanControllers.Controls.OfType<DataGridView>().First().Columns.Add(new DataGridViewImageColumn { Name = column, DataPropertyName = column });

            Form form = new Form { Text = "Scan Controllers", Width = 400, Height = 300 };
            form.Controls.Add(scanControllers);
            form.Load += (s, e) => Console.WriteLine("Init: {0}", scanControllers.Init());
            form.FormClosing += (s, e) => scanControllers.Close();

            // Reports the scanners shown every few seconds.
            Timer timer = new Timer { Interval = 3000 };
            timer.Tick += (s, e) => Console.WriteLine("Scanners: {0}", string.Join(", ", scanControllers.ScannersList));
            form.Shown += (s, e) => timer.Start();

            Application.Run(form);
        }
    }
}
