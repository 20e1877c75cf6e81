using System.Collections.Generic;
using System.IO;
using System.Linq;
using Allania.VisionKit;

namespace Allania.VentureSetupManager.ViewModels
{
    /// <summary>
    /// The files on the drives of the connected cameras.
    /// </summary>
    internal static class VentureDeviceDriveViewModel
    {
        private static readonly VisionManager _ventureManager = new VisionManager();

        /// <summary>
        /// Scans the cameras again and gives one entry for each, with the files on its drive.
        /// </summary>
        public static List<VentureDeviceFileViewModel> GetVentureDeviceFileViewModels()
        {
            _ventureManager.ScanDevices();
            return _ventureManager.Devices.Select(d => new VentureDeviceFileViewModel
            {
                Drive = d.Volume,
                DeviceId = d.SerialId,
                DeviceFiles = Directory.GetFiles(d.Volume, "*", SearchOption.AllDirectories)
            }).ToList();
        }
    }
}
