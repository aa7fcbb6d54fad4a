using System.Globalization;
using System.Threading;

namespace EVRARIAWeld.Helpers
{
    public static class AppCulture
    {
        /// <summary>
        /// The UI culture of the current thread. Setting it also makes it the default for threads
        /// started later.
        /// </summary>
        public static CultureInfo UICulture
        {
            get { return Thread.CurrentThread.CurrentUICulture; }
            set
            {
                Thread.CurrentThread.CurrentUICulture = value;
                CultureInfo.DefaultThreadCurrentUICulture = value;
            }
        }
    }
}
