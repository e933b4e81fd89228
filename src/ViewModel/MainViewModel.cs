/*
 * Runs a firmware-update window for a single USB-attached device. On construction it copies
 * bundled .bin files into a local firmware folder and starts fetching a JSON list of remote
 * firmware. USBDevicesChanged rebuilds ConnectedDevices, and when exactly one device remains,
 * CheckFirmwareVersions runs on a background task that reads the installed version and compares it
 * with the newest local file and the remote entry. UpdateCommand then picks local or downloaded
 * firmware through UpdateFromLocalFile and UpdateFromRemote, and TransferFirmwareToDevice sends it
 * over the HidDfu API while polling progress. Background code posts UI changes through the
 * dispatcher, and each started task is tracked so the next check waits for earlier ones.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Threading;
using HidDfuAPI;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;


namespace DaltaNex.ViewModel
{

    public class MainViewModel : ViewModelBase
    {
        /// <summary>
        /// Each started background task paired with its token source; CancelRunningTasks cancels
        /// and waits on every entry before a new version check is queued.
        /// </summary>
        private List<Tuple<Task, CancellationTokenSource>> cancellationTokenSources = new List<Tuple<Task, CancellationTokenSource>>();
        /// <summary>
        /// Parsed remote firmware list, null until the asynchronous download completes, so a
        /// version check that runs earlier finds no remote version.
        /// </summary>
        private FirmwareJsonRoot firmwareRoot = null;
        /// <summary>
        /// Set when fetching or parsing the remote list throws; USBDevicesChanged then tells the
        /// user that local files will be used.
        /// </summary>
        private bool _noInternetConnection = false;
        /// <summary>
        /// The three versions compared by UpdateFromRemote and UpdateFromLocalFile; each check
        /// resets all of them to null before reading them again.
        /// </summary>
        private Version deviceVersion = null;
        private Version localFileVersion = null;
        private Version remoteVersion = null;
        ObservableCollection<ConnectedDeviceViewModel> _ConnectedDevices = new ObservableCollection<ConnectedDeviceViewModel>();
        private Thread logoBlinkThread = null;
        /// <summary>
        /// Read by the blink thread on every tick; false makes it show the plain logo instead of
        /// alternating.
        /// </summary>
        private bool blink = false;
        private Visibility _ProgressPanelVisibility = Visibility.Hidden;
        private ImageSource _LogoImageSimple = null;
        private ImageSource _LogoImageWhite = null;
        private ImageSource _LogoImage = null;
        private string _HeaderText = "Connect your Ellevo device with a USB-C cable";
        private string _VersionText = "";
        private bool _UpdateInProgress = false;
        private float _TransferProgress = 0;
        private string _LogText = "";
        private string _ErrorMessage = null;
        private Visibility _ShowAlert = Visibility.Collapsed;
        private ICommand _UpdateCommand;
        /// <summary>
        /// Bound as the string "ON" or "OFF" rather than as a bool.
        /// </summary>
        private string _PlayLogoRotateAnimation = "OFF";

        /// <summary>
        /// Bundled files are copied before the remote fetch starts, and the first logo is queued on
        /// the UI dispatcher rather than set directly.
        /// </summary>
        public MainViewModel()
        {
            CopyProjectIncludedBinFilesToFirmwareFolder();
            GetRemoteFirmwareInfo();

            DispatcherHelper.UIDispatcher.BeginInvoke(new Action(() =>
            {
                SetLogo(false);
            }));
        }

        /// <summary>
        /// Copies every .bin file from the FirmwareBinFiles folder beside the executing assembly
        /// into FirmwareFolderPath, skipping names that already exist there so no file already in
        /// the folder is overwritten.
        /// </summary>
        private void CopyProjectIncludedBinFilesToFirmwareFolder()
        {
            var info = new FileInfo(Assembly.GetExecutingAssembly().Location);
            var binFiles = Directory.GetFiles(Path.Combine(info.Directory.FullName, "FirmwareBinFiles"), "*.bin");
            foreach (var file in binFiles)
            {
                var destFile = Path.Combine(FirmwareFolderPath, new FileInfo(file).Name);
                if (!File.Exists(destFile))
                    File.Copy(file, destFile);
            }
        }

        /// <summary>
        /// Assigning a new collection also re-raises CanUpdate, which depends on the device count;
        /// USBDevicesChanged replaces the collection rather than editing it, so this notification
        /// fires.
        /// </summary>
        public ObservableCollection<ConnectedDeviceViewModel> ConnectedDevices { get => _ConnectedDevices;
            set
            {
                Set(ref _ConnectedDevices, value);
                RaisePropertyChanged(() => CanUpdate);
            }
        }
        public Visibility ProgressPanelVisibility { get => _ProgressPanelVisibility; set => Set(ref _ProgressPanelVisibility, value); }
        public ImageSource LogoImage { get => _LogoImage; set => Set(ref _LogoImage, value); }

        /// <summary>
        /// Both bitmaps are loaded from this assembly's pack resources on first use and reused
        /// afterwards; whiteLogo only picks which one is shown.
        /// </summary>
        private void SetLogo(bool whiteLogo)
        {
            if (_LogoImageSimple == null)
                _LogoImageSimple = new BitmapImage(new Uri("pack://application:,,,/"
                    + Assembly.GetExecutingAssembly().GetName().Name
                    + ";component/"
                    + "graphics/ellevo-company-logo.png", UriKind.RelativeOrAbsolute));
            if (_LogoImageWhite == null)
                _LogoImageWhite = new BitmapImage(new Uri("pack://application:,,,/"
                    + Assembly.GetExecutingAssembly().GetName().Name
                    + ";component/"
                    + "graphics/ellevo-company-logo-white.png", UriKind.RelativeOrAbsolute));

            LogoImage = whiteLogo ? _LogoImageWhite : _LogoImageSimple;
        }

        public string HeaderText { get => _HeaderText; set => Set(ref _HeaderText, value); }
        public string VersionText { get => _VersionText; set => Set(ref _VersionText, value); }
        /// <summary>
        /// A null value is stored as an empty string, so appending to LogText and calling EndsWith
        /// on it never meet null.
        /// </summary>
        public string LogText { get => _LogText; set => Set(ref _LogText, value ?? ""); }
        public bool UpdateInProgress { get => _UpdateInProgress; set => Set(ref _UpdateInProgress, value); }
        /// <summary>
        /// True only with no update running, exactly one connected device, and a newer version
        /// available from one of the two sources.
        /// </summary>
        public bool CanUpdate { get => !UpdateInProgress && ConnectedDevices.Count == 1 && (UpdateFromRemote || UpdateFromLocalFile); }

        public Visibility ShowAlert { get => _ShowAlert; set => Set(ref _ShowAlert, value); }
        public float TransferProgress { get => _TransferProgress; set => Set(ref _TransferProgress, value); }
        public string PlayLogoRotateAnimation { get => _PlayLogoRotateAnimation; set => Set(ref _PlayLogoRotateAnimation, value); }
        /// <summary>
        /// Remote is chosen only when it is strictly newer than the device and than any local file.
        /// Example: device 1.2.0, local 1.3.0, remote 1.3.0 gives false here and true for
        /// UpdateFromLocalFile, so ties go to the local file.
        /// </summary>
        private bool UpdateFromRemote { get => remoteVersion != null && deviceVersion != null && remoteVersion > deviceVersion && (localFileVersion == null || remoteVersion > localFileVersion); }
        /// <summary>
        /// Local is chosen when it is newer than the device and the remote version is absent or not
        /// newer; combined with UpdateFromRemote, at most one of the two can be true.
        /// </summary>
        private bool UpdateFromLocalFile { get => localFileVersion != null && deviceVersion != null && localFileVersion > deviceVersion && (remoteVersion == null || remoteVersion <= localFileVersion); }
        public string ErrorMessage { get => _ErrorMessage;
            set
            {
                Set(ref _ErrorMessage, value);
                RaisePropertyChanged(() => CanUpdate);
            }
        }

        #region Binding Functions
        /// <summary>
        /// Created once on first access; RelayCommand has no canExecute here, and RunUpdate does
        /// nothing when neither update source applies.
        /// </summary>
        public ICommand UpdateCommand => _UpdateCommand ?? (_UpdateCommand = new RelayCommand(RunUpdate));
        #endregion

        /// <summary>
        /// Blocks the caller until every tracked task has finished. The task bodies never read
        /// their token, so a running task completes its work instead of stopping early.
        /// </summary>
        private void CancelRunningTasks()
        {
            foreach (var task in cancellationTokenSources)
            {
                task.Item2.Cancel();
                task.Item1.Wait();
            }
            cancellationTokenSources.Clear();
        }

        /// <summary>
        /// Debounce state: the key of the last single connected device and when a single-device
        /// event last arrived; the start far in the past means the first event never counts as a
        /// repeat.
        /// </summary>
        string lastConnectedDevice = "";
        DateTime lastConnectedDeviceChangeTime = DateTime.Now.AddDays(-999);
        /// <summary>
        /// Receives the full current device list, merges it into ConnectedDevices, and sets header,
        /// version and log text according to how many devices remain.
        /// </summary>
        public void USBDevicesChanged(List<ConnectedDeviceViewModel> currentDevices)
        {

            // A single-device event with the same port and product within 3 seconds of the
            // previous single-device event is ignored. Example: COM3 events at t=0 s and t=2 s
            // skip the second, and because the timestamp still moves to 2 s, a third event at 4 s
            // is skipped as well.
            if (currentDevices.Count == 1)
            {
                var currentDevice = currentDevices[0];
                // A null EdgeProduct adds nothing, so the key is just the COM port.
                var currentDeviceString = currentDevice.COMPort + currentDevice.EdgeProduct?.ToString();
                var changedWithinThreeSeconds = DateTime.Now < lastConnectedDeviceChangeTime.AddSeconds(3);
                lastConnectedDeviceChangeTime = DateTime.Now;
                if (lastConnectedDevice == currentDeviceString && changedWithinThreeSeconds)
                    return;
                lastConnectedDevice = currentDeviceString;
            }
            StopBlinkingLogo();

            // Entries still present, matched by COM port and PID, keep their existing view model
            // instance; new devices are appended, and the result is sorted by COM port.
            var remainingDevices = ConnectedDevices.Where(x => currentDevices.Exists(y => x.COMPort == y.COMPort && x.EdgeProduct.PID == y.EdgeProduct.PID)).ToList();
            var addedDevices = currentDevices.Where(x => !ConnectedDevices.ToList().Exists(y => x.COMPort == y.COMPort && x.EdgeProduct.PID == y.EdgeProduct.PID)).ToList();
            ConnectedDevices = new ObservableCollection<ConnectedDeviceViewModel>(remainingDevices.Union(addedDevices).OrderBy(x => x.COMPort));
            if (ConnectedDevices.Count == 1)
            {
                // The no-connection notice is appended again each time a single device is
                // connected.
                if (_noInternetConnection)
                    LogText += "Cannot download latest firmware info.\nUsing local firmware file instead.\n";
                CheckFirmwareVersions();
            }
            else if(ConnectedDevices.Count > 1)
            {
                VersionText = "";
                LogText = "More than one Edge device connected, cannot update";
            }
            else
            {
                HeaderText = "Connect your Ellevo device with a USB-C cable";
                VersionText = "";
                LogText = "";
            }
        }

        /// <summary>
        /// Each access creates the folder under local application data if it is missing and returns
        /// its full path.
        /// </summary>
        private string EllevoFolderPath => Directory.CreateDirectory(Path.Combine(new DirectoryInfo(Environment.GetFolderPath(
                        Environment.SpecialFolder.LocalApplicationData)).FullName
                        , "Ellevo")).FullName;
        /// <summary>
        /// Same for the Firmware subfolder, which holds both the bundled and the downloaded .bin
        /// files.
        /// </summary>
        private string FirmwareFolderPath => Directory.CreateDirectory(Path.Combine(EllevoFolderPath, "Firmware")).FullName;

        /// <summary>
        /// Returns the files matching the device's FilenamePrefix, newest first by parsed version,
        /// or an empty array unless exactly one device is connected; names the regex cannot parse
        /// give a null version, which sorts last.
        /// </summary>
        private FileInfo[] GetCurrentDeviceLocalFirmwareFiles()
        {
            if (ConnectedDevices.Count != 1)
                return new FileInfo[0];
            var device = ConnectedDevices[0];
            var filter = device.EdgeProduct.FilenamePrefix + "*.bin";
            return new DirectoryInfo(FirmwareFolderPath).GetFiles(filter)
                .OrderByDescending(x => VersionFromFileName(x.Name)).ToArray();
        }

        /// <summary>
        /// Queues one background task that recomputes all three versions, sets the header and
        /// version text, and posts either the update-available or the up-to-date message.
        /// </summary>
        private void CheckFirmwareVersions()
        {
            CancelRunningTasks();
            // Running device requests in a different thread, to allow for 
            // different background operations and not block the UI thread during firmwanre requests
            var cts = new CancellationTokenSource();
            var checkFirmwareVersionsTask = new Task(() =>
            {
                StopBlinkingLogo();
                Action<Action> executeOnUIThread = (action) =>
                {
                    DispatcherHelper.UIDispatcher.BeginInvoke(action);
                };

                // Reset first so that a failed read leaves no stale version behind that could
                // enable an update.
                deviceVersion = null;
                localFileVersion = null;
                remoteVersion = null;
                if (ConnectedDevices.Count != 1)
                    return;

                var device = ConnectedDevices[0];
                HeaderText = device.EdgeProduct.DisplayName;
                executeOnUIThread(new Action(() => { PlayLogoRotateAnimation = "ON"; }));
                // Blocking device query wrapped by the rotate animation; an empty result leaves
                // deviceVersion null, which disables both update paths.
                var versionString = Util.GetInstalledFirmware(device);
                if (!string.IsNullOrEmpty(versionString))
                {
                    deviceVersion = new Version(versionString);
                    VersionText = "Version: " + versionString;
                }
                executeOnUIThread(new Action(() => { PlayLogoRotateAnimation = "OFF"; }));

                var localFilesInFolder = GetCurrentDeviceLocalFirmwareFiles();
                // Index 0 is the newest file because GetCurrentDeviceLocalFirmwareFiles sorts by
                // descending version.
                if (localFilesInFolder.Length > 0)
                    localFileVersion = VersionFromFileName(localFilesInFolder[0].Name);

                if (firmwareRoot != null)
                {
                    var remoteFirmware = firmwareRoot.EdgeFirmwares.SingleOrDefault(fw => fw.Name == device.EdgeProduct.FirmwareName);
                    if (remoteFirmware != null)
                        remoteVersion = VersionFromFileName(new Uri(remoteFirmware.Url).Segments.Last());
                }

                // No message is posted when the device version is unknown or neither candidate
                // version is known.
                if (deviceVersion != null && (remoteVersion != null || localFileVersion != null))
                {
                    if ((remoteVersion != null && remoteVersion > deviceVersion) ||
                        (localFileVersion != null && localFileVersion > deviceVersion))
                    {
                        executeOnUIThread(new Action(() =>
                        {
                            // An update is available
                            LogText += "An update is available for your device!\n";
                            if (device.EdgeProduct.PID == Constants.SECOND_GEN_VEST_PID)
                            { 
                                LogText += "Please click the Update button\nIMPORTANT!\nWhen the process reaches 90% - press and hold the power button until the update is finished.";
                            }
                            BlinkLogo();
                        }));
                    }
                    else
                    {
                        executeOnUIThread(new Action(() =>
                        {
                            // No need to update, device is on most recent firmware
                            StopBlinkingLogo();
                            var text = "Your device is up to date! No update needed\n";
                            // Avoids repeating the message when consecutive checks reach the same
                            // result.
                            if (!LogText.EndsWith(text))
                                LogText += text;
                        }));
                    }
                }
                // CanUpdate is re-raised here because the version fields it reads were changed on
                // the background thread without any notification.
                executeOnUIThread(new Action(() => { 
                    PlayLogoRotateAnimation = "OFF";
                    RaisePropertyChanged(() => CanUpdate);
                }));
            }, cts.Token);
            // Tracked before starting so the next CancelRunningTasks call waits for it.
            cancellationTokenSources.Add(new Tuple<Task, CancellationTokenSource>(checkFirmwareVersionsTask, cts));
            checkFirmwareVersionsTask.Start();
        }

        /// <summary>
        /// Only clears the flag; the blink thread keeps running and shows the plain logo.
        /// </summary>
        private void StopBlinkingLogo()
        {
            blink = false;
        }

        /// <summary>
        /// Starts at most one background thread, which loops for as long as the process runs,
        /// toggling every 500 ms and showing the white logo only on alternate ticks while blink is
        /// true; later calls just set the flag again.
        /// </summary>
        private void BlinkLogo()
        {
            if (logoBlinkThread == null)
            {
                logoBlinkThread = new Thread(new ThreadStart(() =>
                {
                    var whiteLogo = true;
                    while (true)
                    {
                        DispatcherHelper.UIDispatcher.BeginInvoke(new Action(() => { SetLogo(blink && whiteLogo); }));
                        whiteLogo = !whiteLogo;
                        Thread.Sleep(500);
                    }
                }));
                logoBlinkThread.IsBackground = true;
                logoBlinkThread.Start();
            }
            blink = true;
        }

        /// <summary>
        /// At most one branch applies, and nothing happens when neither source is newer. The remote
        /// path starts the transfer only from the download's completion callback.
        /// </summary>
        private void RunUpdate()
        {
            StopBlinkingLogo();
            if (UpdateFromLocalFile)
            {
                var path = GetCurrentDeviceLocalFirmwareFiles().First().FullName;
                TransferFirmwareToDevice(path);
            }
            else if (UpdateFromRemote)
            {
                DownloadLatestFromRemote(TransferFirmwareToDevice);
            }
        }

        /// <summary>
        /// Runs the whole update sequence on a tracked task: close any earlier session, connect by
        /// VID and the device's PID, start the bin upgrade, poll until progress reaches 100, then
        /// read the result, restore the UI and run a fresh version check.
        /// </summary>
        private void TransferFirmwareToDevice(string binPath)
        {
            // Running update in a different thread, to allow for 
            // LEDs blink and not block the UI thread
            var cts = new CancellationTokenSource();
            var transferFirmwareTask = new Task(() =>
            {
                StopBlinkingLogo();
                DispatcherHelper.UIDispatcher.BeginInvoke(new Action(() =>
                {
                    UpdateInProgress = true;
                    RaisePropertyChanged(() => CanUpdate);
                    LogText = "Update process started\nDO NOT DISCONNECT YOUR DEVICE!\nConnecting device...\n";
                    PlayLogoRotateAnimation = "ON";
                    ProgressPanelVisibility = Visibility.Visible;
                }));

                HidDfu.hidDfuDisconnect();
                var PID = this.ConnectedDevices[0].EdgeProduct.PID;
                // The transfer block runs only when the connect call reports success; otherwise
                // control goes straight to hidDfuGetResult for the failure message.
                var rCode = HidDfu.hidDfuConnect(Constants.VID, PID, 0, 0xFF00, out _);
                if (rCode == Constants.HIDDFU_ERROR_NONE)
                {
                    DispatcherHelper.UIDispatcher.BeginInvoke(new Action(() =>
                    {
                        LogText += "Connection established\nTransferring firmware files...\n";
                        if (PID == Constants.SECOND_GEN_VEST_PID)
                        {
                            LogText += "IMPORTANT!\nWhen the process reaches 90% - press and hold the power button until the update is finished.\n";
                        }
                        TransferProgress = 0;
                    }));
                    // Also reset on this thread so the polling loop below cannot start from a
                    // previous run's value of 100.
                    TransferProgress = 0;
                    HidDfu.hidDfuUpgradeBin(binPath);
                    bool hardResetTextPending = true;
                    ShowAlert = Visibility.Collapsed;
                    // Progress is read on the UI thread and stored in TransferProgress, which this
                    // loop rechecks every 500 ms; the loop ends only once the value reaches 100.
                    while (TransferProgress < 100)
                    {
                        DispatcherHelper.UIDispatcher.BeginInvoke(new Action(() =>
                        {
                            TransferProgress = HidDfu.hidDfuGetProgress();
                        }));
                        Thread.Sleep(500);
                        // For the second-generation vest PID, the first poll at or above 90 shows
                        // the alert and appends the power-button prompt, and the flag stops it
                        // from appearing again.
                        if (TransferProgress >= 90 && hardResetTextPending && PID == Constants.SECOND_GEN_VEST_PID)
                        {
                            hardResetTextPending = false;
                            ShowAlert = Visibility.Visible;
                            LogText += $"==> Now press and hold the power button until the update is finished.\n";
                        }
                    }
                    ShowAlert = Visibility.Collapsed;
                }
                rCode = HidDfu.hidDfuGetResult();
                DispatcherHelper.UIDispatcher.BeginInvoke(new Action(() =>
                {
                    ShowAlert = Visibility.Collapsed;
                    if (rCode == Constants.HIDDFU_ERROR_NONE)
                        LogText += "Device successfully updated!\nPlease disconnect your device and perform hard-reset\n";
                    else
                        LogText += "Firmware update failed!\n";

                    PlayLogoRotateAnimation = "OFF";
                    ProgressPanelVisibility = Visibility.Hidden;
                    UpdateInProgress = false;
                    RaisePropertyChanged(() => CanUpdate);
                    // The fresh check updates the version text and CanUpdate for the newly
                    // installed firmware.
                    CheckFirmwareVersions();
                }));
            }, cts.Token);
            cancellationTokenSources.Add(new Tuple<Task, CancellationTokenSource>(transferFirmwareTask, cts));
            transferFirmwareTask.Start();
        }

        /// <summary>
        /// Finds the device's entry in the remote list, downloads its bytes, writes them into the
        /// firmware folder under the URL's last segment and passes that path to
        /// downloadCompletedAction; any failure only sets LogText.
        /// </summary>
        private void DownloadLatestFromRemote(Action<string> downloadCompletedAction)
        {
            var remoteFirmware = firmwareRoot.EdgeFirmwares.SingleOrDefault(fw => fw.Name == ConnectedDevices[0].EdgeProduct.FirmwareName);
            try
            {
                LogText = "downloading firmware...";
                using (WebClient wc = new WebClient())
                {
                    var uri = new Uri(remoteFirmware.Url);
                    var filePath = Path.Combine(FirmwareFolderPath, uri.Segments.Last());
                    wc.DownloadDataAsync(uri);
                    wc.DownloadProgressChanged += (_, e) => { };
                    wc.DownloadDataCompleted += (_, e) =>
                    {
                        if (e.Error != null || e.Cancelled)
                        {
                            LogText = "Firmware download failed";
                            return;
                        }
                        // Saved under the URL's file name, so later checks also pick this file up
                        // as a local candidate.
                        File.WriteAllBytes(filePath, e.Result);
                        downloadCompletedAction(filePath);
                    };
                }
            }catch
            {
                LogText = "Firmware download failed";
            }
        }

        /// <summary>
        /// Extracts a three-part version from names made of FG_ or SG_, then Strap_ or Vest_, any
        /// text, the number, and .bin; returns null when nothing matches. Example:
        /// "SG_Vest_app_1.4.12.bin" gives 1.4.12.
        /// </summary>
        private Version VersionFromFileName(string filename)
        {
            Regex r = new Regex(@"[FS]G_(?:Strap|Vest)_.*?(?<ver>[0-9]{1,3}\.[0-9]{1,4}\.[0-9]{1,3})\.bin");
            Match m = r.Match(filename);
            if (!m.Success)
                return null;
            return new Version(m.Groups["ver"].Value);
        }

        /// <summary>
        /// Starts the remote list download without waiting for it; firmwareRoot is filled in later
        /// by the completion handler. Reading e.Result throws when the download failed, and the
        /// inner catch turns that, or bad JSON, into _noInternetConnection.
        /// </summary>
        private void GetRemoteFirmwareInfo()
        {
            try
            {
                using (WebClient wc = new WebClient())
                {
                    wc.Headers.Add("User-Agent: Ellevo FW App");
                    // The list address comes from the application settings.
                    wc.DownloadStringAsync(new Uri(Properties.Settings.Default.FirmwareJsonUrl));
                    wc.DownloadStringCompleted += (_, e) =>
                    {
                        try
                        {
                            firmwareRoot = JsonConvert.DeserializeObject<FirmwareJsonRoot>(e.Result);
                        }
                        catch (Exception)
                        {
                            _noInternetConnection = true;
                        }
                    };
                }
            }
            catch (Exception)
            {
                _noInternetConnection = true;
            }
        }

        /// <summary>
        /// Hides the alert after the base cleanup has run.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
            ShowAlert = Visibility.Collapsed;
        }
    }
}
