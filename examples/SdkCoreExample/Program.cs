// Sdk.Core as a caller uses it: it hands in its own IDeviceDetection and listens to its events.
using System;
using Sdk.Core;
using Sdk.Core.DevicesDetection;
using Sdk.Core.Enums;

var detection = new ExampleDetection();
DeviceDetectionHandle print = (drive, change) =>
    Console.WriteLine($"{change}: drive {drive.DriveLetter} caption {drive.DriveCaption} serial {drive.SerialNumber}");
detection.OnDeviceDetected += print;
detection.OnDeviceMounted += print;
detection.OnDeviceRemoved += print;
detection.Plug(new DeviceDetectedInformation { DriveLetter = "E:", DriveCaption = "VENTURE", SerialNumber = "V0001" });

var information = new DeviceInformation { DeviceId = "V0001" };
Console.WriteLine($"device {information.DeviceId}: GPS {information.GpsStatus?.ToString() ?? "unknown"}, clock {information.DeviceDateTime?.ToString("o") ?? "unknown"}");

class ExampleDetection : IDeviceDetection
{
    public event DeviceDetectionHandle OnDeviceDetected;
    public event DeviceDetectionHandle OnDeviceRemoved;
    public event DeviceDetectionHandle OnDeviceMounted;

    // A camera is plugged in, its drive mounted, then it is unplugged.
    public void Plug(DeviceDetectedInformation drive)
    {
        OnDeviceDetected?.Invoke(drive, VolumeChangeEventType.Inserted);
        OnDeviceMounted?.Invoke(drive, VolumeChangeEventType.Mount);
        OnDeviceRemoved?.Invoke(drive, VolumeChangeEventType.Removed);
    }
}
