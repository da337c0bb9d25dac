using GenLib.Utils;
using System.Threading.Tasks;

namespace WeighbridgeModule.Utils
{
    static class TaskExtensions
    {
        public static void FireAndForget(this Task task)
        {}
    }
}
