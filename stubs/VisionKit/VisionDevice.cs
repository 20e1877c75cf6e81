// Stand-in for the Allania.VisionKit camera SDK and the cameras: a camera keeps its settings in
// settings.txt in its folder, one Name=Value line each, and its files beside it.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Allania.VisionKit
{
    public class VisionDevice
    {
        private const string SettingsFileName = "settings.txt";
        private const string ClockName = "Clock";

        // Every property with a public setter is a setting.
        private static readonly PropertyInfo[] Settings =
            typeof(VisionDevice).GetProperties().Where(p => p.GetSetMethod() != null).ToArray();

        private DateTime? _clock;

        internal VisionDevice(string volume)
        {
            Volume = volume;
            SerialId = Path.GetFileName(volume);
            if (!File.Exists(SettingsPath))
                return;
            foreach (var line in File.ReadAllLines(SettingsPath))
            {
                int split = line.IndexOf('=');
                if (split < 0)
                    continue;
                string name = line.Substring(0, split), value = line.Substring(split + 1);
                var setting = Settings.FirstOrDefault(p => p.Name == name);
                if (name == ClockName)
                    _clock = DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                else if (setting != null)
                    setting.SetValue(this, setting.PropertyType.IsEnum
                        ? Enum.Parse(setting.PropertyType, value)
                        : Convert.ChangeType(value, setting.PropertyType, CultureInfo.InvariantCulture));
            }
        }

        public string Volume { get; }

        private string SettingsPath => Path.Combine(Volume, SettingsFileName);

        private string[] Files => Directory.GetFiles(Volume, "*", SearchOption.AllDirectories)
            .Where(f => f != SettingsPath).ToArray();

        public string SerialId { get; set; }
        public string PoliceId { get; set; }
        public string Password { get; set; }
        public UserModes UserMode { get; set; }
        public VideoResolutions VideoResolution { get; set; }
        public ResolutionRates ResolutionRate { get; set; }
        public VideoFormats VideoFormat { get; set; }
        public RecycleRecords RecycleRecord { get; set; }
        public bool AudioRecord { get; set; }
        public bool LoopRecord { get; set; }
        public bool PasswordRequired { get; set; }
        public bool TimestampVideo { get; set; }
        public bool StampGPS { get; set; }
        public PhotoResolutions PhotoResolution { get; set; }
        public DeviceActivityIndicators DeviceActivityIndicator { get; set; }
        public OneTouchRecordSetting OneTouchRecord { get; set; }
        public float TimeZoneOffset { get; set; }

        public int FileCount => Files.Length;

        /// <summary>
        /// Writes every setting, and the clock, to the camera.
        /// </summary>
        public void Commit()
        {
            var lines = Settings.Select(p => p.Name + "=" + Convert.ToString(p.GetValue(this), CultureInfo.InvariantCulture));
            if (_clock.HasValue)
                lines = lines.Concat(new[] { ClockName + "=" + _clock.Value.ToString("o") });
            File.WriteAllLines(SettingsPath, lines);
        }

        /// <summary>
        /// Sets the camera's clock; the other lines of settings.txt stay as they are.
        /// </summary>
        public void SetTime(DateTime time)
        {
            _clock = time;
            var lines = File.Exists(SettingsPath) ? File.ReadAllLines(SettingsPath) : new string[0];
            File.WriteAllLines(SettingsPath, lines.Where(l => !l.StartsWith(ClockName + "="))
                .Concat(new[] { ClockName + "=" + time.ToString("o") }));
        }

        /// <summary>
        /// Puts every setting but SerialId back to its default, and writes them to the camera.
        /// </summary>
        public void Reset()
        {
            foreach (var setting in Settings.Where(p => p.Name != nameof(SerialId)))
                setting.SetValue(this, setting.PropertyType.IsValueType ? Activator.CreateInstance(setting.PropertyType) : null);
            Commit();
        }

        /// <summary>
        /// Deletes every file on the camera but its settings.
        /// </summary>
        public void Format()
        {
            foreach (var file in Files)
                File.Delete(file);
        }

        public override string ToString()
        {
            return SerialId;
        }
    }
}
