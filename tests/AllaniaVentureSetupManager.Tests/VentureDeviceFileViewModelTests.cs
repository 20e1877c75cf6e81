/*
 * Checks two behaviours of the file entry view model: setting DeviceFileProgress notifies only
 * when the value changes, and equality and hashing cover Drive, DeviceId and DeviceFiles but not
 * the progress.
 */
using System.Collections.Generic;
using Allania.VentureSetupManager.ViewModels;
using Xunit;

namespace Allania.VentureSetupManager.Tests
{
    public class VentureDeviceFileViewModelTests
    {
        [Fact]
        public void ProgressNotifiesOnlyOnChange()
        {
            var entry = new VentureDeviceFileViewModel();
            var changed = new List<string>();
            entry.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            entry.DeviceFileProgress = 40;
            // Same value again, so no second notification is expected.
            entry.DeviceFileProgress = 40;

            Assert.Equal(new[] { "DeviceFileProgress" }, changed);
        }

        [Fact]
        public void ProgressIsLeftOutOfIdentity()
        {
            var files = new[] { "E:/a.mp4", "E:/b.jpg" };
            var entry = new VentureDeviceFileViewModel { Drive = "E:", DeviceId = "V0001", DeviceFiles = files, DeviceFileProgress = 10 };
            var sameButProgress = new VentureDeviceFileViewModel { Drive = "E:", DeviceId = "V0001", DeviceFiles = files, DeviceFileProgress = 90 };
            var otherDrive = new VentureDeviceFileViewModel { Drive = "F:", DeviceId = "V0001", DeviceFiles = files };

            // Only progress differs, so these must compare equal with matching hashes, while a
            // different Drive breaks equality.
            Assert.True(entry.Equals(sameButProgress));
            Assert.Equal(entry.GetHashCode(), sameButProgress.GetHashCode());
            Assert.False(entry.Equals(otherDrive));
            // The paths are joined with one space.
            Assert.Equal("E:/a.mp4 E:/b.jpg", entry.DeviceFilesFormatted);
        }
    }
}
