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
        /// <summary>
        /// One background STA thread holds every form for the whole run, so it does not keep the
        /// process alive.
        /// </summary>
        private static readonly Thread _thread = StartThread();

        private static Thread StartThread()
        {
            var thread = new Thread(() =>
            {
                // Actions run in the order they were added. The loop never ends, because _work is
                // never completed.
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
                // With the message loop's context in place, awaits inside the action resume on
                // this thread.
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    // The exception is rethrown on the test thread with its original stack.
                    error = ex;
                }
                done.Set();
            });
            // On timeout the open forms are listed to show what is still waiting. The action
            // itself keeps running.
            Assert.True(done.Wait(TimeSpan.FromMinutes(2)), "The forms did not finish; open: " +
                string.Join(", ", Application.OpenForms.Cast<Form>().Select(f => string.Format("{0} \"{1}\"", f.GetType().Name, f.Text))));
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        public static T Field<T>(object owner, string name)
        {
            // Only private instance fields declared on the owner's own type are found. A wrong
            // name throws NullReferenceException.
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
                // The loop is pumped between checks so that posted work can run.
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Answers the form of the type once it is shown, e.g. a dialog that a click opens, and again until it has closed,
        /// in case it was answered before it was ready.
        /// </summary>
        public static void Answer(string formType, Action<Form> answer)
        {
            bool shown = false;
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == formType && f.Visible && f.IsHandleCreated);
                if (form == null)
                {
                    // The timer is disposed only once the form has been seen and has closed; until
                    // then it ticks every 100 ms.
                    if (shown)
                        timer.Dispose();
                    return;
                }
                shown = true;
                answer(form);
            };
            timer.Start();
        }

        public static void Click(Control owner, string buttonText)
        {
            // Mnemonic ampersands are stripped before matching. First throws if no button has the
            // text.
            owner.Controls.OfType<Button>().First(e => e.Text.Replace("&", string.Empty) == buttonText).PerformClick();
        }

        public static void Select(ComboBox combo, string code)
        {
            // Items read as the code, then a space, then more. The space keeps "GW" from matching
            // a longer code. No match gives -1, which clears the selection.
            combo.SelectedIndex = combo.Items.Cast<object>().ToList().FindIndex(e => e.ToString().StartsWith(code + " "));
        }
    }
}
