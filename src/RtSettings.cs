using System;
using System.Linq;
using System.Xml.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace ImageTool
{
    /// <summary>
    /// Settings stored in xml
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses"), Serializable]
    public class RtSettings
    {
        /// <summary>
        /// Preferred images
        /// </summary>
        public RtImageInfoList Images;

        // non-serialized tag
        [NonSerialized]
        public const int FlashProtectionProcessPrompt = 0;
        /// <summary>
        /// The FlashProtectionProcess* values are the 0 to 3 codes stored in
        /// FlashProtectionProcess.
        /// </summary>
        [NonSerialized]
        public const int FlashProtectionProcessTry = 1;
        [NonSerialized]
        public const int FlashProtectionProcessUnlock = 2;
        [NonSerialized]
        public const int FlashProtectionProcessAbort = 3;
        /// <summary>
        /// Lower bound for HandshakeTimeoutInMillisecond, enforced only by the copy constructor.
        /// </summary>
        [NonSerialized]
        public const int MinHandshakeTimeoutInMillisecond = 100;

        /// <summary>
        /// Preferred profile
        /// </summary>
        public String Profile { get; set; }

        /// <summary>
        /// Preferred COM port
        /// </summary>
        public String ComPort { get; set; }

        /// <summary>
        /// Preferred baudrate of COM port
        /// </summary>
        public int Baudrate { get; set; }

        /// <summary>
        /// Preferred start address of erase
        /// </summary>
        public uint EraseStartAddr { get; set; }

        /// <summary>
        /// Preferred end address of erase
        /// </summary>
        public uint EraseEndAddr { get; set; }

        /// <summary>
        /// Preferred erase size
        /// </summary>
        public int EraseSizeKB { get; set; }

        /// <summary>
        /// Program configuration
        /// </summary>
        public UInt64 ProgramConfig { get; set; }

        /// <summary>
        /// Boot configuration, boot from SPIC NOR Flash or Loader Mode
        /// </summary>
        public int BootConfig { get; set; }

        /// <summary>
        /// Bit0: DTR level; Bit1: RTS level, used for loader mode.
        /// </summary>
        public int DtrRtsConfig { get; set; }

        /// <summary>
        /// Supported flash size, stored in bootcfg, used for rom
        /// </summary>
        public int SpicAddrMode { get; set; }

        /// <summary>
        /// Use expert mode or not
        /// </summary>
        public int ExpertMode { get; set; }

        /// <summary>
        /// Show reserved partitions or not
        /// </summary>
        public int ReservedPartitions { get; set; }

        /// <summary>
        /// 0 - prompt, 1 - erase the NOR flash, 2 - unlock the NOR flash, 3 - abort the flash downloading
        /// </summary>
        public int FlashProtectionProcess { get; set; }

        /// <summary>
        /// Handshake timeout in millisecond
        /// </summary>
        public int HandshakeTimeoutInMillisecond { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public RtSettings()
        {
            Initialize();
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="setting">RtSettings object to be copied</param>
        public RtSettings(RtSettings setting)
        {
            // A null source gives the same defaults as the parameterless constructor.
            if (setting != null)
            {
                // As in RtImageInfo, empty strings become null in the copy.
                Profile = string.IsNullOrEmpty(setting.Profile) ? null : string.Copy(setting.Profile);
                ComPort = string.IsNullOrEmpty(setting.ComPort) ? null : string.Copy(setting.ComPort);
                Baudrate = setting.Baudrate;
                EraseStartAddr = setting.EraseStartAddr;
                EraseEndAddr = setting.EraseEndAddr;
                EraseSizeKB = setting.EraseSizeKB;
                ProgramConfig = setting.ProgramConfig;
                // Stored as an int; CheckSupportedFlashSizeForm works with the SpicAddrMode enum.
                SpicAddrMode = setting.SpicAddrMode;
                BootConfig = setting.BootConfig;
                DtrRtsConfig = setting.DtrRtsConfig;
                ExpertMode = setting.ExpertMode;
                ReservedPartitions = setting.ReservedPartitions;
                FlashProtectionProcess = setting.FlashProtectionProcess;
                // Copying raises a short timeout to the minimum: a stored 50 becomes 100, while
                // 200 stays 200.
                HandshakeTimeoutInMillisecond = Math.Max(setting.HandshakeTimeoutInMillisecond, RtSettings.MinHandshakeTimeoutInMillisecond);
                // A deep copy, so editing the copy's images leaves the source alone. A null Images
                // gives an empty list.
                Images = new RtImageInfoList(setting.Images);
            }
            else
            {
                Initialize();
            }
        }

        /// <summary>
        /// Initialize with default value
        /// </summary>
        private void Initialize()
        {
            Profile = null;
            ComPort = null;
            // The defaults below are also what the copy constructor uses when it is given null.
            Baudrate = 150000;
            EraseStartAddr = 0x08000000u;
            EraseEndAddr = 0x00000000u;
            EraseSizeKB = 4;
            ProgramConfig = 0x0;
            SpicAddrMode = 0;
            BootConfig = 0;
            DtrRtsConfig = 0;
            ExpertMode = 0;
            ReservedPartitions = 4;
            // By default the user is asked what to do about flash protection.
            FlashProtectionProcess = FlashProtectionProcessPrompt;
            HandshakeTimeoutInMillisecond = 200;
            Images = new RtImageInfoList();
        }

        /// <summary>
        /// Equals operator
        /// </summary>
        /// <param name="obj">RtSettings object to be compared</param>
        /// <returns>True for the some reference or same values</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (!(obj.GetType().Equals(GetType())))
            {
                return false;
            }

            RtSettings other = obj as RtSettings;
            // Every stored field takes part, including the image list compared item by item in
            // order.
            if (!(string.Equals(other.Profile, this.Profile))
                || !(string.Equals(other.ComPort, this.ComPort))
                || other.Baudrate != this.Baudrate
                || other.EraseStartAddr != this.EraseStartAddr
                || other.EraseEndAddr != this.EraseEndAddr
                || other.EraseSizeKB != this.EraseSizeKB
                || other.ProgramConfig != this.ProgramConfig
                || other.SpicAddrMode != this.SpicAddrMode
                || other.BootConfig != this.BootConfig
                || other.DtrRtsConfig != this.DtrRtsConfig
                || other.ExpertMode != this.ExpertMode
                || other.ReservedPartitions != this.ReservedPartitions
                || other.FlashProtectionProcess != this.FlashProtectionProcess
                || other.HandshakeTimeoutInMillisecond != this.HandshakeTimeoutInMillisecond
                || !this.Images.Equals(other.Images))
            {
                return false;
            }


            return true;
        }

        /// <summary>
        /// GetHashCode
        /// </summary>
        /// <returns>Hash value</returns>
        public override int GetHashCode()
        {
            // Uses only Profile, ComPort, BootConfig and Images, all of which Equals compares, so
            // equal settings hash alike.
            return (Profile == null ? 0 : Profile.GetHashCode()) + (ComPort == null ? 0 : ComPort.GetHashCode()) + BootConfig.GetHashCode() + (Images == null ? 0 : Images.GetHashCode());
        }
    }
}
