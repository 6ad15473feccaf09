/*
 * Runs a self-update as a chain of asynchronous downloads. Update checks the connection and
 * fetches Product.xml. The completion handler then fetches the information files (the file list
 * and the actions list), then each update object kept from them, and finally runs the actions and
 * swaps the downloaded Files folder into the application directory. Each step starts one
 * NetUtility download and returns, and NetUtilityDownloadCompletedEvent picks the next step by
 * switching on State, so State is both the public status and the continuation marker. Downloads
 * carry a Guid as user state so that completions can be matched back to their entry. Failures are
 * kept in Error and end the chain in Failed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Serialization;

namespace PelbeNo.Common.Updater
{
    public class ApplicationUpdater : IApplicationUpdater
    {
        /// <summary>
        /// When true, a rise in Major.Minor.Build over an installed version pauses the chain in
        /// RequestAcknowledgement once Product.xml is loaded.
        /// </summary>
        private readonly bool _requireMajorMinorUpdateAcknowledge;
        /// <summary>
        /// Set by Resume and never cleared, so after one acknowledgement a later Update on this
        /// instance no longer pauses.
        /// </summary>
        private bool _majorUpdateAcknowledged;
        /// <summary>
        /// Backing field for State, written only through its setter so that every change raises
        /// StateChangedEvent, even when the value is the same.
        /// </summary>
        private UpdaterState _state;

        /// <summary>
        /// Same as the full constructor, but with no database utility.
        /// </summary>
        public ApplicationUpdater(Uri updateLocation, string applicationDirectory, Product currentProduct, bool requireMajorMinorUpdateAcknowledge)
            :this(updateLocation, applicationDirectory, currentProduct, requireMajorMinorUpdateAcknowledge, null)
        {
        }

        /// <summary>
        /// Stores the configuration, seeds the news, patch notes and advertisement links from the
        /// installed product (a loaded Product.xml replaces them later), derives the staging folder
        /// and subscribes the two handlers that move the chain forward.
        /// </summary>
        public ApplicationUpdater(Uri updateLocation, string applicationDirectory, Product currentProduct, bool requireMajorMinorUpdateAcknowledge, IDatabaseUtility databaseUtility)
        {
            this._requireMajorMinorUpdateAcknowledge = requireMajorMinorUpdateAcknowledge;
            this.UpdateLocation = updateLocation;
            this.ApplicationDirectory = applicationDirectory;
            this.CurrentProduct = currentProduct;

            if (currentProduct != null)
            {
                this.NewsUrl = currentProduct.NewsUri;
                this.PatchNotesUrl = currentProduct.PatchNotesUri;
                this.AdvertisementUrl = currentProduct.AdvertisementUri;
            }

            this.DatabaseUtility = databaseUtility;

            // Takes the last folder name whether or not applicationDirectory ends in a backslash:
            // both C:\App\Bin and C:\App\Bin\ yield Bin.
            string parentDirectoryName = Path.GetFileName(Path.GetDirectoryName(applicationDirectory.TrimEnd('\\') + "\\")) ?? "";
            // Staging folder beside the application folder, so C:\App\Bin stages in
            // C:\App\Update\Bin, on the same volume as the target of the Directory.Move in
            // MoveFiles.
            this.TemporaryDownloadLocation = Path.GetFullPath(Path.Combine(this.ApplicationDirectory, "..\\Update", parentDirectoryName));

            this.NetUtility = new Common.Utility.NetUtility();
            // These subscriptions are the only way the chain advances; nothing polls the
            // downloads.
            this.NetUtility.DownloadProgressChangedEvent += this.NetUtilityDownloadProgressChangedEvent;
            this.NetUtility.DownloadCompletedEvent += this.NetUtilityDownloadCompletedEvent;
        }

        protected Common.Utility.NetUtility NetUtility { get; set; }
        /// <summary>
        /// Null until LoadInformationFiles runs; holds the file entries first and then the actions
        /// that passed RequiresExecution, which is also the download order.
        /// </summary>
        protected List<UpdateObject> AllUpdateObjects { get; set; }
        /// <summary>
        /// Filtered views over AllUpdateObjects, evaluated again on each enumeration.
        /// </summary>
        protected IEnumerable<UpdateFile> UpdateFiles { get { return this.AllUpdateObjects.OfType<UpdateFile>(); } }
        protected IEnumerable<UpdateAction> UpdateActions { get { return this.AllUpdateObjects.OfType<UpdateAction>(); } }
        protected string TemporaryDownloadLocation { get; private set; }
        /// <summary>
        /// Product.xml, Files.xml and the downloaded file tree land here, and MoveFiles moves the
        /// whole folder into ApplicationDirectory.
        /// </summary>
        protected string FileDownloadLocation { get { return Path.Combine(this.TemporaryDownloadLocation, "Files"); } }
        protected string ActionsDownloadLocation { get { return Path.Combine(this.TemporaryDownloadLocation, Common.Updater.UpdateAction.Folder); } }
        /// <summary>
        /// Fraction from 0 to 1 of the download in flight; written only while update objects
        /// download and reset at each completion.
        /// </summary>
        protected double CurrentDownloadProgress { get; set; }
        /// <summary>
        /// Built by LoadProductInformation; Resume and the information-file step both need it to be
        /// non-null.
        /// </summary>
        protected List<InformationFile> InformationFilesToDownload;

        public Uri UpdateLocation { get; private set; }
        public string ApplicationDirectory { get; private set; }
        public IDatabaseUtility DatabaseUtility { get; private set; }

        /// <summary>
        /// Gets the state of the update client.
        /// </summary>
        public UpdaterState State
        {
            get
            {
                return this._state;
            }
            private set
            {
                this._state = value;
                this.OnStateChangedEvent();
            }
        }

        /// <summary>
        /// Gets the progress percentage of the current update client step - 0 to 1.
        /// </summary>
        public double ProgressPercentage
        {
            get
            {
                return this.CalculateProgress();
            }
        }

        public Product CurrentProduct { get; set; }
        public Version CurrentVersion
        {
            get
            {
                if (this.CurrentProduct != null)
                {
                    return this.CurrentProduct.Version;
                }
                // 0.0 stands for no installed product, and HasVersionUpdate and
                // RequiresDeviceUpdate treat it as no version change.
                return new Version(0, 0);
            }
        }

        public Product NewProduct { get; set; }
        public Version NewVersion
        {
            get
            {
                if (this.NewProduct != null)
                {
                    return this.NewProduct.Version;
                }
                return new Version(0, 0);
            }
        }

        public string PatchNotesUrl { get; private set; }
        public string AdvertisementUrl { get; private set; }
        public string NewsUrl { get; private set; }

        public event StateChanged StateChangedEvent;
        public Exception Error { get; private set; }

        public bool HasInternet()
        {
            return this.NetUtility.IsConnectedToInternet();
        }

        /// <summary>
        /// Continues from RequestAcknowledgement by starting the information-file downloads. It
        /// uses InformationFilesToDownload, so it only makes sense after Product.xml has been
        /// loaded.
        /// </summary>
        public void Resume()
        {
            this._majorUpdateAcknowledged = true;
            this.DownloadNextInformationFile();
        }

        /// <summary>
        /// Only the first download starts here, and everything after it follows from the completion
        /// handler. Returns early with NoInternet or UpdateLocation404 before anything is
        /// downloaded.
        /// </summary>
        public void Update()
        {
            if (!this.NetUtility.IsConnectedToInternet())
            {
                this.State = UpdaterState.NoInternet;
                return;
            }

            // The URL is built by string concatenation, so UpdateLocation must end with a slash
            // for Product.xml to be looked up inside it.
            if (!this.NetUtility.CheckOnlineFileExist(this.UpdateLocation + Common.Updater.Product.XmlFileName))
            {
                this.State = UpdaterState.UpdateLocation404;
                return;
            }

            this.State = UpdaterState.DownloadingProductInformation;
            // The user state is null because the product download is recognised by State alone.
            this.NetUtility.DownloadFile(this.UpdateLocation, this.FileDownloadLocation, Common.Updater.Product.XmlFileName, null);
        }

        /// <summary>
        /// Progress is kept only for update objects, for example 37 percent becomes 0.37, so during
        /// the information files the value stays 0.
        /// </summary>
        private void NetUtilityDownloadProgressChangedEvent(DownloadProgressChangedEventArgs e)
        {
            if (this.State != UpdaterState.DownloadingUpdateObjects)
            {
                return;
            }

            this.CurrentDownloadProgress = e.ProgressPercentage / 100.0;
        }

        private void NetUtilityDownloadCompletedEvent(AsyncCompletedEventArgs e)
        {
            // Reset first so that a finished download, now counted by its Downloaded flag, is not
            // counted twice in CalculateProgress.
            this.CurrentDownloadProgress = 0;

            // An error ends the chain in any state except Waiting; in Waiting the error is ignored
            // and the switch has no case for it.
            if (this.State != UpdaterState.Waiting && e.Error != null)
            {
                this.Error = e.Error;
                this.State = UpdaterState.Failed;
                return;
            }

            switch (this.State)
            {
                case UpdaterState.DownloadingProductInformation:
                    {
                        this.LoadProductInformation();
                        // LoadProductInformation reports its caught errors only through State, so
                        // State is checked before NewProduct is used.
                        if (this.State == UpdaterState.Failed)
                        {
                            return;
                        }

                        // Pauses for the user when Major.Minor.Build rises over an installed
                        // version.
                        if (this._requireMajorMinorUpdateAcknowledge && this.HasVersionUpdate() && !this._majorUpdateAcknowledged)
                        {
                            this.State = UpdaterState.RequestAcknowledgement;
                            break;
                        }

                        if (this.NewProduct.Version > this.CurrentVersion)
                        {
                            this.DownloadNextInformationFile();
                        }
                        else
                        {
                            this.State = UpdaterState.NoUpdateNeeded;
                        }
                        break;
                    }

                case UpdaterState.DownloadingInformationFiles:
                    {
                        // UserState carries the Guid that was given to DownloadFile for this file.
                        this.MarkInformationFileComplete(e.UserState as Guid?);

                        // Either starts the next file, leaving State at
                        // DownloadingInformationFiles, or sets
                        // DownloadingInformationFilesComplete, which is tested next.
                        this.DownloadNextInformationFile();
                        if (this.State == UpdaterState.DownloadingInformationFilesComplete)
                        {
                            this.LoadInformationFiles();
                            if (this.State == UpdaterState.Failed)
                            {
                                return;
                            }

                            this.DownloadNextUpdateObject();
                        }
                        break;
                    }

                case UpdaterState.DownloadingUpdateObjects:
                    {
                        // Can fail when a RenameTo path leaves the download folder.
                        this.MarkUpdateObjectComplete(e.UserState as Guid?);
                        if (this.State == UpdaterState.Failed)
                        {
                            return;
                        }

                        // Either another download starts or the Complete state is set, after which
                        // the update is applied.
                        this.DownloadNextUpdateObject();
                        if (this.State == UpdaterState.DownloadingUpdateObjectsComplete)
                        {
                            this.ExecuteUpdate();
                        }
                        break;
                    }
            }
        }

        private bool HasVersionUpdate()
        {
            if (this.CurrentVersion.Major == 0 && this.CurrentVersion.Minor == 0)
            {
                return false;
            }

            Version newVersion = new Version(this.NewProduct.Version.Major, this.NewProduct.Version.Minor, this.NewProduct.Version.Build);
            Version currentVersion = new Version(this.CurrentVersion.Major, this.CurrentVersion.Minor, this.CurrentVersion.Build);

            return newVersion > currentVersion;
        }

        /// <summary>
        /// Same as HasVersionUpdate but on Major.Minor only: 1.2.3 to 1.2.9 is false and 1.2.9 to
        /// 1.3.0 is true. NewProduct must already be loaded.
        /// </summary>
        public bool RequiresDeviceUpdate()
        {
            if (this.CurrentVersion.Major == 0 && this.CurrentVersion.Minor == 0)
            {
                return false;
            }

            Version newVersion = new Version(this.NewProduct.Version.Major, this.NewProduct.Version.Minor);
            Version currentVersion = new Version(this.CurrentVersion.Major, this.CurrentVersion.Minor);

            return newVersion > currentVersion;
        }

        /// <summary>
        /// A null id, or an id that is not in the list, marks nothing.
        /// </summary>
        private void MarkInformationFileComplete(Guid? fileId)
        {
            if (!fileId.HasValue)
            {
                return;
            }

            InformationFile file = this.InformationFilesToDownload.FirstOrDefault(i => i.Id == fileId.Value);

            if (file != null)
            {
                file.Downloaded = true;
            }
        }

        /// <summary>
        /// Marks the object as downloaded. For an UpdateFile that has a RenameTo, it also renames
        /// the file in place inside its DestinationFolder under FileDownloadLocation.
        /// </summary>
        private void MarkUpdateObjectComplete(Guid? fileId)
        {
            if (!fileId.HasValue)
            {
                return;
            }

            UpdateObject file = this.AllUpdateObjects.FirstOrDefault(f => f.Id == fileId.Value);

            if (file == null)
            {
                return;
            }
            
            file.Downloaded = true;

            UpdateFile updateFile = file as UpdateFile;
            if (updateFile != null && !string.IsNullOrEmpty(updateFile.RenameTo))
            {
                // For example, DestinationFolder bin, FileName a.tmp and RenameTo a.dll move
                // Files\bin\a.tmp to Files\bin\a.dll.
                string fileName = Path.Combine(this.FileDownloadLocation, updateFile.DestinationFolder, updateFile.FileName);
                string destinationName = Path.Combine(this.FileDownloadLocation, updateFile.DestinationFolder, updateFile.RenameTo);

                // Both names come from downloaded XML, so each must stay under
                // FileDownloadLocation; a RenameTo such as ..\..\x fails the update here.
                if (!IsWithinFolder(this.FileDownloadLocation, fileName) || !IsWithinFolder(this.FileDownloadLocation, destinationName))
                {
                    this.Error = new Exception(string.Format("Invalid file name {0}.", updateFile.RenameTo));
                    this.State = UpdaterState.Failed;
                    return;
                }

                File.Move(fileName, destinationName);
            }
        }

        /// <summary>
        /// Reads Product.xml from FileDownloadLocation, takes the new product's links and queues
        /// the two information files.
        /// </summary>
        public void LoadProductInformation()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(Product));
            // Only errors raised inside the try below become Failed; an error while opening this
            // stream propagates to the caller.
            using (FileStream fileStream = new FileStream(Path.Combine(this.FileDownloadLocation, Product.XmlFileName), FileMode.Open))
            {
                try
                {
                    this.NewProduct = (Product)serializer.Deserialize(fileStream);
                    this.NewsUrl = this.NewProduct.NewsUri;
                    this.PatchNotesUrl = this.NewProduct.PatchNotesUri;
                    this.AdvertisementUrl = this.NewProduct.AdvertisementUri;

                    // Files.xml goes to the Files folder and the actions list to the Actions
                    // folder. An entry with an empty source URI stays invalid and is never
                    // downloaded.
                    this.InformationFilesToDownload = new List<InformationFile>
                    {
                        new InformationFile(this.NewProduct.FilesSourceUri, "Files.xml", this.FileDownloadLocation),
                        new InformationFile(this.NewProduct.ActionsSourceUri, UpdateAction.XmlFileName, this.ActionsDownloadLocation)
                    };

                    // Fails only when both entries are invalid, so one usable information file is
                    // enough to continue.
                    if (this.InformationFilesToDownload.All(i => !i.ValidInformationFile))
                    {
                        throw new Exception(string.Format("Invalid {0}.", Product.XmlFileName));
                    }
                }
                catch (Exception ex)
                {
                    this.Error = ex;
                    this.State = UpdaterState.Failed;
                }
            }
        }

        private void DownloadNextInformationFile()
        {
            // Set before looking, so the completion handler and CalculateProgress see the
            // information-file step even when nothing is left to fetch.
            this.State = UpdaterState.DownloadingInformationFiles;

            // Entries are taken in list order and invalid ones are skipped, so only one download
            // runs at a time.
            InformationFile nextFile = this.InformationFilesToDownload.FirstOrDefault(i => !i.Downloaded && i.ValidInformationFile);
            if (nextFile != null)
            {
                this.NetUtility.DownloadFile(nextFile.SourceUri, nextFile.SaveLocation, nextFile.FileName, nextFile.Id);
            }
            else
            {
                this.State = UpdaterState.DownloadingInformationFilesComplete;
            }
        }

        /// <summary>
        /// Rebuilds AllUpdateObjects from scratch, and any exception from either loader ends in
        /// Failed.
        /// </summary>
        private void LoadInformationFiles()
        {
            try
            {
                this.State = UpdaterState.LoadingInformationFiles;
                this.AllUpdateObjects = new List<UpdateObject>();

                this.LoadFileInformation();
                this.LoadActionInformation();

                this.State = UpdaterState.LoadingInformationFilesComplete;
            }
            catch (Exception ex)
            {
                this.Error = ex;
                this.State = UpdaterState.Failed;
            }
        }

        private void LoadFileInformation()
        {
            // Files.xml must be present; a missing file throws here, and LoadInformationFiles
            // turns that into Failed.
            string updateFilesPath = Path.Combine(this.FileDownloadLocation, "Files.xml");

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(List<UpdateFile>), new Type[] { typeof(UpdateFile) });
            using (FileStream fileStream = new FileStream(updateFilesPath, FileMode.Open))
            {
                var updates = (List<UpdateFile>)xmlSerializer.Deserialize(fileStream);
                this.AllUpdateObjects.AddRange(updates);
            }

        }
        private void LoadActionInformation()
        {
            string updateActionsPath = Path.Combine(this.ActionsDownloadLocation, UpdateAction.XmlFileName);

            // The actions list is optional, and without it only files are updated.
            if (!File.Exists(updateActionsPath))
            {
                return;
            }

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(List<UpdateAction>), new Type[] { typeof(UpdateAction) });
            using (FileStream fileStream = new FileStream(updateActionsPath, FileMode.Open))
            {
                var actions = (List<UpdateAction>)xmlSerializer.Deserialize(fileStream);
                // Actions that don't apply to the installed version are dropped here, so they are
                // neither downloaded nor run.
                this.AllUpdateObjects.AddRange(actions.Where(a => a.RequiresExecution(this.CurrentVersion)));
            }
        }

        /// <summary>
        /// Starts the first object not yet downloaded, in AllUpdateObjects order, or sets
        /// DownloadingUpdateObjectsComplete when none is left.
        /// </summary>
        private void DownloadNextUpdateObject()
        {
            UpdateObject nextObject = this.AllUpdateObjects.FirstOrDefault(uo => !uo.Downloaded);
            if (nextObject != null)
            {
                string downloadLocation = nextObject.GetDownloadToLocation(this.TemporaryDownloadLocation);
                // The target comes from downloaded XML, so the combined path must stay under
                // TemporaryDownloadLocation; a null FileName checks the folder alone.
                if (!IsWithinFolder(this.TemporaryDownloadLocation, Path.Combine(downloadLocation, nextObject.FileName ?? string.Empty)))
                {
                    this.Error = new Exception(string.Format("Invalid file name {0}.", nextObject.FileName));
                    this.State = UpdaterState.Failed;
                    return;
                }

                this.State = UpdaterState.DownloadingUpdateObjects;
                // SourceUri must be an absolute URI, or the Uri constructor throws.
                this.NetUtility.DownloadFile(new Uri(nextObject.SourceUri), downloadLocation, nextObject.FileName, nextObject.Id);
            }
            else
            {
                this.State = UpdaterState.DownloadingUpdateObjectsComplete;
            }
        }

        /// <summary>
        /// Actions run before the file swap, and CurrentProduct advances only when both succeed.
        /// </summary>
        private void ExecuteUpdate()
        {
            try
            {
                this.ExecuteActions();
                this.MoveFiles();
                this.CurrentProduct = this.NewProduct;
                this.State = UpdaterState.UpdateComplete;
            }
            catch (Exception ex)
            {
                this.Error = ex;
                this.State = UpdaterState.Failed;
            }
        }

        private void MoveFiles()
        {
            this.State = UpdaterState.ExecutingFileMove;

            // The backup sits beside the application folder with Backup appended, so C:\App\Bin\
            // becomes C:\App\BinBackup.
            string backupDestination = this.ApplicationDirectory.EndsWith("\\") ? this.ApplicationDirectory.Remove(this.ApplicationDirectory.Length - 1) : this.ApplicationDirectory;
            backupDestination += @"Backup";

            // A backup left from an earlier run is removed so that the move below can take its
            // name.
            if (Directory.Exists(backupDestination))
            {
                Directory.Delete(backupDestination, true);
            }

            if (Directory.Exists(this.ApplicationDirectory))
            {
                Directory.Move(this.ApplicationDirectory, backupDestination);
            }

            try
            {
                // If this move fails, the old folder is restored from the backup and the exception
                // is rethrown, which ExecuteUpdate turns into Failed.
                Directory.Move(this.FileDownloadLocation, this.ApplicationDirectory);
            }
            catch
            {
                if (Directory.Exists(backupDestination))
                {
                    Directory.Move(backupDestination, this.ApplicationDirectory);
                }
                throw;
            }

            // The backup is kept only while the swap is in progress.
            if (Directory.Exists(backupDestination))
            {
                Directory.Delete(backupDestination, true);
            }
        }

        /// <summary>
        /// Runs the actions in list order, one at a time, waiting for each to exit.
        /// </summary>
        private void ExecuteActions()
        {
            this.State = UpdaterState.ExecutingActions;

            foreach (UpdateAction action in this.UpdateActions)
            {
                string actionPath = Path.Combine(this.ActionsDownloadLocation, action.FileName);
                // Downloaded action names must resolve inside the Actions folder before anything
                // is started.
                if (!IsWithinFolder(this.ActionsDownloadLocation, actionPath))
                {
                    throw new Exception(string.Format("Invalid file name {0}.", action.FileName));
                }

                Process process = string.IsNullOrEmpty(action.Arguments) 
                                   ? Process.Start(actionPath)
                                   : Process.Start(actionPath, action.Arguments);

                // Process.Start returns null when no new process was started, and such an action
                // is skipped without an exit-code check.
                if (process == null)
                {
                    continue;
                }

                process.WaitForExit();

                // A non-zero exit stops the remaining actions and the file swap only when
                // VerifyExitCode is set.
                if (process.ExitCode != 0 && action.VerifyExitCode)
                {
                    throw new Exception(string.Format("Failed {0}", action.FileName));
                }
            }
        }

        /// <summary>
        /// Normalises both paths and adds a trailing separator to the base, so C:\U\Files does not
        /// admit C:\U\FilesX\a. Case is ignored, and the base folder itself does not count as
        /// inside.
        /// </summary>
        private static bool IsWithinFolder(string baseFolder, string path)
        {
            string root = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        private void OnStateChangedEvent()
        {
            // Copied to a local first so that an unsubscribe between the check and the call can't
            // make it null.
            var handler = this.StateChangedEvent;
            if (handler != null)
            {
                handler(this.State);
            }
        }

        /// <summary>
        /// Maps State to an overall fraction: 0.01 for Product.xml, 0.02 per finished information
        /// file, 0.05 while loading, 0.05 to 0.90 while objects download, then 0.92, 0.94, 0.98 and
        /// 1.
        /// </summary>
        private double CalculateProgress()
        {
            switch (this.State)
            {
                case UpdaterState.RequestAcknowledgement:
                case UpdaterState.Waiting:
                case UpdaterState.NoInternet:
                case UpdaterState.UpdateLocation404:
                case UpdaterState.Failed:
                    {
                        return 0;
                    }
                case UpdaterState.DownloadingProductInformation:
                    {
                        return 0.01;
                    }
                case UpdaterState.DownloadingInformationFiles:
                case UpdaterState.DownloadingInformationFilesComplete:
                    {
                        // For example, with one of two valid files finished this gives 0.02 + 0 /
                        // 2 = 0.02. Math.Max keeps the divisor at least 1 when no entry is valid.
                        return 0.02 * this.InformationFilesToDownload.Count(i => i.Downloaded)
                             + this.CurrentDownloadProgress / Math.Max(this.InformationFilesToDownload.Count(i => i.ValidInformationFile), 1);
                    }
                case UpdaterState.LoadingInformationFiles:
                case UpdaterState.LoadingInformationFilesComplete:
                    {
                        return 0.05;
                    }
                case UpdaterState.DownloadingUpdateObjects:
                case UpdaterState.DownloadingUpdateObjectsComplete:
                    {
                        int totalObjects = this.AllUpdateObjects.Count;

                        if (totalObjects == 0)
                        {
                            return 0.9;
                        }

                        // AllUpdateObjects is filled only with files and actions, so this sum is
                        // the number of downloaded objects.
                        int completedObjects = this.UpdateFiles.Count(f => f.Downloaded) + this.UpdateActions.Count(a => a.Downloaded);

                        double downloadingObjectPercent = 1.0 / totalObjects * this.CurrentDownloadProgress;
                        double percentOfObjects = ((double)completedObjects / totalObjects) + downloadingObjectPercent;

                        // For example, 4 objects with 1 done and the current download at 0.5: 1/4
                        // * 0.5 = 0.125, 0.25 + 0.125 = 0.375, and 0.05 + 0.85 * 0.375 = 0.36875.
                        return 0.05 + 0.85 * percentOfObjects;
                    }
                case UpdaterState.ExecutingActions:
                    {
                        return 0.92;
                    }
                case UpdaterState.ExecutingScripts:
                    {
                        return 0.94;
                    }

                case UpdaterState.ExecutingFileMove:
                    {
                        return 0.98;
                    }
                case UpdaterState.UpdateComplete:
                case UpdaterState.NoUpdateNeeded:
                    {
                        return 1;
                    }
            }

            // A state not listed above has no defined progress and throws.
            throw new ArgumentOutOfRangeException();
        }
    }
}
