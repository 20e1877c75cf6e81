/*
 * Lists the devices a VisionManager reports and shows the selected one in a form of combo boxes,
 * toggles and radio buttons that can be edited and written back. Manager insert and remove events
 * go to ResetDeviceList, which rebinds the list and reselects the remembered device. That
 * selection change runs AttachDevice, which copies the device's settings into the controls and
 * enables them. Commit reads the controls back into the same device, and the date, reset and
 * format actions also act on it. _ventureDevice is the shared state: list changes set it, and
 * DetachDevice nulls it and disables the form. Mount events separately rebuild VentureDeviceFiles.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using MahApps.Metro;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using Allania.VentureSetupManager.ViewModels;
using Allania.VisionKit;
using System.Diagnostics;
using System.Linq;

namespace Allania.VentureSetupManager
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : MetroWindow
    {

        /// <summary>
        /// Null until the first DeviceMounted event. Each mount replaces it with a new list, and
        /// each dismount removes entries from the current list.
        /// </summary>
        public ObservableImmutableList<VentureDeviceFileViewModel> VentureDeviceFiles { get; set; }

        #region Fields
        /// <summary>
        /// Source of the device list and of the insert, remove, mount and dismount events; its
        /// Devices array is what the list view shows.
        /// </summary>
        VisionManager _ventureManager;
        /// <summary>
        /// The device every button handler acts on. It is null while no device is chosen, and the
        /// action buttons are enabled only after AttachDevice has set it.
        /// </summary>
        VisionDevice _ventureDevice;
        #endregion

        /// <summary>
        /// Wires the manager events and control handlers, resets the form, then scans. Any
        /// exception during setup is shown in a dialog instead of stopping the window.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();

            var mainWindow = Application.Current.MainWindow as MetroWindow;
            try
            {
                _ventureManager = new VisionManager();
                // Both insert and remove run the same full rebuild, so the list always mirrors the
                // manager's current Devices array instead of being patched item by item.
                _ventureManager.DeviceInserted += (s, ex) => ResetDeviceList(s, ex); // Device attach or detached    
                _ventureManager.DeviceRemoved += (s, ex) => ResetDeviceList(s, ex);
                // Mount and dismount maintain the file list (VentureDeviceFiles), not the device
                // list.
                _ventureManager.DeviceMounted += DeviceMounted;                       // Device connected or disconnected from PC
                _ventureManager.DeviceDismounted += DeviceDismounted;

                // Every selection change, including the ones caused by ResetDeviceList, goes
                // through AttachDevice, which is the only place the form is filled and enabled.
                _listViewDevStatus.SelectionChanged += (s, ex) => AttachDevice(s, ex);

                btnSetDateTime.Click += (s, ex) => setDateTime(s, ex);
                btnApply.Click += (s, ex) => Commit(s, ex);
                btnReset.Click += (s, ex) => ResetDevice(s, ex);
                // Both buttons open the same page.
                btnTraining.Click += (s, ex) => openLink();
                btnTroubleshoot.Click += (s, ex) => openLink();

                // The form starts cleared and disabled.
                InitializedControl();

                // The scan runs after the handlers are attached and the form is cleared, so devices
                // already connected at startup raise the same events and fill the form.
                _ventureManager.ScanDevices();
            }
            catch (Exception e)
            {
                // The dialog is not awaited, so the constructor finishes while the message is
                // still showing; the text includes the stack trace.
                DialogManager.ShowMessageAsync(mainWindow, "", e.Message + e.StackTrace);
            }
        }

        /// <summary>
        /// Disable and clear the buttons, text fields, and radio buttons.
        /// </summary>
        private void InitializedControl()
        {
            // Index 0 in each combo box is the placeholder that Commit refuses, so resetting to it
            // forces a real choice before applying. The device ID box is cleared but stays
            // enabled.
            this.btnSetDateTime.IsEnabled = false;
            this.btnReset.IsEnabled = false;
            this.cboVideoResolution.IsEnabled = false;
            this.cboCompressionRate.IsEnabled = false;
            this.cboVideoFormat.IsEnabled = false;
            this.cboRecycleRecord.IsEnabled = false;
            this.togLoopRecord.IsEnabled = false;
            this.cboPhotoResolution.IsEnabled = false;
            this.cboRecIndicator.IsEnabled = false;
            this.togDTStamp.IsEnabled = false;
            this.radOTRNormal.IsEnabled = false;
            this.radOTRAdvanced.IsEnabled = false;
            this.btnApply.IsEnabled = false;

            this.tbxDeviceID.Text = "";
            cboVideoResolution.SelectedIndex = 0;
            cboCompressionRate.SelectedIndex = 0;
            cboVideoFormat.SelectedIndex = 0;
            cboRecycleRecord.SelectedIndex = 0;
            cboPhotoResolution.SelectedIndex = 0;
            cboRecIndicator.SelectedIndex = 0;
            this.togLoopRecord.IsChecked = false;
            this.togDTStamp.IsChecked = false;
            this.radOTRNormal.IsChecked = false;
            this.radOTRAdvanced.IsChecked = false;
            
        }

        /// <summary>
        /// Enable the buttons, text fields, and radio buttons.
        /// </summary>
        private void EnabledControl()
        {
            // Turns on the same controls InitializedControl turns off; AttachDevice calls it only
            // after a device has been assigned.
            this.btnSetDateTime.IsEnabled = true;
            this.btnReset.IsEnabled = true;
            this.cboVideoResolution.IsEnabled = true;
            this.cboCompressionRate.IsEnabled = true;
            this.cboVideoFormat.IsEnabled = true;
            this.cboRecycleRecord.IsEnabled = true;
            this.togLoopRecord.IsEnabled = true;
            this.cboPhotoResolution.IsEnabled = true;
            this.cboRecIndicator.IsEnabled = true;
            this.togDTStamp.IsEnabled = true;
            this.radOTRNormal.IsEnabled = true;
            this.radOTRAdvanced.IsEnabled = true;
            this.btnApply.IsEnabled = true;
        }

        /// <summary>
        /// Calls Reset on the current device, then reports success. The success message is only
        /// reached if Reset returns without throwing.
        /// </summary>
        private void ResetDevice(object sender, EventArgs e)
        {
            var mainWindow = Application.Current.MainWindow as MetroWindow;
            _ventureDevice.Reset();

            DialogManager.ShowMessageAsync(mainWindow, "", "Device reset successful!");
        }

        /// <summary>
        /// Formats the current device's drive and reports success the same way ResetDevice does; it
        /// assumes _ventureDevice has been set.
        /// </summary>
        private void FormatDrive(object sender, EventArgs e)
        {
            var mainWindow = Application.Current.MainWindow as MetroWindow;
            _ventureDevice.Format();

            DialogManager.ShowMessageAsync(mainWindow, "", "Device drive formatted successfully!");
        }

        /// <summary>
        /// Sends the computer's offset and then its local clock to the device. The offset is
        /// committed on its own before SetTime, so any pending form edits not yet applied are not
        /// part of this call.
        /// </summary>
        private void setDateTime(object sender, EventArgs e)
        {
            var mainWindow = Application.Current.MainWindow as MetroWindow;

            // For example, a machine at UTC+05:30 gives 5.5.
            float timeZone = getLocalTimeZone();

            _ventureDevice.TimeZoneOffset = timeZone;
            _ventureDevice.Commit();

            // The clock is read after the offset is committed, so the time sent is as close as
            // possible to the SetTime call.
            DateTime now = System.DateTime.Now;
            _ventureDevice.SetTime(now);
            // Only the date is shown, not the time. The offset format has no decimal places, so +5
            // shows as "+5", 0 as "0", and a half-hour offset such as 5.5 is shown rounded to a
            // whole hour.
            DialogManager.ShowMessageAsync(mainWindow, "", "Device Date & Time updated to: " + now.ToString("MM/dd/yyyy") + " (" + timeZone.ToString("+#;-#;0") + ").");
        }

        /// <summary>
        /// Gets local time zone of this computer.
        /// </summary>
        /// <returns>time zone value</returns>
        private float getLocalTimeZone()
        {
            // The offset is the one in force right now, daylight saving included, so the same
            // machine can return different values at different times of year. Offsets are whole
            // minutes, so half-hour zones give an exact .5 that the comparisons below can match.
            TimeSpan curTime = DateTimeOffset.Now.Offset;

            // Exact whole and half-hour offsets from -8 to +12 are matched. For example
            // UTC-05:00 gives TotalHours -5 and returns -5f. Any other offset, such as +5:45
            // (5.75) or -10, falls through and is returned as it is.
            if (curTime.TotalHours == -8)
            {
                return -8f;
            }
            else if (curTime.TotalHours == -7)
            {
                return -7f;
            }
            else if (curTime.TotalHours == -6)
            {
                return -6f;
            }
            else if (curTime.TotalHours == -5)
            {
                return -5f;
            }
            else if (curTime.TotalHours == -4)
            {
                return -4f;
            }
            else if (curTime.TotalHours == -3.5)
            {
                return -3.5f;
            }
            else if (curTime.TotalHours == -3)
            {
                return -3f;
            }
            else if (curTime.TotalHours == -2)
            {
                return -2f;
            }
            else if (curTime.TotalHours == -1)
            {
                return -1f;
            }
            else if (curTime.TotalHours == 0)
            {
                return 0f;
            }
            else if (curTime.TotalHours == 1)
            {
                return 1f;
            }
            else if (curTime.TotalHours == 2)
            {
                return 2f;
            }
            else if (curTime.TotalHours == 3)
            {
                return 3f;
            }
            else if (curTime.TotalHours == 3.5)
            {
                return 3.5f;
            }
            else if (curTime.TotalHours == 4)
            {
                return 4f;
            }
            else if (curTime.TotalHours == 4.5)
            {
                return 4.5f;
            }
            else if (curTime.TotalHours == 5)
            {
                return 5f;
            }
            else if (curTime.TotalHours == 5.5)
            {
                return 5.5f;
            }
            else if (curTime.TotalHours == 6)
            {
                return 6f;
            }
            else if (curTime.TotalHours == 6.5)
            {
                return 6.5f;
            }
            else if (curTime.TotalHours == 7)
            {
                return 7f;
            }
            else if (curTime.TotalHours == 8)
            {
                return 8f;
            }
            else if (curTime.TotalHours == 9)
            {
                return 9f;
            }
            else if (curTime.TotalHours == 9.5)
            {
                return 9.5f;
            }
            else if (curTime.TotalHours == 10)
            {
                return 10f;
            }
            else if (curTime.TotalHours == 10.5)
            {
                return 10.5f;
            }
            else if (curTime.TotalHours == 11)
            {
                return 11f;
            }
            else if (curTime.TotalHours == 11.5)
            {
                return 11.5f;
            }
            else if (curTime.TotalHours == 12)
            {
                return 12f;
            }

            // if current local time zone was not found, return its offset in hours.
            return (float)curTime.TotalHours;
        }

        private void Commit(object sender, EventArgs e)
        {
            var mainWindow = Application.Current.MainWindow as MetroWindow;

            // Each check below stops the apply only when the placeholder at index 0 is chosen. Any
            // other index, including -1 for no selection, passes. For example, index 3 passes the
            // outer test and fails the inner one, so it goes on and maps to High below.
            if (this.cboVideoResolution.SelectedIndex != 1 && this.cboVideoResolution.SelectedIndex != 2)
            {

                if (this.cboVideoResolution.SelectedIndex == 0)
                {
                    DialogManager.ShowMessageAsync(mainWindow, "", "Please select a video resolution.");
                    return;
                }

            }

            // Placeholder check for compression; indices 1 to 3 are the real choices mapped below.
            if (this.cboCompressionRate.SelectedIndex != 1 && this.cboCompressionRate.SelectedIndex != 2 && this.cboCompressionRate.SelectedIndex != 3)
            {
                if (this.cboCompressionRate.SelectedIndex == 0)
                {
                    DialogManager.ShowMessageAsync(mainWindow, "", "Please select a compression rate.");
                    return;
                }


            }

            if (this.cboVideoFormat.SelectedIndex != 1 && this.cboVideoFormat.SelectedIndex != 2)
            {

                if (this.cboVideoFormat.SelectedIndex == 0)
                {
                    DialogManager.ShowMessageAsync(mainWindow, "", "Please select a video format.");
                    return;
                }

            }

            if (this.cboRecycleRecord.SelectedIndex != 1 && this.cboRecycleRecord.SelectedIndex != 2 && this.cboRecycleRecord.SelectedIndex != 3 && this.cboRecycleRecord.SelectedIndex != 4 && this.cboRecycleRecord.SelectedIndex != 5)
            {

                if (this.cboRecycleRecord.SelectedIndex == 0)
                {
                    DialogManager.ShowMessageAsync(mainWindow, "", "Please select a recycle record.");
                    return;
                }

            }

            if (this.cboPhotoResolution.SelectedIndex != 1 && this.cboPhotoResolution.SelectedIndex != 2 && this.cboPhotoResolution.SelectedIndex != 3 && this.cboPhotoResolution.SelectedIndex != 4 && this.cboPhotoResolution.SelectedIndex != 5)
            {

                if (this.cboPhotoResolution.SelectedIndex == 0)
                {
                    DialogManager.ShowMessageAsync(mainWindow, "", "Please select a photo resolution.");
                    return;
                }

            }

            if (this.cboRecIndicator.SelectedIndex != 1 && this.cboRecIndicator.SelectedIndex != 2 && this.cboRecIndicator.SelectedIndex != 3)
            {

                if (this.cboRecIndicator.SelectedIndex == 0)
                {
                    DialogManager.ShowMessageAsync(mainWindow, "", "Please select a rec indicator.");
                    return;
                }

            }

            // Each combo index maps to one enum value; an index with no branch, such as -1, leaves
            // the device's existing value unchanged.
            if (this.cboVideoResolution.SelectedIndex == 1)
            {
                _ventureDevice.VideoResolution = VideoResolutions.Low;
            }
            else if (this.cboVideoResolution.SelectedIndex == 2)
            {
                _ventureDevice.VideoResolution = VideoResolutions.Medium;
            }
            else if (this.cboVideoResolution.SelectedIndex == 3)
            {
                _ventureDevice.VideoResolution = VideoResolutions.High;
            }
            else if (this.cboVideoResolution.SelectedIndex == 4)
            {
                _ventureDevice.VideoResolution = VideoResolutions.Full;
            }
            else if (this.cboVideoResolution.SelectedIndex == 5)
            {
                _ventureDevice.VideoResolution = VideoResolutions.Ludicrous;
            }
            else if (this.cboVideoResolution.SelectedIndex == 6)
            {
                _ventureDevice.VideoResolution = VideoResolutions.Ludicrous4K;
            }

            // The order here runs from High down to Low, the reverse of the resolution combos, and
            // AttachDevice uses the same reversed order when filling the form.
            if (this.cboCompressionRate.SelectedIndex == 1)
            {
                _ventureDevice.ResolutionRate = ResolutionRates.High;
            }
            else if (this.cboCompressionRate.SelectedIndex == 2)
            {
                _ventureDevice.ResolutionRate = ResolutionRates.Medium;
            }
            else if (this.cboCompressionRate.SelectedIndex == 3)
            {
                _ventureDevice.ResolutionRate = ResolutionRates.Low;
            }

            if (this.cboVideoFormat.SelectedIndex == 1)
            {
                _ventureDevice.VideoFormat = VideoFormats.H264;
            }
            else if (this.cboVideoFormat.SelectedIndex == 2)
            {
                _ventureDevice.VideoFormat = VideoFormats.Hevc;
            }

            if (this.cboRecycleRecord.SelectedIndex == 1)
            {
                _ventureDevice.RecycleRecord = RecycleRecords.Off;
            }
            else if (this.cboRecycleRecord.SelectedIndex == 2)
            {
                _ventureDevice.RecycleRecord = RecycleRecords.Beginning;
            }
            else if (this.cboRecycleRecord.SelectedIndex == 3)
            {
                _ventureDevice.RecycleRecord = RecycleRecords.Last1gb;
            }
            else if (this.cboRecycleRecord.SelectedIndex == 4)
            {
                _ventureDevice.RecycleRecord = RecycleRecords.Last3gb;
            }
            else if (this.cboRecycleRecord.SelectedIndex == 5)
            {
                _ventureDevice.RecycleRecord = RecycleRecords.Last5gb;
            }

            // IsChecked is a nullable bool, so an indeterminate toggle matches neither branch and
            // the device keeps its previous setting.
            if (this.togLoopRecord.IsChecked == true)
            {
                _ventureDevice.LoopRecord = true;
            }
            else if (this.togLoopRecord.IsChecked == false)
            {
                _ventureDevice.LoopRecord = false;
            }

            if (this.cboPhotoResolution.SelectedIndex == 1)
            {
                _ventureDevice.PhotoResolution = PhotoResolutions.Low;
            }
            else if (this.cboPhotoResolution.SelectedIndex == 2)
            {
                _ventureDevice.PhotoResolution = PhotoResolutions.Medium;
            }
            else if (this.cboPhotoResolution.SelectedIndex == 3)
            {
                _ventureDevice.PhotoResolution = PhotoResolutions.High;
            }
            else if (this.cboPhotoResolution.SelectedIndex == 4)
            {
                _ventureDevice.PhotoResolution = PhotoResolutions.Full;
            }
            else if (this.cboPhotoResolution.SelectedIndex == 5)
            {
                _ventureDevice.PhotoResolution = PhotoResolutions.Ludicrous;
            }

            if (this.cboRecIndicator.SelectedIndex == 1)
            {
                _ventureDevice.DeviceActivityIndicator = DeviceActivityIndicators.Off;
            }
            else if (this.cboRecIndicator.SelectedIndex == 2)
            {
                _ventureDevice.DeviceActivityIndicator = DeviceActivityIndicators.Blink;
            }
            else if (this.cboRecIndicator.SelectedIndex == 3)
            {
                _ventureDevice.DeviceActivityIndicator = DeviceActivityIndicators.Normal;
            }

            if (this.togDTStamp.IsChecked == true)
            {
                _ventureDevice.TimestampVideo = true;
            }
            else if (this.togDTStamp.IsChecked == false)
            {
                _ventureDevice.TimestampVideo = false;
            }

            // If neither radio button is checked, as after InitializedControl, OneTouchRecord is
            // not changed.
            if (this.radOTRNormal.IsChecked == true)
            {
                _ventureDevice.OneTouchRecord = OneTouchRecordSetting.Normal;
            }
            else if (this.radOTRAdvanced.IsChecked == true)
            {
                _ventureDevice.OneTouchRecord = OneTouchRecordSetting.Advanced;
            }

            // The mode is set to PoliceMode on every apply, whatever the form shows.
            _ventureDevice.UserMode = UserModes.PoliceMode;
            // All the property assignments above are sent in this one Commit call; the dialog that
            // follows is reached only if it returns without throwing.
            _ventureDevice.Commit();
            DialogManager.ShowMessageAsync(mainWindow, "", "Device settings updated!");
        }

        /// <summary>
        /// Gives the window a fixed three-dimensional border and prevents resizing.
        /// </summary>
        private void RestrictWindowSettings()
        {
            this.WindowStyle = WindowStyle.ThreeDBorderWindow;
            this.ResizeMode = ResizeMode.NoResize;
        }

        /// <summary>
        /// Fills the form from the device selected in the list and enables it. Manager events may
        /// run on another thread, so the call is first moved onto the UI thread.
        /// </summary>
        private void AttachDevice(object sender, EventArgs e)
        {
            var mainWindow = Application.Current.MainWindow as MetroWindow;
            try
            {
                // Invoke blocks the calling thread until the UI thread has finished the call. The
                // re-entered call then passes this check and continues.
                if (!Dispatcher.CheckAccess())
                {
                    Dispatcher.Invoke(() => { AttachDevice(sender, e); });
                    return;
                }


                // Nothing is selected, for example after ItemsSource is replaced or a ctrl-click.
                // In that case the device and the controls are left untouched.
                if (_listViewDevStatus.SelectedItem is VisionDevice selected)
                {
                    // From here on every handler acts on this device until the selection changes
                    // again or DetachDevice clears it.
                    _ventureDevice = selected;
                    //Display
                    this.tbxDeviceID.Text = _ventureDevice.SerialId;
                    // The inverse of the mapping in Commit. A value not listed leaves the combo at
                    // its previous index, which may still show what the last device had.
                    if (_ventureDevice.VideoResolution == VideoResolutions.Low)
                        this.cboVideoResolution.SelectedIndex = 1;
                    else if (_ventureDevice.VideoResolution == VideoResolutions.Medium)
                        this.cboVideoResolution.SelectedIndex = 2;
                    else if (_ventureDevice.VideoResolution == VideoResolutions.High)
                        this.cboVideoResolution.SelectedIndex = 3;
                    else if (_ventureDevice.VideoResolution == VideoResolutions.Full)
                        this.cboVideoResolution.SelectedIndex = 4;
                    else if (_ventureDevice.VideoResolution == VideoResolutions.Ludicrous)
                        this.cboVideoResolution.SelectedIndex = 5;
                    else if (_ventureDevice.VideoResolution == VideoResolutions.Ludicrous4K)
                        this.cboVideoResolution.SelectedIndex = 6;

                    // Same reversed order as in Commit: High is index 1 and Low is index 3.
                    if (_ventureDevice.ResolutionRate == ResolutionRates.High)
                        this.cboCompressionRate.SelectedIndex = 1;
                    else if (_ventureDevice.ResolutionRate == ResolutionRates.Medium)
                        this.cboCompressionRate.SelectedIndex = 2;
                    else if (_ventureDevice.ResolutionRate == ResolutionRates.Low)
                        this.cboCompressionRate.SelectedIndex = 3;

                    if (_ventureDevice.VideoFormat == VideoFormats.H264)
                        this.cboVideoFormat.SelectedIndex = 1;
                    else if (_ventureDevice.VideoFormat == VideoFormats.Hevc)
                        this.cboVideoFormat.SelectedIndex = 2;

                    if (_ventureDevice.RecycleRecord == RecycleRecords.Off)
                        this.cboRecycleRecord.SelectedIndex = 1;
                    else if (_ventureDevice.RecycleRecord == RecycleRecords.Beginning)
                        this.cboRecycleRecord.SelectedIndex = 2;
                    else if (_ventureDevice.RecycleRecord == RecycleRecords.Last1gb)
                        this.cboRecycleRecord.SelectedIndex = 3;
                    else if (_ventureDevice.RecycleRecord == RecycleRecords.Last3gb)
                        this.cboRecycleRecord.SelectedIndex = 4;
                    else if (_ventureDevice.RecycleRecord == RecycleRecords.Last5gb)
                        this.cboRecycleRecord.SelectedIndex = 5;

                    // LoopRecord is compared with == true and == false, so a value that is neither
                    // leaves the toggle unchanged.
                    if (_ventureDevice.LoopRecord == true)
                        this.togLoopRecord.IsChecked = true;
                    else if (_ventureDevice.LoopRecord == false)
                        this.togLoopRecord.IsChecked = false;

                    if (_ventureDevice.PhotoResolution == PhotoResolutions.Low)
                        this.cboPhotoResolution.SelectedIndex = 1;
                    else if (_ventureDevice.PhotoResolution == PhotoResolutions.Medium)
                        this.cboPhotoResolution.SelectedIndex = 2;
                    else if (_ventureDevice.PhotoResolution == PhotoResolutions.High)
                        this.cboPhotoResolution.SelectedIndex = 3;
                    else if (_ventureDevice.PhotoResolution == PhotoResolutions.Full)
                        this.cboPhotoResolution.SelectedIndex = 4;
                    else if (_ventureDevice.PhotoResolution == PhotoResolutions.Ludicrous)
                        this.cboPhotoResolution.SelectedIndex = 5;

                    if (_ventureDevice.DeviceActivityIndicator == DeviceActivityIndicators.Off)
                        this.cboRecIndicator.SelectedIndex = 1;
                    else if (_ventureDevice.DeviceActivityIndicator == DeviceActivityIndicators.Blink)
                        this.cboRecIndicator.SelectedIndex = 2;
                    else if (_ventureDevice.DeviceActivityIndicator == DeviceActivityIndicators.Normal)
                        this.cboRecIndicator.SelectedIndex = 3;

                    if (_ventureDevice.TimestampVideo == true)
                        this.togDTStamp.IsChecked = true;
                    else if (_ventureDevice.TimestampVideo == false)
                        this.togDTStamp.IsChecked = false;

                    // Only the matching button is checked here; neither one is unchecked.
                    if (_ventureDevice.OneTouchRecord == OneTouchRecordSetting.Normal)
                        this.radOTRNormal.IsChecked = true;
                    else if (_ventureDevice.OneTouchRecord == OneTouchRecordSetting.Advanced)
                        this.radOTRAdvanced.IsChecked = true;

                    // Enabling comes last, so the controls become usable only once every field
                    // shows the device's values.
                    EnabledControl();

                }
            }
            catch (Exception m)
            {
                // Any failure while reading the device is reported in a dialog, and the form keeps
                // whatever it had filled so far.
                DialogManager.ShowMessageAsync(mainWindow, "", m.Message + m.StackTrace);
            }
        }

        /// <summary>
        /// Drops every file entry on the drive that was dismounted. Nothing happens if no mount has
        /// created the list yet.
        /// </summary>
        private void DeviceDismounted(object sender, DeviceMountedEventArgs e)
        {
            var mainWindow = Application.Current.MainWindow as MetroWindow;
            try
            {
                if (VentureDeviceFiles != null)
                {
                    // Entries are matched by Drive equality, so all files of that drive are
                    // removed in one call.
                    VentureDeviceFiles.RemoveAll(d => d.Drive.Equals(e.Drive));
                }
            }
            catch (Exception m)
            {
                DialogManager.ShowMessageAsync(mainWindow, "", m.Message + m.StackTrace);
            }
        }

        /// <summary>
        /// Rebuilds the file list from scratch on each mount rather than adding only the new
        /// drive's entries.
        /// </summary>
        private void DeviceMounted(object sender, DeviceMountedEventArgs e)
        {
            var mainWindow = Application.Current.MainWindow as MetroWindow;
            try
            {
                // BeginInvoke queues the call and returns at once, unlike the blocking Invoke used
                // by the other handlers.
                if (!Dispatcher.CheckAccess())
                {
                    Dispatcher.BeginInvoke(new Action(() => { DeviceMounted(sender, e); }));
                    return;
                }

                var devices = VentureDeviceDriveViewModel.GetVentureDeviceFileViewModels();
                // The property is replaced with a new list built from the fresh enumeration, not
                // updated in place.
                VentureDeviceFiles = new ObservableImmutableList<VentureDeviceFileViewModel>(devices);

            }
            catch (Exception m)
            {
                DialogManager.ShowMessageAsync(mainWindow, "", m.Message + m.StackTrace);
            }
        }

        /// <summary>
        /// Forgets the current device and resets the form to its disabled placeholder state, so no
        /// button can act on a device that has gone.
        /// </summary>
        private void DetachDevice()
        {
            _ventureDevice = null;

            InitializedControl();
        }

        /// <summary>
        /// Rebinds the list to the manager's current devices and decides which device, if any,
        /// stays selected. It runs for both insert and remove events.
        /// </summary>
        private void ResetDeviceList(object sender, EventArgs e)
        {
            // Invoke blocks the event thread until the rebuild has finished on the UI thread.
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(() => { ResetDeviceList(sender, e); });
                return;
            }
            // Writes the current device count to the trace listeners.
            Trace.WriteLine(_ventureManager.Devices.Length);
            // Replacing ItemsSource clears the selection; the SelectionChanged this raises reaches
            // AttachDevice with nothing selected, which leaves the form as it is.
            _listViewDevStatus.ItemsSource = _ventureManager.Devices;

            // A single connected device is chosen automatically. For example, inserting one device
            // into an empty system makes it current with no click.
            if (_ventureManager.Devices.Length == 1)
            {
                _ventureDevice = _ventureManager.Devices[0];
            }
            // If the remembered device is still in the array, selecting it again raises
            // SelectionChanged and AttachDevice refills the form. With two new devices and none
            // chosen, _ventureDevice stays null and the else branch clears the form until the user
            // picks one.
            if (_ventureDevice != null && _ventureManager.Devices.Contains(_ventureDevice))
            {
                _listViewDevStatus.SelectedItem = _ventureDevice;
            }
            else
            {
                // Reached when the chosen device was removed or none was chosen, so the form is
                // reset and disabled.
                DetachDevice();
            }
        }

        /// <summary>
        /// Only moves the call onto the UI thread; once there, nothing else is done.
        /// </summary>
        private void AllowButtons()
        {
            var mainWindow = Application.Current.MainWindow as MetroWindow;
            try
            {
                if (!Dispatcher.CheckAccess())
                {
                    Dispatcher.Invoke(() => { AllowButtons(); });
                    return;
                }
            }
            catch (Exception m)
            {
                DialogManager.ShowMessageAsync(mainWindow, "", m.Message + m.StackTrace);
            }
        }

        /// <summary>
        /// Starts the troubleshooting web address through Process.Start. Both the Training and
        /// Troubleshoot buttons call this.
        /// </summary>
        private void openLink()
        {
            System.Diagnostics.Process.Start("http://support.example/troubleshoot/");
        }
    }
}
