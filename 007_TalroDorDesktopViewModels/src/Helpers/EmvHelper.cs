/*
 * Manages one connection to a POSLink payment terminal over TCP through a lazily created,
 * process-wide instance. ConnectEmvReader drops any earlier link, records the terminal address in
 * the facility computer settings through the web API, builds a PosLink with connection and log
 * settings, and saves both to file. Each private helper puts a ManageRequest on the shared
 * PosLink, runs ProcessTrans and reads ManageResponse, so the helpers need a connected PosLink and
 * must run one after another. UploadLogo chains them to clear old images, show a wait message,
 * upload a zip of images and return the terminal to idle.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using TalroDor.Common.Services;
using TalroDor.Web.Data.Client;
using POSLink;
using PelbeNo.Common;

namespace TalroDor.Desktop.ViewModels.Helpers
{
    public class EmvHelper
	{
        /// <summary>
        /// Folder one level above the application's base directory, under Data\Receipts; it is also
        /// used below as the POSLink log folder.
        /// </summary>
        public static string ReceiptsFolder = new FileInfo(AppDomain.CurrentDomain.BaseDirectory).Directory.Parent.FullName + @"\Data\Receipts\";

        private static readonly object SyncRoot = new object();
        private static readonly ILicenseProvider LicenseProvider = Container.GetObject<ILicenseProvider>();
        private static readonly IWebApiService WebApiService = Container.GetObject<IWebApiService>();
        private static readonly string LogoImageZipFile = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"EMVLogo.zip"));
        private static volatile EmvHelper _instance;
        /// <summary>
        /// Backing field for ConnectedIpAddress; it is set only through that property, so the saved
        /// computer settings follow it.
        /// </summary>
        private string _connectedIpAddress;

	    public static EmvHelper Instance
        {
            get
            {
                if (_instance != null)
                {
                    return _instance;
                }

                lock (SyncRoot)
                {
                    if (_instance == null)
                    {
                        _instance = new EmvHelper();
                    }
                }
                return _instance;
            }
        }

        public PosLink PosLink { get; private set; }

	    public string ConnectedIpAddress
        {
            get => _connectedIpAddress;
            // Every assignment, including null on disconnect, fetches the computer settings,
            // writes the address into them and sends them through UpdateFacilityComputer before
            // the local field changes.
            set
            {
                var computerSettings = LicenseProvider.GetComputerSettings();
                computerSettings.ConnectedEmvReaderAddress = value;
                WebApiService.UpdateFacilityComputer(computerSettings);
                _connectedIpAddress = value;
            }
        }

        public static void ConnectEmvReader(string ipAddress)
        {
            // A null or empty address returns without touching an existing connection.
            if (string.IsNullOrEmpty(ipAddress))
            {
                return;
            }

            // Releases any existing PosLink first, which also clears and saves the stored address
            // before the new one is written.
            DisconnectEmvReader(null);

            var commSetting = new CommSetting { CommType = "TCP", TimeOut = "-1", DestIP = ipAddress, DestPort = "10009" };
            // Persisted before the PosLink is built, so the settings hold the new address even
            // while the link is being set up.
            Instance.ConnectedIpAddress = ipAddress;

	        var logManagement = new LogManagement
	        {
	            LogSwitchMode = true,
	            LogLevel = 0,
	            LogFilePath = ReceiptsFolder,
	            LogDays = 30
	        };

	        Instance.PosLink = new PosLink {CommSetting = commSetting, LogManageMent = logManagement};

            commSetting.saveFile();  // required line - puts data in POSLink.cfg and allows sending the data.
            // The log settings are written to file the same way as the connection settings.
            logManagement.saveFile();
        }

        /// <summary>
        /// Does nothing when no PosLink exists; the ipAddress argument is not used.
        /// </summary>
        public static void DisconnectEmvReader(string ipAddress)
        {
            if (Instance.PosLink != null)
            {
                Instance.PosLink.Dispose();
                Instance.PosLink = null;
                Instance.ConnectedIpAddress = null;
            }
        }

        /// <summary>
        /// Reads one named variable from the terminal and returns null when there is no
        /// ManageResponse.
        /// </summary>
        private static string GetVar(string varName)
        {
            var req = new ManageRequest {TransType = 2, VarName = varName};
            Instance.PosLink.ManageRequest = req;

            Instance.PosLink.ProcessTrans();

            var response = Instance.PosLink.ManageResponse;
            return response?.VarValue;
        }

        /// <summary>
        /// Sets a named variable and returns the terminal's full response for the caller to
        /// inspect.
        /// </summary>
        private static ManageResponse SetVar(string varName, string varValue)
        {
            var setVarRequest = new ManageRequest {TransType = 3, EDCType = 1, VarName = varName, VarValue = varValue };
            Instance.PosLink.ManageRequest = setVarRequest;

            Instance.PosLink.ProcessTrans();

            var response = Instance.PosLink.ManageResponse;
            return response;
        }

        private static ManageResponse ResetToIdle()
        {
            var resetToIdleRequest = new ManageRequest { TransType = 8 };
            Instance.PosLink.ManageRequest = resetToIdleRequest;

            Instance.PosLink.ProcessTrans();

            var response = Instance.PosLink.ManageResponse;
            return response;
        }

        private static ManageResponse ClearMessage()
        {
            var clearMessageRequest = new ManageRequest { TransType = 7 };
            Instance.PosLink.ManageRequest = clearMessageRequest;

            Instance.PosLink.ProcessTrans();

            var response = Instance.PosLink.ManageResponse;
            return response;
        }

        private static ManageResponse DeleteImage(string imageName)
        {
            var deleteImageRequest = new ManageRequest {TransType = 11, ImageName = imageName};
            Instance.PosLink.ManageRequest = deleteImageRequest;

            Instance.PosLink.ProcessTrans();

            var response = Instance.PosLink.ManageResponse;
            return response;
        }

        private static ManageResponse SetMessage(string message)
        {
            var setMessageRequest = new ManageRequest { TransType = 6, DisplayMessage = message};
            Instance.PosLink.ManageRequest = setMessageRequest;

            Instance.PosLink.ProcessTrans();

            var response = Instance.PosLink.ManageResponse;
            return response;
        }

        /// <summary>
        /// The image deletion and message calls ignore their responses; only the upload's response
        /// is returned. Every step except the upload runs synchronously on the calling thread.
        /// </summary>
        public static async Task<ManageResponse> UploadLogo(string zipFilePath)
        {
            // Removes four images by name before the new upload.
            DeleteImage("mt30_ad0");
            DeleteImage("mt30_ad1");
            DeleteImage("mt30_ad2");
            DeleteImage("mt30_ad3");

            ClearMessage();
            SetMessage("Updating Logo Image - Please Wait...");

            var res = await UpdateResourceAsync(zipFilePath);

            ClearMessage();
            ResetToIdle();

            return res;
        }

        /// <summary>
        /// Runs the blocking upload on a thread-pool thread with its own Timeout string in the
        /// request, and returns the terminal's response.
        /// </summary>
        private static async Task<ManageResponse> UpdateResourceAsync(string zipFilePath)
        {
            return await Task.Run(() =>
            {
                var setMessageRequest = new ManageRequest { TransType = 43, FileType = "0", FilePath = zipFilePath, Timeout = "12000"};
                Instance.PosLink.ManageRequest = setMessageRequest;

                Instance.PosLink.ProcessTrans();

                var response = Instance.PosLink.ManageResponse;
                return response;
            });
        }
    }
}
