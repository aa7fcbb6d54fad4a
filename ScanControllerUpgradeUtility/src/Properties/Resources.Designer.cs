namespace ScanControllerUpgradeUtility.Properties
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("ScanControllerUpgradeUtility.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string DHCPRequested
        {
            get { return ResourceManager.GetString("DHCPRequested", resourceCulture); }
        }

        internal static string DeleteComplete
        {
            get { return ResourceManager.GetString("DeleteComplete", resourceCulture); }
        }

        internal static string Deleting
        {
            get { return ResourceManager.GetString("Deleting", resourceCulture); }
        }

        internal static string EmbeddedJobsProtectedFileDeletionBlocked
        {
            get { return ResourceManager.GetString("EmbeddedJobsProtectedFileDeletionBlocked", resourceCulture); }
        }

        internal static string ErrorPassingCurrentLaserIPAddress
        {
            get { return ResourceManager.GetString("ErrorPassingCurrentLaserIPAddress", resourceCulture); }
        }

        internal static string Exception
        {
            get { return ResourceManager.GetString("Exception", resourceCulture); }
        }

        internal static string FormatScannerMaintenanceNoBackupFoldersExistForScannerExceptionText
        {
            get { return ResourceManager.GetString("FormatScannerMaintenanceNoBackupFoldersExistForScannerExceptionText", resourceCulture); }
        }

        internal static string HostNameIsMissing
        {
            get { return ResourceManager.GetString("HostNameIsMissing", resourceCulture); }
        }

        internal static string IPADdress
        {
            get { return ResourceManager.GetString("IPADdress", resourceCulture); }
        }

        internal static string InstallComplete
        {
            get { return ResourceManager.GetString("InstallComplete", resourceCulture); }
        }

        internal static string InvalidNetMask
        {
            get { return ResourceManager.GetString("InvalidNetMask", resourceCulture); }
        }

        internal static string InvalideFileType
        {
            get { return ResourceManager.GetString("InvalideFileType", resourceCulture); }
        }

        internal static string InvalideIPAddress
        {
            get { return ResourceManager.GetString("InvalideIPAddress", resourceCulture); }
        }

        internal static string LockOwnwerNotSupported
        {
            get { return ResourceManager.GetString("LockOwnwerNotSupported", resourceCulture); }
        }

        internal static string NETMask
        {
            get { return ResourceManager.GetString("NETMask", resourceCulture); }
        }

        internal static string OneOrMoreInvalideFileType
        {
            get { return ResourceManager.GetString("OneOrMoreInvalideFileType", resourceCulture); }
        }

        internal static string OneOrMoreTransferFileFail
        {
            get { return ResourceManager.GetString("OneOrMoreTransferFileFail", resourceCulture); }
        }

        internal static string SFTP_INIT_ERROR
        {
            get { return ResourceManager.GetString("SFTP_INIT_ERROR", resourceCulture); }
        }

        internal static string ScannerNameLimitedTo25Characters
        {
            get { return ResourceManager.GetString("ScannerNameLimitedTo25Characters", resourceCulture); }
        }

        internal static string ScannerOwnedBy
        {
            get { return ResourceManager.GetString("ScannerOwnedBy", resourceCulture); }
        }

        internal static string SendingRequestToChangeHostName
        {
            get { return ResourceManager.GetString("SendingRequestToChangeHostName", resourceCulture); }
        }

        internal static string StartingIPAddressChange
        {
            get { return ResourceManager.GetString("StartingIPAddressChange", resourceCulture); }
        }

        internal static string StartingUpdateProcedureOnHost
        {
            get { return ResourceManager.GetString("StartingUpdateProcedureOnHost", resourceCulture); }
        }

        internal static string ThisContentWillBeOverwrittenOnReboot
        {
            get { return ResourceManager.GetString("ThisContentWillBeOverwrittenOnReboot", resourceCulture); }
        }

        internal static string TransferFileFail
        {
            get { return ResourceManager.GetString("TransferFileFail", resourceCulture); }
        }

        internal static string TransferFileSuccess
        {
            get { return ResourceManager.GetString("TransferFileSuccess", resourceCulture); }
        }

        internal static string TypeHostNamePressEnter
        {
            get { return ResourceManager.GetString("TypeHostNamePressEnter", resourceCulture); }
        }

        internal static string Warning
        {
            get { return ResourceManager.GetString("Warning", resourceCulture); }
        }
    }
}
