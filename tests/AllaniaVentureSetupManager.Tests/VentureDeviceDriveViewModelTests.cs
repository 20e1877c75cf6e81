using System;
using System.IO;
using System.Linq;
using Allania.VentureSetupManager.ViewModels;
using Xunit;

namespace Allania.VentureSetupManager.Tests
{
    public class VentureDeviceDriveViewModelTests
    {
        [Fact]
        public void MountedCameraDrivesGiveTheirFiles()
        {
            // Two cameras, each a folder of the VisionKit stand-in.
            string devices = Directory.CreateTempSubdirectory().FullName;
            string first = Directory.CreateDirectory(Path.Combine(devices, "V0001")).FullName;
            string second = Directory.CreateDirectory(Path.Combine(devices, "V0002")).FullName;
            File.WriteAllText(Path.Combine(first, "a.mp4"), "a");
            File.WriteAllText(Path.Combine(first, "b.jpg"), "b");
            File.WriteAllText(Path.Combine(second, "c.mp4"), "c");
            Environment.SetEnvironmentVariable("VISIONKIT_DEVICES", devices);
            try
            {
                // Sorted because the entry order follows the directory listing.
                var entries = VentureDeviceDriveViewModel.GetVentureDeviceFileViewModels().OrderBy(d => d.DeviceId).ToList();

                Assert.Equal(new[] { "V0001", "V0002" }, entries.Select(d => d.DeviceId));
                Assert.Equal(new[] { first, second }, entries.Select(d => d.Drive));
                Assert.Equal(new[] { "a.mp4", "b.jpg" }, entries[0].DeviceFiles.Select(Path.GetFileName).OrderBy(f => f));
                Assert.Equal(new[] { "c.mp4" }, entries[1].DeviceFiles.Select(Path.GetFileName));

                Directory.Delete(first, true);
                var left = Assert.Single(VentureDeviceDriveViewModel.GetVentureDeviceFileViewModels());
                Assert.Equal("V0002", left.DeviceId);
            }
            finally
            {
                Directory.Delete(devices, true);
            }
        }
    }
}
