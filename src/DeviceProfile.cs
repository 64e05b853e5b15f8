using System;
using System.Collections.Generic;
using RtkUtils;

namespace ImageTool
{
    /// <summary>
    /// Image row of a device profile: name, flash range and full-erase flag
    /// </summary>
    [Serializable]
    public class DeviceImageInfo
    {
        public string ImageName { get; set; }

        public string StartAddress { get; set; }

        public string EndAddress { get; set; }

        public bool FullErase { get; set; }
    }

    /// <summary>
    /// Device profile, stored in .rdev file as xml
    /// </summary>
    [Serializable]
    public class DeviceProfile
    {
        /// <summary>
        /// Chip name, e.g. AmebaZ or AmebaD
        /// </summary>
        public string DeviceName { get; set; }

        /// <summary>
        /// Flash type of the device
        /// </summary>
        public RtkFlashType Flash { get; set; }

        /// <summary>
        /// Flashloader image, relative to the profile's folder
        /// </summary>
        public string FloaderFile { get; set; }

        /// <summary>
        /// RAM address where the flashloader is downloaded
        /// </summary>
        public uint FloaderAddress { get; set; }

        /// <summary>
        /// Baudrate of the boot ROM and the flashloader after handshake
        /// </summary>
        public int FloaderBaudrate { get; set; }

        /// <summary>
        /// Flash larger than 16MB supported, i.e. 4-byte flash address
        /// </summary>
        public bool LargeCapacityFlashSupport { get; set; }

        public int LogicalEfuseLen { get; set; }

        public int PhysicalEfuseLen { get; set; }

        public List<DeviceImageInfo> Images { get; set; }

        public DeviceProfile()
        {
            DeviceName = "";
            FloaderFile = "";
            FloaderBaudrate = 1500000;
            Images = new List<DeviceImageInfo>();
        }
    }
}
