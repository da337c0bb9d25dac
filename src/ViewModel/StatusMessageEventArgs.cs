/*
 * Event data carrying a status message and its kind (normal, progress or error), both set once in
 * the constructor; BillingUpdated passes it to its handlers.
 */
using System;

namespace WeighbridgeModule.ViewModel
{
    public enum StatusMessageType
    {
        Normal,
        Progress,
        Error,
    }

    public class StatusMessageEventArgs : EventArgs
    {
        public StatusMessageEventArgs(StatusMessageType type, string message)
        {
            Type = type;
            Message = message;
        }

        public StatusMessageType Type { get; private set; }

        public string Message { get; private set; }
    }
}
