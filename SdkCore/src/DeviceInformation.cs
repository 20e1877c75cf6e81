using System;

namespace Sdk.Core
{
    /// <summary>
    /// Nullable GPS status and clock time leave a value unset until the device reports it; null
    /// means unknown, not false or a zero date.
    /// </summary>
    public class DeviceInformation
    {
        /// <summary>
        ///     Constructor de la clase
        /// </summary>
        public DeviceInformation()
        {
        }

        #region propiedades

        /// <summary>
        ///     ID de dispositivo
        /// </summary>
        public string DeviceId { get; set; }

        /// <summary>
        ///     Estatus de GPS
        /// </summary>
        public bool? GpsStatus { get; set; }
        

        /// <summary>
        ///     Fecha y hora del dispositivo
        /// </summary>
        public DateTime? DeviceDateTime { get; set; }

        #endregion
    }
}
