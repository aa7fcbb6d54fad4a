/*
 * Test helpers: the tests run one after another on one STA thread, which pumps messages until
 * what it waits for has happened, and has its modal message boxes and dialogs answered by a timer
 * on that thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    static class Ui
    {
        public static string ScannersDir => Environment.GetEnvironmentVariable("SPK_SCANNERS_DIR");
        public static string DataDir => Environment.GetEnvironmentVariable("SPK_DATA_DIR");

        // One STA thread runs every test: Mono posts async completions to the first UI thread's queue.
        private static readonly System.Collections.Concurrent.BlockingCollection<Action> tests = new System.Collections.Concurrent.BlockingCollection<Action>();
        private static Thread runner;

        public static void Run(Action test)
        {
            if (runner == null)
            {
                runner = new Thread(() => { foreach (Action next in tests.GetConsumingEnumerable()) next(); }) { IsBackground = true };
                runner.SetApartmentState(ApartmentState.STA);
                runner.Start();
            }
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                tests.Add(() => { try { test(); } catch (Exception e) { error = e; } finally { done.Set(); } });
                done.Wait();
            }
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        public static bool Pump(Func<bool> done, int milliseconds = 5000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return done();
        }

        public static T Find<T>(Control parent) where T : Control
        {
            return parent.Controls.OfType<T>().FirstOrDefault() ?? parent.Controls.Cast<Control>().Select(Find<T>).FirstOrDefault(c => c != null);
        }

        public static object Field(object target, string name)
        {
            for (Type type = target.GetType(); ; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (field != null)
                    return field.GetValue(target);
            }
        }

        /// <summary>
        /// The files of a simulated scanner's folder, without its settings file.
        /// </summary>
        public static string[] ScannerFiles(string scanner)
        {
            return Directory.GetFiles(Path.Combine(ScannersDir, scanner)).Select(Path.GetFileName).Where(f => f != "scanner.ini").ToArray();
        }
    }

    /// <summary>
    /// Records and closes every message box; hands any other modal window to Dialog.
    /// </summary>
    sealed class Answerer : IDisposable
    {
        public readonly List<string> Messages = new List<string>();
        public Action<Form> Dialog;
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };

        public Answerer()
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToList())
                {
                    FieldInfo text = open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text != null)
                    {
                        Messages.Add((string)text.GetValue(open));
                        open.Close();
                    }
                    else
                        Dialog?.Invoke(open);
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
