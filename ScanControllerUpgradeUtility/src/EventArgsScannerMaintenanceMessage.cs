using System;
using ThreeDScanning;

namespace ScanControllerUpgradeUtility
{
    /// <summary>
    /// Carries one scanner maintenance message: the scanner it concerns, the text, and its type.
    /// </summary>
    public class EventArgsScannerMaintenanceMessage : EventArgs
    {
        public EventArgsScannerMaintenanceMessage(string scannerName, string message, EventsMsgType msgType)
        {
            ScannerName = scannerName;
            Message = message;
            MsgType = msgType;
        }

        public string ScannerName { get; private set; }
        public string Message { get; private set; }
        public EventsMsgType MsgType { get; private set; }
    }
}
