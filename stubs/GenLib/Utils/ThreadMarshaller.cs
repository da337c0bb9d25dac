// Stand-in for GenLib's UI-thread helpers (GenLib can't be had here).
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace GenLib.Utils
{
    public static class ThreadMarshaller
    {
        public static void InvokeOnMainThread(EventHandler handler, object sender, EventArgs e)
        {
            Invoke(handler, sender, e);
        }

        public static void InvokeOnMainThread<T>(EventHandler<T> handler, object sender, T e)
        {
            Invoke(handler, sender, e);
        }

        /// <summary>
        /// Raises the event on the thread of the first open form, or directly when there is none.
        /// </summary>
        private static void Invoke(Delegate handler, object sender, object e)
        {
            if (handler == null)
                return;

            Form main = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
            if (main != null && main.IsHandleCreated && main.InvokeRequired)
                main.BeginInvoke(handler, sender, e);
            else
                handler.DynamicInvoke(sender, e);
        }
    }

    public static class EventHelper
    {
        /// <summary>
        /// Removes from every event of the source the handlers whose target is the subscriber.
        /// </summary>
        public static void RemoveAllEventHandlersdSubscribedBySubscriber(object source, object subscriber)
        {
            if (source == null || subscriber == null)
                return;

            for (Type type = source.GetType(); type != null; type = type.BaseType)
            {
                foreach (EventInfo ev in type.GetEvents(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    FieldInfo field = type.GetField(ev.Name, BindingFlags.Instance | BindingFlags.NonPublic);
                    Delegate handlers = field?.GetValue(source) as Delegate;
                    if (handlers == null)
                        continue;

                    foreach (Delegate d in handlers.GetInvocationList().Where(d => d.Target == subscriber))
                        ev.RemoveEventHandler(source, d);
                }
            }
        }
    }

    public static class ListViewHelper
    {
        public static void EnableDoubleBuffer(ListView listView)
        {
            typeof(Control).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(listView, true, null);
        }

        public static void AutoResizeColumns(ListView listView)
        {
            // A virtual list keeps its widths: Mono enumerates the items to measure them, which a virtual list refuses.
            if (listView.VirtualMode)
                return;

            listView.AutoResizeColumns(listView.Items.Count > 0 ? ColumnHeaderAutoResizeStyle.ColumnContent : ColumnHeaderAutoResizeStyle.HeaderSize);
        }
    }
}
