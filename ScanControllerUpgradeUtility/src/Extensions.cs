using System;
using System.Drawing;
using ThreeDScanning;

namespace FirmwareUpdateUtilities.Extensions
{
    public static class Extensions
    {
        /// <summary>
        /// Gives the log colour for a message type. Several names of EventsMsgType share a value,
        /// so they are compared one by one rather than listed as switch cases.
        /// </summary>
        public static Color TranslateToColor(this EventsMsgType msgType)
        {
            if (msgType == EventsMsgType.Fatal || msgType == EventsMsgType.Critical
                || msgType == EventsMsgType.ERROR || msgType == EventsMsgType.error
                || msgType == EventsMsgType.exception)
                return Color.Red;
            if (msgType == EventsMsgType.Warning || msgType == EventsMsgType.WARNING)
                return Color.DarkOrange;
            if (msgType == EventsMsgType.SUCCESS)
                return Color.Green;
            if (msgType == EventsMsgType.highlight || msgType == EventsMsgType.Title)
                return Color.Blue;
            return Color.Black;
        }

        /// <summary>
        /// Removes a trailing ".local", in any case, from a host name.
        /// </summary>
        public static string RemoveLocal(this string name)
        {
            const string local = ".local";
            if (name != null && name.EndsWith(local, StringComparison.OrdinalIgnoreCase))
                return name.Substring(0, name.Length - local.Length);
            return name;
        }
    }
}
