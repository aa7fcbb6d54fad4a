/*
 * A dockable, read-only log window that shows colored lines of text. Lines sent to display before
 * the window loads are queued, then replayed in arrival order by OnLoad. Later lines are posted to
 * the UI thread with BeginInvoke, so any thread may call display. The messageQueue lock guards
 * both the queue and isLoaded. localize stores a chosen UI language in settings and applies it.
 */
using FirmwareUpdateUtilities.Extensions;
using EVRARIAWeld.Helpers;
using ScanControllerUpgradeUtility.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ThreeDScanning;
using WeifenLuo.WinFormsUI.Docking;

namespace ScanControllerUpgradeUtility
{
    public partial class Log : DockContent
    {
        /// <summary>
        /// Set only once, in OnLoad; after that, display stops queuing.
        /// </summary>
        private bool isLoaded = false;
        Queue<Tuple<string, EventsMsgType>> messageQueue;
        public Log()
        {
            InitializeComponent();

            messageQueue = new Queue<Tuple<string, EventsMsgType>>();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Other threads' lines wait on the lock until the queued lines are replayed.
            lock (messageQueue)
            {
                isLoaded = true;

                while (messageQueue.Count > 0)
                {
                    var tuple = messageQueue.Dequeue();
                    // isLoaded is already true here, so each replayed line goes through
                    // BeginInvoke rather than back into the queue. Re-entering the same lock on
                    // this thread does not block.
                    display(tuple.Item1, tuple.Item2);
                }
            }
        }

        public void display(string msg, EventsMsgType msgType)
        {
            try
            {
                lock (messageQueue)
                {
                    if (!isLoaded)
                    {
                        messageQueue.Enqueue(new Tuple<string, EventsMsgType>(msg, msgType));
                        return;
                    }

                    // Posts the update without waiting, so the caller never blocks on the UI
                    // thread. Lines still appear in the order they were posted.
                    this.BeginInvoke(new MethodInvoker(() =>
                    {
                        // Setting SelectionColor before appending colors only the new line; the
                        // old color is restored afterwards.
                        Color originalColor = EventsLogBox.SelectionColor;
                        EventsLogBox.SelectionColor = msgType.TranslateToColor();
                        EventsLogBox.AppendText(msg);
                        EventsLogBox.AppendText(Environment.NewLine);
                        EventsLogBox.SelectionLength = 0;
                        // Moves the caret to the end so that ScrollToCaret shows the newest line.
                        EventsLogBox.SelectionStart = this.EventsLogBox.Text.Length;
                        EventsLogBox.ScrollToCaret();
                        EventsLogBox.SelectionColor = originalColor;
                    }));
                }
            }
            catch
            {
                // Do nothing if the window is disposed.
            }
        }

        private void EventsLogBox_MouseEnter(object sender, EventArgs e)
        {
            EventsLogBox.Focus();
        }

        /// <summary>
        /// Sets the Language to be used by each of the controls on the window and the message boxes
        /// </summary>
        public void localize(string language)
        {
            // A null or empty language keeps the stored setting, but the culture is still applied
            // from it.
            if (!string.IsNullOrEmpty(language))
            {
               Settings.Default.Language = language;
                Settings.Default.Save();
            }
            AppCulture.UICulture = new CultureInfo(Settings.Default.Language);
        }

        private void Log_MouseEnter(object sender, EventArgs e)
        {
            Focus();
        }
    }
}
