/*
 * Types used by the ScanControllers user control and by its hosts: the message types of the log,
 * the event arguments and delegates of its three events, and the icons shown in the grid.
 */
using System;
using System.Drawing;
using System.IO;

namespace ThreeDScanning
{
    /// <summary>
    /// Kind of a logged message. Spellings that mean the same thing share a value, so hosts
    /// compare them one by one rather than listing them as switch cases, and ToString of a shared
    /// value may give either spelling.
    /// </summary>
    public enum EventsMsgType
    {
        Info,
        GENERAL     = Info,
        Title,
        highlight,
        SUCCESS,
        Warning,
        WARNING     = Warning,
        ERROR,
        error       = ERROR,
        exception,
        Critical,
        Fatal       = Critical
    }

    #region Log event
    /// <summary>
    /// One log message and its type.
    /// </summary>
    public class LogEventArgs : EventArgs
    {
        public LogEventArgs(string message, EventsMsgType msgType)
        {
            Message = message;
            MsgType = msgType;
        }

        public string Message { get; private set; }
        public EventsMsgType MsgType { get; private set; }
    }

    public delegate void LogEventHandler(object sender, LogEventArgs e);
    #endregion

    #region Connection status event
    public delegate void ConnectionStatusChangedHandler(object sender, ConnectionStatusChangedArgs e);
    #endregion

    #region Scan controller info event
    /// <summary>
    /// Carries the details of the scanner whose name was clicked.
    /// </summary>
    public class ScanControllerInfoArgs : EventArgs
    {
        public ScanControllerInfoArgs(ScanControllerInfo info)
        {
            Info = info;
        }

        public ScanControllerInfo Info { get; private set; }
    }

    public delegate void ScanControllerInfoHandler(object sender, ScanControllerInfoArgs e);
    #endregion
}

namespace SyncDomainControl.Properties
{
    /// <summary>
    /// The grid icons, read from the embedded resources named
    /// "SyncDomainControl.Resources.&lt;name&gt;.ico". Each read gives a new Icon.
    /// </summary>
    internal class Resources
    {
        internal static Icon Unlocked           { get { return GetIcon("Unlocked"); } }
        internal static Icon Locked             { get { return GetIcon("Locked"); } }
        internal static Icon LockedByOther      { get { return GetIcon("LockedByOther"); } }

        internal static Icon Lock               { get { return GetIcon("Lock"); } }
        internal static Icon LockDisabled       { get { return GetIcon("LockDisabled"); } }
        internal static Icon Unlock             { get { return GetIcon("Unlock"); } }
        internal static Icon UnlockDisabled     { get { return GetIcon("UnlockDisabled"); } }
        internal static Icon UnlockNotAllowed   { get { return GetIcon("UnlockNotAllowed"); } }

        private static Icon GetIcon(string name)
        {
            using (Stream s = typeof(Resources).Assembly.GetManifestResourceStream("SyncDomainControl.Resources." + name + ".ico"))
                return new Icon(s);
        }
    }
}
