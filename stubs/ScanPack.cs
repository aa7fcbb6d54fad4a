/*
 * Stand-in for outside code that can't be had: the IPG ScanPack SDK (ScanPackHelper). Written only
 * from the callers in this repo. Instead of talking to scanners on the network it works on a
 * folder of simulated scanners: SPK_SCANNERS_DIR, or "scanners" next to Stubs.dll. Each subfolder
 * holding a scanner.ini is one scanner, named after the folder. scanner.ini has key=value lines:
 * ip, model, serial, message, power, owner (a foreign lock owner), emulator (yes/no), sftp
 * (yes/no) and status (the check code). The other files of the folder are the scanner's files,
 * and its config/ subfolder holds the hostname and network files.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace ScanPackHelper
{
    /// <summary>
    /// Return codes of the ScanPackLib calls; 0 is success under three names.
    /// </summary>
    public enum SPK_RC
    {
        SCANPACK_SUCCESS = 0,
        SPK_RC_OK = 0,
        EC_SUCCESS = 0,
        SPK_RC_FAIL = 1,
        SPK_RC_SYNC_DOMAIN_NOT_FOUND = 2,
        SPK_RC_SYNC_DOMAIN_HANDLE_NOT_FOUND = 3,
        SPK_RC_LOCKING_UNSUPPORTED_OPERATION = 4,
        SPK_RC_FILE_NOT_FOUND = 5,
        SPK_RC_SFTP_INIT_ERROR = 6
    }

    /// <summary>
    /// Error numbers of the file transfer layer; the values match the SPK_RC codes.
    /// </summary>
    public static class ErrorNumbers
    {
        public enum Err
        {
            SFTP_init_err = (int)SPK_RC.SPK_RC_SFTP_INIT_ERROR
        }
    }

    public enum CopyDirection
    {
        PUT,
        GET,
        Upload
    }

    public enum CONNECTION_STATUS : uint
    {
        KN_AVAILABLE = 1,
        KN_NOT_AVAILABLE = 2
    }

    public struct LaserDescription
    {
        public string Model;
        public string SN;
    }

    public static class ScanPackLib
    {
        #region Types
        public struct SyncDomainName
        {
            public string name;
            public uint ConnectionStatus;
        }

        public struct SyncDomainNamesBag
        {
            public SyncDomainName[] sdn;
        }

        public struct SyncDomainInformation
        {
            public string m_LaserIpaddress;
            public string m_LaserPathHome;
            public string m_LaserPathConfiguration;
            public string m_LaserFileHostname;
            public string m_LaserFileIpaddress;
        }

        public struct Laser_Status_Record
        {
            public string Message;
            public float Power;
        }

        public struct MessageBag
        {
            public string Message;
        }

        public struct ScannerFile
        {
            public string name;
        }

        public struct ScannerFileBag
        {
            public ScannerFile[] scanner_file;
        }

        public enum ClExecutionEnvironment_t
        {
            SDOMAIN_RUNNING_ON_SCANNER,
            SDOMAIN_RUNNING_ON_EMULATOR
        }
        #endregion

        /// <summary>
        /// Paths on the scanner side: the home folder is the scanner folder, and the configuration
        /// folder is its config/ subfolder.
        /// </summary>
        private const string PathHome = "/scanner/home/";
        private const string PathConfiguration = PathHome + "config/";
        private const string IniFileName = "scanner.ini";

        private static readonly object sync = new object();
        private static readonly Dictionary<string, uint> handles = new Dictionary<string, uint>(StringComparer.OrdinalIgnoreCase);
        private static readonly List<string> names = new List<string>();
        private static readonly HashSet<string> lockedByMe = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The owner this process reports for the scanners it has locked.
        /// </summary>
        internal static string MyOwnerName
        {
            get { return Environment.UserName + "@" + Environment.MachineName; }
        }

        private static string ScannersDir
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("SPK_SCANNERS_DIR");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Path.GetDirectoryName(typeof(ScanPackLib).Assembly.Location), "scanners");
                return dir;
            }
        }

        #region Library
        public static int InitLaserLIB()
        {
            return Directory.Exists(ScannersDir) ? (int)SPK_RC.SPK_RC_OK : (int)SPK_RC.SPK_RC_FAIL;
        }

        /// <summary>
        /// Releases every lock this process holds.
        /// </summary>
        public static int spk_close()
        {
            lock (sync)
            {
                lockedByMe.Clear();
            }
            return (int)SPK_RC.SPK_RC_OK;
        }
        #endregion

        #region Sync domains
        /// <summary>
        /// Fills a bag of size entries with the scanner names and sets count to the number of
        /// valid entries. A scanner locked by anybody is reported as not available.
        /// </summary>
        public static int spk_get_sync_domain_names(ref SyncDomainNamesBag bag, uint size, ref uint count)
        {
            if (!Directory.Exists(ScannersDir))
                return (int)SPK_RC.SPK_RC_FAIL;
            bag.sdn = new SyncDomainName[size];
            count = 0;
            lock (sync)
            {
                List<string> present = ScannerNames().ToList();
                // A scanner that has gone loses its lock.
                lockedByMe.RemoveWhere(n => !present.Contains(n, StringComparer.OrdinalIgnoreCase));
                foreach (string name in present)
                {
                    if (count >= size)
                        break;
                    bool locked = lockedByMe.Contains(name) || !string.IsNullOrEmpty(ReadIni(name, "owner"));
                    bag.sdn[count].name = name;
                    bag.sdn[count].ConnectionStatus = (uint)(locked ? CONNECTION_STATUS.KN_NOT_AVAILABLE : CONNECTION_STATUS.KN_AVAILABLE);
                    count++;
                }
            }
            return (int)SPK_RC.SPK_RC_OK;
        }

        /// <summary>
        /// Gives the handle of a scanner; the same name always gets the same handle.
        /// </summary>
        public static int spk_get_sync_domain(string name, ref uint handle)
        {
            string found = FindScanner(name);
            if (found == null)
                return (int)SPK_RC.SPK_RC_SYNC_DOMAIN_NOT_FOUND;
            lock (sync)
            {
                if (!handles.TryGetValue(found, out handle))
                {
                    names.Add(found);
                    handle = (uint)names.Count;
                    handles.Add(found, handle);
                }
            }
            return (int)SPK_RC.SPK_RC_OK;
        }

        public static int spk_get_scanner_info(string name, ref SyncDomainInformation info)
        {
            string found = FindScanner(name);
            if (found == null)
                return (int)SPK_RC.SPK_RC_SYNC_DOMAIN_NOT_FOUND;
            info = MakeInfo(found);
            return (int)SPK_RC.SPK_RC_OK;
        }

        public static int spk_get_sync_domain_info(uint handle, ref SyncDomainInformation info)
        {
            string name = NameOf(handle);
            if (name == null)
                return (int)SPK_RC.SPK_RC_SYNC_DOMAIN_HANDLE_NOT_FOUND;
            info = MakeInfo(name);
            return (int)SPK_RC.SPK_RC_OK;
        }

        /// <summary>
        /// Sets rescode to the scanner's status code (decimal, or hex with 0x).
        /// </summary>
        public static int spk_check_scanner(string name, ref uint rescode)
        {
            string found = FindScanner(name);
            if (found == null)
                return (int)SPK_RC.SPK_RC_SYNC_DOMAIN_NOT_FOUND;
            rescode = ParseUInt(ReadIni(found, "status"));
            return (int)SPK_RC.SPK_RC_OK;
        }

        public static int spk_get_execution_environment(uint handle, ref ClExecutionEnvironment_t environment)
        {
            string name = NameOf(handle);
            if (name == null)
                return (int)SPK_RC.SPK_RC_SYNC_DOMAIN_HANDLE_NOT_FOUND;
            environment = IsYes(ReadIni(name, "emulator")) ? ClExecutionEnvironment_t.SDOMAIN_RUNNING_ON_EMULATOR : ClExecutionEnvironment_t.SDOMAIN_RUNNING_ON_SCANNER;
            return (int)SPK_RC.SPK_RC_OK;
        }
        #endregion

        #region Locking
        /// <summary>
        /// A scanner whose ini names an owner is held by someone else and cannot be locked.
        /// Locking a scanner this process already holds succeeds again.
        /// </summary>
        public static int spk_lock_sync_domain(uint handle)
        {
            lock (sync)
            {
                string name = NameOf(handle);
                if (name == null)
                    return (int)SPK_RC.SPK_RC_SYNC_DOMAIN_HANDLE_NOT_FOUND;
                if (!string.IsNullOrEmpty(ReadIni(name, "owner")))
                    return (int)SPK_RC.SPK_RC_LOCKING_UNSUPPORTED_OPERATION;
                lockedByMe.Add(name);
                return (int)SPK_RC.SPK_RC_OK;
            }
        }

        public static int spk_unlock_sync_domain(uint handle)
        {
            lock (sync)
            {
                string name = NameOf(handle);
                if (name == null)
                    return (int)SPK_RC.SPK_RC_SYNC_DOMAIN_HANDLE_NOT_FOUND;
                if (!string.IsNullOrEmpty(ReadIni(name, "owner")))
                    return (int)SPK_RC.SPK_RC_LOCKING_UNSUPPORTED_OPERATION;
                return lockedByMe.Remove(name) ? (int)SPK_RC.SPK_RC_OK : (int)SPK_RC.SPK_RC_FAIL;
            }
        }

        /// <summary>
        /// Gives the foreign owner, this process's owner name when it holds the lock, or "" when
        /// the scanner is free; the text is cut to size - 1 characters.
        /// </summary>
        public static int spk_get_lock_owner(uint handle, ref MessageBag bag, uint size)
        {
            string name = NameOf(handle);
            if (name == null)
                return (int)SPK_RC.SPK_RC_SYNC_DOMAIN_HANDLE_NOT_FOUND;
            string owner = ReadIni(name, "owner");
            if (string.IsNullOrEmpty(owner))
            {
                lock (sync)
                {
                    owner = lockedByMe.Contains(name) ? MyOwnerName : "";
                }
            }
            if (size > 0 && owner.Length > size - 1)
                owner = owner.Substring(0, (int)size - 1);
            bag.Message = owner;
            return (int)SPK_RC.SPK_RC_OK;
        }

        /// <summary>
        /// True when this process holds the lock of the scanner with this handle.
        /// </summary>
        internal static bool IsLockedByMe(uint handle)
        {
            lock (sync)
            {
                string name = NameOf(handle);
                return name != null && lockedByMe.Contains(name);
            }
        }
        #endregion

        #region Laser
        public static int GetLaserDescription(uint handle, out LaserDescription description)
        {
            description = new LaserDescription();
            string name = NameOf(handle);
            if (name == null)
                return (int)SPK_RC.SPK_RC_SYNC_DOMAIN_HANDLE_NOT_FOUND;
            description.Model = ReadIni(name, "model");
            description.SN = ReadIni(name, "serial");
            return (int)SPK_RC.SPK_RC_OK;
        }

        public static int GetLaserStatus(uint handle, ref Laser_Status_Record status)
        {
            string name = NameOf(handle);
            if (name == null)
                return (int)SPK_RC.SPK_RC_SYNC_DOMAIN_HANDLE_NOT_FOUND;
            float power;
            status.Message = ReadIni(name, "message");
            status.Power = float.TryParse(ReadIni(name, "power"), NumberStyles.Float, CultureInfo.InvariantCulture, out power) ? power : 0f;
            return (int)SPK_RC.SPK_RC_OK;
        }
        #endregion

        #region Scanner files
        /// <summary>
        /// Lists the files of the scanner's home folder (not scanner.ini, not subfolders), at most
        /// max of them; num gives how many entries are valid.
        /// </summary>
        public static int spk_scanner_file_list(uint handle, ref ScannerFileBag bag, uint max, ref uint num)
        {
            string name;
            int rc = CheckSftp(handle, out name);
            if (rc != (int)SPK_RC.SPK_RC_OK)
                return rc;
            bag.scanner_file = new ScannerFile[max];
            num = 0;
            foreach (string file in Directory.GetFiles(ScannerDir(name)).Select(Path.GetFileName).OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
            {
                if (num >= max)
                    break;
                if (IsIni(file))
                    continue;
                bag.scanner_file[num].name = file;
                num++;
            }
            return (int)SPK_RC.SPK_RC_OK;
        }

        public static int spk_scanner_file_remove(uint handle, string file)
        {
            string name;
            int rc = CheckSftp(handle, out name);
            if (rc != (int)SPK_RC.SPK_RC_OK)
                return rc;
            string path = Path.Combine(ScannerDir(name), file ?? "");
            if (!IsPlainFileName(file) || IsIni(file) || !File.Exists(path))
                return (int)SPK_RC.SPK_RC_FILE_NOT_FOUND;
            File.Delete(path);
            return (int)SPK_RC.SPK_RC_OK;
        }

        /// <summary>
        /// PUT and Upload copy the local file fromPath + file to the scanner folder toPath (under
        /// m_LaserPathHome); GET copies the scanner file at fromPath to the local folder toPath.
        /// </summary>
        public static int spk_copy_file(uint handle, string file, string fromPath, string toPath, CopyDirection direction)
        {
            string name;
            int rc = CheckSftp(handle, out name);
            if (rc != (int)SPK_RC.SPK_RC_OK)
                return rc;
            if (!IsPlainFileName(file) || IsIni(file))
                return (int)SPK_RC.SPK_RC_FAIL;
            try
            {
                if (direction == CopyDirection.GET)
                {
                    string scannerFolder = ScannerFolder(name, fromPath);
                    if (scannerFolder == null || !File.Exists(Path.Combine(scannerFolder, file)))
                        return (int)SPK_RC.SPK_RC_FILE_NOT_FOUND;
                    Directory.CreateDirectory(toPath);
                    File.Copy(Path.Combine(scannerFolder, file), LocalPath(toPath, file), true);
                }
                else
                {
                    string scannerFolder = ScannerFolder(name, toPath);
                    if (scannerFolder == null)
                        return (int)SPK_RC.SPK_RC_FAIL;
                    if (!File.Exists(LocalPath(fromPath, file)))
                        return (int)SPK_RC.SPK_RC_FILE_NOT_FOUND;
                    Directory.CreateDirectory(scannerFolder);
                    File.Copy(LocalPath(fromPath, file), Path.Combine(scannerFolder, file), true);
                }
            }
            catch (IOException)
            {
                return (int)SPK_RC.SPK_RC_FAIL;
            }
            catch (UnauthorizedAccessException)
            {
                return (int)SPK_RC.SPK_RC_FAIL;
            }
            return (int)SPK_RC.SPK_RC_OK;
        }
        #endregion

        #region Helpers
        private static IEnumerable<string> ScannerNames()
        {
            if (!Directory.Exists(ScannersDir))
                return Enumerable.Empty<string>();
            return Directory.GetDirectories(ScannersDir)
                .Where(d => File.Exists(Path.Combine(d, IniFileName)))
                .Select(Path.GetFileName)
                .OrderBy(n => n, StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// The folder name of a scanner, matched ignoring case, or null when there is none.
        /// </summary>
        private static string FindScanner(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            return ScannerNames().FirstOrDefault(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The scanner name of a handle, or null when the handle was never given out or its
        /// scanner has gone; a scanner that has gone also loses its lock.
        /// </summary>
        private static string NameOf(uint handle)
        {
            lock (sync)
            {
                if (handle == 0 || handle > names.Count)
                    return null;
                string name = names[(int)handle - 1];
                if (!File.Exists(Path.Combine(ScannerDir(name), IniFileName)))
                {
                    lockedByMe.Remove(name);
                    return null;
                }
                return name;
            }
        }

        private static string ScannerDir(string name)
        {
            return Path.Combine(ScannersDir, name);
        }

        private static SyncDomainInformation MakeInfo(string name)
        {
            return new SyncDomainInformation
            {
                m_LaserIpaddress = ReadIni(name, "ip"),
                m_LaserPathHome = PathHome,
                m_LaserPathConfiguration = PathConfiguration,
                m_LaserFileHostname = "hostname",
                m_LaserFileIpaddress = "network"
            };
        }

        /// <summary>
        /// Reads one key of the scanner's ini; a missing key gives "".
        /// </summary>
        private static string ReadIni(string name, string key)
        {
            string path = Path.Combine(ScannerDir(name), IniFileName);
            if (!File.Exists(path))
                return "";
            foreach (string line in File.ReadAllLines(path))
            {
                int eq = line.IndexOf('=');
                if (line.TrimStart().StartsWith("#") || eq < 0)
                    continue;
                if (string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    return line.Substring(eq + 1).Trim();
            }
            return "";
        }

        private static bool IsYes(string value)
        {
            return value.Equals("yes", StringComparison.OrdinalIgnoreCase) || value.Equals("true", StringComparison.OrdinalIgnoreCase) || value == "1";
        }

        private static uint ParseUInt(string value)
        {
            uint result;
            if (value.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                return uint.TryParse(value.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out result) ? result : 0;
            return uint.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : 0;
        }

        /// <summary>
        /// Finds the scanner of a handle and refuses with the SFTP error when it has no SFTP.
        /// </summary>
        private static int CheckSftp(uint handle, out string name)
        {
            name = NameOf(handle);
            if (name == null)
                return (int)SPK_RC.SPK_RC_SYNC_DOMAIN_HANDLE_NOT_FOUND;
            if (!IsYes(ReadIni(name, "sftp")))
                return (int)SPK_RC.SPK_RC_SFTP_INIT_ERROR;
            return (int)SPK_RC.SPK_RC_OK;
        }

        private static bool IsIni(string file)
        {
            return string.Equals(file, IniFileName, StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsPlainFileName(string file)
        {
            return !string.IsNullOrEmpty(file) && file != "." && file != ".." && file.IndexOfAny(new[] { '/', '\\' }) < 0;
        }

        /// <summary>
        /// Maps a scanner-side folder under PathHome (either slash, trailing slash optional) to the
        /// local folder; null when the path is outside the home folder.
        /// </summary>
        private static string ScannerFolder(string name, string scannerPath)
        {
            string path = (scannerPath ?? "").Replace('\\', '/').TrimEnd('/') + "/";
            if (!path.StartsWith(PathHome, StringComparison.Ordinal))
                return null;
            string[] parts = path.Substring(PathHome.Length).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Any(p => p == "." || p == ".."))
                return null;
            string folder = ScannerDir(name);
            foreach (string part in parts)
                folder = Path.Combine(folder, part);
            return folder;
        }

        /// <summary>
        /// Joins a local folder and a file name the way the callers build their paths: a folder
        /// ending in either slash is used as it is.
        /// </summary>
        private static string LocalPath(string folder, string file)
        {
            if (string.IsNullOrEmpty(folder))
                return file;
            if (folder.EndsWith("/") || folder.EndsWith("\\"))
                return folder + file;
            return folder + Path.DirectorySeparatorChar + file;
        }
        #endregion
    }
}
