using RtkUtils;

namespace ImageTool
{
    /// <summary>
    /// SPIC address mode, stored in eFuse[2] bit 1: flash size <= 16MB or > 16MB
    /// </summary>
    public enum SpicAddrMode
    {
        ThreeByteMode = 0,
        FourByteMode = 1
    }

    /// <summary>
    /// Device information queried from the flashloader
    /// </summary>
    public class UDeviceInfo
    {
        public ushort DID;
        public ushort ImageType;
        public ushort CmdSetVersion;
        public RtkFlashType BootMediaType;
        public byte FlashMID;
        public ushort FlashDID;
        public string FlashMFG;
        public string FlashModel;
        public uint FlashPageSize;
        public ushort FlashOobSize;
        public uint FlashPagesPerBlock;
        public uint FlashBlocksPerLun;
        public byte FlashLunsPerTarget;
        public ushort FlashMaxBadBlocksPerLun;
        public byte FlashReqHostEccLevel;
        public byte FlashTargets;
        public uint FlashCapacity;

        public uint FlashBlockSize
        {
            get { return FlashPageSize * FlashPagesPerBlock; }
        }
    }
}
