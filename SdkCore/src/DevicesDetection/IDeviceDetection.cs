/*
 * Declares three device events that share one handler signature, each passing the drive details
 * together with a VolumeChangeEventType value.
 */
using Sdk.Core.Enums;

namespace Sdk.Core.DevicesDetection
{
    public delegate void DeviceDetectionHandle(DeviceDetectedInformation detectedInformation, VolumeChangeEventType changeEventType);

    public interface IDeviceDetection
    {
        event DeviceDetectionHandle OnDeviceDetected;

        event DeviceDetectionHandle OnDeviceRemoved;

        event DeviceDetectionHandle OnDeviceMounted;
    }
}
