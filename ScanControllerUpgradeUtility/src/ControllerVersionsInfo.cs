namespace ScanControllerUpgradeUtility
{
    /// <summary>
    /// Provides an accessor for each data element in each record (which represents 
    /// each replaceable component in a ScanController).
    /// </summary>
    public class ControllerVersionsInfo
    {
        /// <summary>
        /// Plain settable properties with no validation; any of the three may be null.
        /// </summary>
        public string Description { get; set; }

        public string PartNumber { get; set; }

        public string Version { get; set; }
    }
}
