/*
 * Lets a task run unawaited while a faulted-only continuation logs the innermost exception's
 * message; successful and cancelled tasks log nothing.
 */
using GenLib.Utils;
using System.Threading.Tasks;

namespace WeighbridgeModule.Utils
{
    static class TaskExtensions
    {
        public static void FireAndForget(this Task task)
        {
            task.ContinueWith(t => Logger.Error("TaskExtensions", string.Format("Task failed: {0}", t.Exception.GetBaseException().Message)), TaskContinuationOptions.OnlyOnFaulted);
        }
    }
}
