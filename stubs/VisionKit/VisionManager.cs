// Stand-in for the Allania.VisionKit camera SDK and the cameras: each folder directly inside the
// folder that VISIONKIT_DEVICES names is one connected camera, and that folder is its drive.
using System;
using System.IO;
using System.Linq;

namespace Allania.VisionKit
{
    public class VisionManager
    {
        private readonly string _devicesFolder = Environment.GetEnvironmentVariable("VISIONKIT_DEVICES");
        private readonly object _scanLock = new object();
        private FileSystemWatcher _watcher;

        public VisionDevice[] Devices { get; private set; } = new VisionDevice[0];

        public event EventHandler DeviceInserted;
        public event EventHandler DeviceRemoved;
        public event EventHandler<DeviceMountedEventArgs> DeviceMounted;
        public event EventHandler<DeviceMountedEventArgs> DeviceDismounted;

        /// <summary>
        /// Compares the camera folders with Devices, replaces Devices, then raises the events.
        /// </summary>
        public void ScanDevices()
        {
            if (string.IsNullOrEmpty(_devicesFolder) || !Directory.Exists(_devicesFolder))
                return;

            VisionDevice[] inserted, removed;
            lock (_scanLock)
            {
                if (_watcher == null)
                {
                    // Plugging and unplugging a camera while the program runs.
                    _watcher = new FileSystemWatcher(_devicesFolder);
                    _watcher.Created += (s, e) => ScanDevices();
                    _watcher.Deleted += (s, e) => ScanDevices();
                    _watcher.Renamed += (s, e) => ScanDevices();
                    _watcher.EnableRaisingEvents = true;
                }

                var folders = Directory.GetDirectories(_devicesFolder);
                var present = Devices.Where(d => folders.Contains(d.Volume)).ToArray();
                inserted = folders.Where(f => !present.Any(d => d.Volume == f)).Select(f => new VisionDevice(f)).ToArray();
                removed = Devices.Except(present).ToArray();
                Devices = present.Concat(inserted).ToArray();
            }

            foreach (var device in inserted)
            {
                DeviceInserted?.Invoke(this, EventArgs.Empty);
                DeviceMounted?.Invoke(this, new DeviceMountedEventArgs(device.Volume));
            }
            foreach (var device in removed)
            {
                DeviceRemoved?.Invoke(this, EventArgs.Empty);
                DeviceDismounted?.Invoke(this, new DeviceMountedEventArgs(device.Volume));
            }
        }
    }
}
