/*
 * Byte constants for serial flash chips: NAND manufacturer IDs, feature commands and register
 * addresses, NOR status-register commands, and the block-protect bit masks in those registers.
 */
namespace ImageTool
{
    /// <summary>
    /// Utils related Flash
    /// </summary>
    public class FlashUtils
    {
        //1. NAND Flash reigsters definition
        public const byte NAND_MFG_DOSILICON = 0xE5;
        public const byte NAND_MFG_GIGADEVICE = 0xC8;
        public const byte NAND_MFG_MACRONIX = 0xC2;
        public const byte NAND_MFG_MICRON = 0x2C;
        public const byte NAND_MFG_WINBOND = 0xEF;
        public const byte NAND_CMD_GET_FEATURES = 0x0F;
        public const byte NAND_CMD_SET_FEATURES = 0x1F;
        public const byte NAND_REG_PROTECTION = 0xA0;
        public const byte NAND_REG_FEATURE = 0xB0;
        public const byte NAND_REG_STATUS = 0xC0;
        /// <summary>
        /// Covers bits 3 to 5.
        /// </summary>
        public const byte NAND_REG_PROTECTION_BP_MASK = 0x38;
        /// <summary>
        /// Adds bit 6, for the manufacturers named.
        /// </summary>
        public const byte NAND_REG_PROTECTION_BP_MASK_WINBOND_MICRON = 0x78; //For Winbond and Micron
        
        //2. NOR Flash reigsters definition
        public const byte NOR_CMD_READ_STATUS_REGISTER1 = 0x05;
        public const byte NOR_CMD_WRITE_STATUS_REGISTER1 = 0x01;
        /// <summary>
        /// Covers bits 2 to 5 of status register 1.
        /// </summary>
        public const byte NOR_STATUS_REGISTER1_BP_MASK = 0x3C;
    }
}
