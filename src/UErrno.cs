/*
 * Defines integer error codes in two ranges, device errors from base 0 and system errors from base
 * 0x100, and turns any code into readable text. A private dictionary maps each defined code to a
 * short name. GetErrorText combines that name with the hex value, and codes missing from the
 * dictionary fall back to a generic text.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace ImageTool
{
    /// <summary>
    /// Definition of error codes
    /// </summary>
    public static class UErrno
    {
        // error code and message
        public const int OK = 0;

        // target error (DEV)
        private const int _DEV_ERR_BASE = 0;
        /// <summary>
        /// With base 0, each device code equals its offset: 1 to 5, 32 to 42, and 0xEE for unknown.
        /// </summary>
        public const int DEV_BUSY = _DEV_ERR_BASE + 1;
        public const int DEV_TIMEOUT = _DEV_ERR_BASE + 2;
        public const int DEV_PARAM = _DEV_ERR_BASE + 3;
        public const int DEV_MEM = _DEV_ERR_BASE + 4;
        public const int DEV_HW = _DEV_ERR_BASE + 5;
        public const int DEV_INIT = _DEV_ERR_BASE + 32;
        public const int DEV_PERM = _DEV_ERR_BASE + 33;
        public const int DEV_PROTO = _DEV_ERR_BASE + 34;
        public const int DEV_CHK = _DEV_ERR_BASE + 35;
        public const int DEV_OVERRANGE = _DEV_ERR_BASE + 36;
        public const int DEV_NAND_BAD_BLOCK = _DEV_ERR_BASE + 37;
        public const int DEV_NAND_WORN_BLOCK = _DEV_ERR_BASE + 38;
        public const int DEV_NAND_BITFLIP_WARN = _DEV_ERR_BASE + 39;
        public const int DEV_NAND_BITFLIP_ERROR = _DEV_ERR_BASE + 40;
        public const int DEV_NAND_BITFLIP_FATAL = _DEV_ERR_BASE + 41;
        public const int DEV_NAND_WEAK_BLOCK = _DEV_ERR_BASE + 42;
        public const int DEV_UNKNOWN = _DEV_ERR_BASE + 0xEE;

        // system error (SYS)
        private const int _SYS_ERR_BASE = 0x100;
        /// <summary>
        /// System codes reuse the device offsets where the meaning matches, so SYS_TIMEOUT is 0x102
        /// against DEV_TIMEOUT 2.
        /// </summary>
        public const int SYS_TIMEOUT = _SYS_ERR_BASE + 2;
        public const int SYS_PARAM = _SYS_ERR_BASE + 3;
        public const int SYS_HW = _SYS_ERR_BASE + 5;
        public const int SYS_NAK = _SYS_ERR_BASE + 21;
        public const int SYS_PERM = _SYS_ERR_BASE + 33;
        public const int SYS_PROTO = _SYS_ERR_BASE + 34;
        public const int SYS_CHK = _SYS_ERR_BASE + 35;
        public const int SYS_OVERRANGE = _SYS_ERR_BASE + 36;
        public const int SYS_CANCEL = _SYS_ERR_BASE + 48;
        /// <summary>
        /// Evaluates to 0x1EE.
        /// </summary>
        public const int SYS_UNKNOWN = _SYS_ERR_BASE + 0xEE;
        /// <summary>
        /// The dictionary for looking up the name of a error code
        /// </summary>
        private static Dictionary<int, String> _ERR_NAME_DICT = new Dictionary<int, String>{
            {OK, "OK"},

            // target error name
            {DEV_BUSY, "Device busy"},
            {DEV_TIMEOUT, "Operation timeout"},
            {DEV_PARAM, "Invalid parameter"},
            {DEV_MEM, "Memory error"},
            {DEV_HW, "Hardware error"},
            {DEV_INIT, "Device init error"},
            {DEV_PERM, "Operation not permitted"},
            {DEV_PROTO, "Protocol error"},
            {DEV_CHK, "Checksum error"},
            {DEV_OVERRANGE, "Operation overrange"},
            {DEV_NAND_BAD_BLOCK, "NAND bad block"},
            {DEV_NAND_WORN_BLOCK, "NAND worn block"},
            {DEV_NAND_WEAK_BLOCK, "NAND weak block"},
            {DEV_NAND_BITFLIP_WARN, "NAND bitflip warning"},
            {DEV_NAND_BITFLIP_ERROR, "NAND bitflip error"},
            {DEV_NAND_BITFLIP_FATAL, "NAND bitflip fatal error"},
            {DEV_UNKNOWN, "Unknown device error"},            

            // system error name
            {SYS_TIMEOUT, "Operation timeout"},
            {SYS_PARAM, "Invalid parameter"},
            {SYS_HW, "I/O error"},
            {SYS_NAK, "Device no response"},
            {SYS_PERM, "Operation not permitted"},
            {SYS_PROTO, "Protocol error"},
            {SYS_CHK, "Checksum error"},
            {SYS_OVERRANGE, "Operation overrange"},
            {SYS_CANCEL, "Operation cancelled"},
            {SYS_UNKNOWN, "Unknown system error"}
        };

        /// <summary>
        /// Both ranges share several names, such as "Operation timeout", so the hex suffix is what
        /// tells a device code from a system code. OK gives "OK(0x0)".
        /// </summary>
        public static string GetErrorText(int errno)
        {
            string errText;
            // Checking the key first means an undefined code gets a fallback text and does not
            // throw on lookup.
            if (_ERR_NAME_DICT.Keys.Contains(errno))
            {
                errText = _ERR_NAME_DICT[errno];
            }
            else
            {
                errText = "Unknown error";
            }

            // The code is formatted in hex; 0x102 gives "Operation timeout(0x102)", and an
            // unlisted -1 gives "Unknown error(0xFFFFFFFF)".
            return string.Format("{0}(0x{1:X})", errText, errno);
        }       
    }
}
