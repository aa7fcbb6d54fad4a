/*
 * Stand-in for outside code that can't be had: the IPAddressControl library. Written only from the
 * callers in this repo: a text box for a dotted IPv4 address, with the members the designer code
 * sets and the IPAddress property.
 */
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;

namespace IPAddressControlLib
{
    public class IPAddressControl : TextBox
    {
        /// <summary>
        /// Kept for the designer code; the single text box has no inner fields to tab between.
        /// </summary>
        public bool AllowInternalTab { get; set; }

        /// <summary>
        /// When true, the height follows the font like a one-line text box.
        /// </summary>
        public bool AutoHeight
        {
            get { return AutoSize; }
            set { AutoSize = value; }
        }

        /// <summary>
        /// The address in the text, or null when the text is not a dotted IPv4 address; setting
        /// null clears the text.
        /// </summary>
        public IPAddress IPAddress
        {
            get
            {
                IPAddress address;
                if (Text.Split('.').Length == 4 && IPAddress.TryParse(Text, out address) && address.AddressFamily == AddressFamily.InterNetwork)
                    return address;
                return null;
            }
            set
            {
                Text = value == null ? "" : value.ToString();
            }
        }
    }
}
