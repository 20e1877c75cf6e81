/*
 * String fields describing one detected drive, handed to detection event handlers with a change
 * type.
 */
namespace Sdk.Core.DevicesDetection
{
    public class DeviceDetectedInformation
    {
        public string DriveLetter { get; set; }

        public string DriveCaption { get; set; }

        public string SerialNumber { get; set; }

        public string ChaDriveLetter { get; set; }
    }
}
