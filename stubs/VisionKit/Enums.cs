// Stand-in for the Allania.VisionKit camera SDK and the cameras: the setting values the window maps.
namespace Allania.VisionKit
{
    public enum UserModes { PoliceMode }

    public enum VideoResolutions { Low, Medium, High, Full, Ludicrous, Ludicrous4K }

    public enum ResolutionRates { High, Medium, Low }

    public enum VideoFormats { H264, Hevc }

    public enum RecycleRecords { Off, Beginning, Last1gb, Last3gb, Last5gb }

    public enum PhotoResolutions { Low, Medium, High, Full, Ludicrous }

    public enum DeviceActivityIndicators { Off, Blink, Normal }

    public enum OneTouchRecordSetting { Normal, Advanced }
}
