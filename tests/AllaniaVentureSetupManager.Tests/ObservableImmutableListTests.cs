/*
 * Checks that RemoveAll drops every entry for one drive, returns how many went, and raises
 * CollectionChanged only when something was removed.
 */
using System.Linq;
using Allania.VentureSetupManager.ViewModels;
using Xunit;

namespace Allania.VentureSetupManager.Tests
{
    public class ObservableImmutableListTests
    {
        [Fact]
        public void DismountRemovesThatDrivesEntries()
        {
            var files = new ObservableImmutableList<VentureDeviceFileViewModel>(new[]
            {
                new VentureDeviceFileViewModel { Drive = "E:", DeviceId = "V0001" },
                new VentureDeviceFileViewModel { Drive = "F:", DeviceId = "V0002" },
                new VentureDeviceFileViewModel { Drive = "E:", DeviceId = "V0003" },
            });
            int changes = 0;
            files.CollectionChanged += (s, e) => changes++;

            // As MainWindow.DeviceDismounted calls it.
            string drive = "E:";
            // Two of the three entries sit on E:, so the count is 2 and one Reset notification
            // fires.
            Assert.Equal(2, files.RemoveAll(d => d.Drive.Equals(drive)));
            Assert.Equal(new[] { "V0002" }, files.Select(d => d.DeviceId));
            Assert.Equal(1, changes);

            // The lambda captures drive, so changing it retargets the same predicate; no entry is
            // on G:, so the count stays at one notification.
            drive = "G:";
            Assert.Equal(0, files.RemoveAll(d => d.Drive.Equals(drive)));
            Assert.Single(files);
            Assert.Equal(1, changes);
        }
    }
}
