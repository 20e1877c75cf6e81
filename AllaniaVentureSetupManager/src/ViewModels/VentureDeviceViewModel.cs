/*
 * Exposes selected settings of a VisionDevice as properties that a property grid can show and
 * edit. Every property sits in the "Characteristics" category and is labelled by its DisplayName.
 * Each getter and setter reads or writes the wrapped device directly, so edits take effect on that
 * object at once; nothing is cached or validated here. Volume and FileCount have no setter, so
 * they can only be read.
 */
using System.ComponentModel;
using Allania.VisionKit;

namespace Allania.VentureSetupManager.ViewModels
{
    /// <summary>
    /// Wrapper around the <see cref="VisionDevice"/> class, formatting
    /// it for display in a property grid.
    /// </summary>
    internal class VentureDeviceViewModel
    {
        /// <summary>
        /// Set once in the constructor and never replaced. A null device is stored as it is, and
        /// any property access then throws NullReferenceException.
        /// </summary>
        private readonly VisionDevice _VentureDevice;

        /// <summary>
        /// Create a new instance of the <see cref="VentureDeviceViewModel"/> class.
        /// </summary>
        /// <param name="VentureDevice">A <see cref="VisionDevice"/> to be wrapped.</param>
        public VentureDeviceViewModel(VisionDevice VentureDevice)
        {
            _VentureDevice = VentureDevice;
        }

        /// <summary>
        /// The label differs from the device member: this property edits PoliceId, just as
        /// SerialNumber edits SerialId.
        /// </summary>
        [Category("Characteristics"),
            DisplayName("Police Number")]
        public string PoliceNumber { get => _VentureDevice.PoliceId; 
            set => _VentureDevice.PoliceId = value; }

        [Category("Characteristics"),
            DisplayName("Serial Number")]
        public string SerialNumber{ get => _VentureDevice.SerialId; 
            set => _VentureDevice.SerialId = value; }

        /// <summary>
        /// Get-only, so the device's Volume is shown but cannot be changed through this wrapper.
        /// </summary>
        [Category("Characteristics"),
            DisplayName("Volume")]
        public string Volume{ get => _VentureDevice.Volume; }

        /// <summary>
        /// Password and PasswordRequired are separate device members, and setting one here does not
        /// change the other.
        /// </summary>
        [Category("Characteristics"),
            DisplayName("Password")]
        public string Password { get => _VentureDevice.Password; 
            set => _VentureDevice.Password = value; }

        /// <summary>
        /// The property is named Mode, but it reads and writes the device's UserMode.
        /// </summary>
        [Category("Characteristics"),
            DisplayName("User Mode")]
        public UserModes Mode { get => _VentureDevice.UserMode; 
            set => _VentureDevice.UserMode = value; }

        [Category("Characteristics"),
            DisplayName("Video Resolution")]
        public VideoResolutions VideoResolution{ get => _VentureDevice.VideoResolution; 
            set => _VentureDevice.VideoResolution = value; }

        [Category("Characteristics"),
            DisplayName("Resolution Rate")]
        public ResolutionRates ResolutionRate{ get => _VentureDevice.ResolutionRate; 
            set => _VentureDevice.ResolutionRate = value; }

        [Category("Characteristics"),
            DisplayName("Video Format")]
        public VideoFormats VideoFormat{ get => _VentureDevice.VideoFormat; 
            set => _VentureDevice.VideoFormat = value; }

        /// <summary>
        /// AudioRecord and LoopRecord are independent flags on the device, and this wrapper applies
        /// no rule that links them.
        /// </summary>
        [Category("Characteristics"),
            DisplayName("Audio Record")]
        public bool AudioRecord{ get => _VentureDevice.AudioRecord; 
            set => _VentureDevice.AudioRecord = value; }

        [Category("Characteristics"),
            DisplayName("Loop Record")]
        public bool LoopRecord{ get => _VentureDevice.LoopRecord; 
            set => _VentureDevice.LoopRecord = value; }

        [Category("Characteristics"),
            DisplayName("Photo Resolution")]
        public PhotoResolutions PhotoResolution{ get => _VentureDevice.PhotoResolution; 
            set => _VentureDevice.PhotoResolution = value; }

        [Category("Characteristics"),
            DisplayName("Device Activity Indicator")]
        public DeviceActivityIndicators DeviceActivityIndicator{ get => _VentureDevice.DeviceActivityIndicator; 
            set => _VentureDevice.DeviceActivityIndicator = value; }

        [Category("Characteristics"),
         DisplayName("Password Required")]
        public bool PasswordRequired { get => _VentureDevice.PasswordRequired; 
            set => _VentureDevice.PasswordRequired = value; }

        /// <summary>
        /// Named TimeStampVideo here, but bound to the device member spelled TimestampVideo.
        /// </summary>
        [Category("Characteristics"),
         DisplayName("Time Stamp Video")]
        public bool TimeStampVideo { get => _VentureDevice.TimestampVideo; 
            set => _VentureDevice.TimestampVideo = value; }

        [Category("Characteristics"),
         DisplayName("Stamp GPS")]
        public bool StampGPS { get => _VentureDevice.StampGPS; 
            set => _VentureDevice.StampGPS = value; }

        [Category("Characteristics"),
         DisplayName("One Touch Record")]
        public OneTouchRecordSetting OneTouchRecord { get => _VentureDevice.OneTouchRecord; 
            set => _VentureDevice.OneTouchRecord = value; }

        /// <summary>
        /// Read from the wrapped device on every access, so the grid shows whatever count the
        /// device currently reports. There is no setter to change it.
        /// </summary>
        [Category("Characteristics"),
         DisplayName("File Count")]
        public int FileCount { get => _VentureDevice.FileCount; }
    }
}
