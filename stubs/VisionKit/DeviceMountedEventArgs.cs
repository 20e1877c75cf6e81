// Stand-in for the Allania.VisionKit camera SDK and the cameras: a camera's drive came or went.
using System;

namespace Allania.VisionKit
{
    public class DeviceMountedEventArgs : EventArgs
    {
        internal DeviceMountedEventArgs(string drive)
        {
            Drive = drive;
        }

        public string Drive { get; }
    }
}
