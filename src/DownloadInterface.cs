/*
 * Lists the device operations the flash tool forms run through the main window: opening and
 * closing the port, choosing the USB or UART path, preparing the device, and reading or writing
 * NOR and NAND registers and NAND block marks. The forms shown open the port, prepare, run one
 * operation and close the port when done.
 */
using System.ComponentModel;

namespace ImageTool
{
    /// <summary>
    /// Download operations that the flash tool forms call on the main window
    /// </summary>
    public interface DownloadInterface
    {
        bool Download_OpenSerialPort();
        void Download_CloseSerialPort();
        bool Download_IsSerialPortOpen();
        bool Download_IsUsb();
        void Download_UpdateLog(string log);
        void Download_UpdateLog(string format, params object[] objects);
        int Download_UsbPrepare(BackgroundWorker worker);
        /// <summary>
        /// Callers treat a negative result as failure.
        /// </summary>
        int Download_XmPrepare(BackgroundWorker worker);
        UDeviceInfo Download_UsbGetDeviceInfo();
        int Download_UsbCheckNandBadBlock(uint address, out byte status);
        int Download_UsbCheckNandBlockStatus(uint address, out byte blockStatus, ref ulong[] pageStatus);
        int Download_UsbMarkBadBlock(uint address, bool bad);
        /// <summary>
        /// Callers treat a return of 1 as success, not UErrno.OK.
        /// </summary>
        int Download_XmReadNorStatusRegister(ref byte status, byte cmd, byte len);
        int Download_XmWriteNorStatusRegister(byte cmd, byte len, byte[] status);
        int Download_UsbReadNorStatusRegister(ref byte[] status, byte cmd, byte len);
        int Download_UsbReadNandStatusRegister(byte cmd, byte address, out byte status);
        int Download_UsbWriteNorStatusRegister(byte cmd, byte len, byte[] status);
        int Download_UsbWriteNandStatusRegister(byte cmd, byte address, byte status);
        int Download_SetSpicAddrMode(BackgroundWorker worker, SpicAddrMode mode);
    }
}
