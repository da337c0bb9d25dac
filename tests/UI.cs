using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace WeighbridgeModule.Tests
{
    /// <summary>
    /// Drives the program's forms as an operator would: their own controls, with the message loop pumped.
    /// </summary>
    internal static class UI
    {
        private static readonly BlockingCollection<Action> _work = new BlockingCollection<Action>();
        private static readonly Thread _thread = StartThread();

        private static Thread StartThread()
        {
            var thread = new Thread(() =>
            {
                foreach (Action action in _work.GetConsumingEnumerable())
                    action();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return thread;
        }

        /// <summary>
        /// Runs the action on the one thread of the forms (Mono's WinForms posts every awaited continuation to the
        /// first thread that had a message loop), with the message loop's synchronization context.
        /// </summary>
        public static void Run(Action action)
        {
            Exception error = null;
            var done = new ManualResetEventSlim();
            _work.Add(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                done.Set();
            });
            done.Wait();
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>
        /// Pumps the message loop until the condition holds, for at most 30 seconds.
        /// </summary>
        public static void Pump(Func<bool> condition)
        {
            var timeout = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(timeout.Elapsed < TimeSpan.FromSeconds(30), "Timed out.");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Answers the form of the type once it is shown, e.g. a dialog that a click opens.
        /// </summary>
        public static void Answer(string formType, Action<Form> answer)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == formType && f.Visible);
                if (form == null)
                    return;
                timer.Dispose();
                answer(form);
            };
            timer.Start();
        }

        public static void Click(Control owner, string buttonText)
        {
            owner.Controls.OfType<Button>().First(e => e.Text.Replace("&", string.Empty) == buttonText).PerformClick();
        }

        public static void Select(ComboBox combo, string code)
        {
            combo.SelectedIndex = combo.Items.Cast<object>().ToList().FindIndex(e => e.ToString().StartsWith(code + " "));
        }
    }
}
