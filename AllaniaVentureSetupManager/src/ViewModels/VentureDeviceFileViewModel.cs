/*
 * Holds one device's drive, identifiers and file list for data binding, and reports changes to its
 * copy progress. Only DeviceFileProgress raises PropertyChanged, and only when the value actually
 * changes, so bound views see progress updates but not edits to the other properties. Equality and
 * hashing use the same five fields, so equal instances get equal hash codes. The DeviceFiles array
 * is compared by reference, not by content.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace Allania.VentureSetupManager.ViewModels
{
    public class VentureDeviceFileViewModel : INotifyPropertyChanged
    {
        public VentureDeviceFileViewModel() { }

        // Declare the event.
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String property)
        {
            // Skipped when nothing is subscribed, because invoking a null delegate would throw.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }

        public string Drive { get; set; }
        public string DeviceId { get; set; }
        public int DeviceHashId { get; set; }
        public string[] DeviceFiles { get; set; }
        /// <summary>
        /// Joins file names with single spaces, so {"a.mp4","b.mp4"} gives "a.mp4 b.mp4". An empty
        /// array gives an empty string, and a null array makes string.Join throw.
        /// </summary>
        public string DeviceFilesFormatted
        {
            get
            {
                return string.Join(" ", DeviceFiles);
            }
        }
        public int DeviceUid { get; set; }

        long _fileProgress;
        public long DeviceFileProgress
        {
            get { return _fileProgress; }
            set { if (value != _fileProgress) { _fileProgress = value; NotifyPropertyChanged(nameof(DeviceFileProgress)); } }
        }

        public override string ToString()
        {
            return DeviceId;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as VentureDeviceFileViewModel);
        }
        internal bool Equals(VentureDeviceFileViewModel obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Requires an exact type match, so an instance of a derived type never equals a base
            // instance, even when their fields are equal.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return (string.Equals(this.Drive, obj.Drive) &&
                string.Equals(this.DeviceId, obj.DeviceId) &&
                this.DeviceHashId == obj.DeviceHashId &&
                object.Equals(this.DeviceFiles, obj.DeviceFiles) &&
                this.DeviceUid == obj.DeviceUid);
        }

        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                // The starting constant is larger than int.MaxValue, so the cast wraps it to a
                // negative int. Each step multiplies and then XORs in one field, and null strings
                // or arrays contribute 0.
                int hash = (int)2166136261;
                hash = (hash * 16777619) ^ (Drive == null ? 0 : Drive.GetHashCode());
                hash = (hash * 16777619) ^ (DeviceId == null ? 0 : DeviceId.GetHashCode());
                hash = (hash * 16777619) ^ DeviceHashId.GetHashCode();
                hash = (hash * 16777619) ^ (DeviceFiles == null ? 0 : DeviceFiles.GetHashCode());
                hash = (hash * 16777619) ^ DeviceUid.GetHashCode();
                return hash;
            }
        }
    }
}
