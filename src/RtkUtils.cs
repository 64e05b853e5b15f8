using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
#if !MONO
using System.Management;
#endif

namespace RtkUtils
{
    /// <summary>
    /// Alarm levels, from the least to the most serious
    /// </summary>
    public enum AlarmLevel
    {
        Info,
        Notice,
        Warning,
        Error
    }

    /// <summary>
    /// Flash types of the device
    /// </summary>
    public enum RtkFlashType
    {
        NorFlash,
        NandFlash
    }

    /// <summary>
    /// Something that shows alarms to the user
    /// </summary>
    public interface AlarmInterface
    {
        void HandleAlarm(AlarmLevel level, string text);

        void HandleAlarm(AlarmLevel level, string format, params object[] objects);
    }

    /// <summary>
    /// Shows alarms as message boxes on the UI thread of their owner
    /// </summary>
    public static class AlarmUtils
    {
        public static void HandleAlarm(Control owner, AlarmLevel level, string text)
        {
            MessageBoxIcon icon;
            switch (level)
            {
                case AlarmLevel.Error:
                    icon = MessageBoxIcon.Error;
                    break;
                case AlarmLevel.Warning:
                    icon = MessageBoxIcon.Warning;
                    break;
                default:
                    icon = MessageBoxIcon.Information;
                    break;
            }

            if (owner != null && owner.InvokeRequired)
            {
                owner.Invoke(new Action(() => MessageBox.Show(owner, text, level.ToString(), MessageBoxButtons.OK, icon)));
            }
            else
            {
                MessageBox.Show(owner, text, level.ToString(), MessageBoxButtons.OK, icon);
            }
        }

        public static void HandleAlarm(Control owner, AlarmLevel level, string format, params object[] objects)
        {
            HandleAlarm(owner, level, string.Format(format, objects));
        }
    }

    /// <summary>
    /// Asks the user to confirm (OK) or cancel
    /// </summary>
    public static class ConfirmDialog
    {
        public static DialogResult Show(IWin32Window owner, string text, string caption)
        {
            return MessageBox.Show(owner, text, caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
        }
    }

    /// <summary>
    /// Tells the user something
    /// </summary>
    public static class AlarmDialog
    {
        public static void Show(IWin32Window owner, string text, string caption)
        {
            MessageBox.Show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }

    /// <summary>
    /// Buffer and timing helpers
    /// </summary>
    public static class SysUtils
    {
        public static byte[] Memset(byte[] buf, int offset, byte value, int count)
        {
            for (int i = 0; i < count; i++)
            {
                buf[offset + i] = value;
            }
            return buf;
        }

        public static byte[] Memcpy(byte[] dst, int dstOffset, byte[] src, int srcOffset, int count)
        {
            Array.Copy(src, srcOffset, dst, dstOffset, count);
            return dst;
        }

        /// <summary>
        /// Waits for the given time, more accurately than Thread.Sleep alone
        /// </summary>
        public static void AccurateWait(int milliseconds)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < milliseconds)
            {
                Thread.Sleep(milliseconds - (int)sw.ElapsedMilliseconds > 2 ? 1 : 0);
            }
        }
    }

    /// <summary>
    /// Serial port hardware information
    /// </summary>
    public static class HwInfoUtils
    {
        /// <summary>
        /// The port name from the text of the COM combo box, e.g. "COM3 (USB Serial Device)" gives "COM3"
        /// </summary>
        public static string GetSerialPortName(string text)
        {
            text = (text ?? "").Trim();
            int index = text.IndexOf(' ');
            return index < 0 ? text : text.Substring(0, index);
        }

#if MONO
        [DllImport("libc", SetLastError = true)]
        private static extern IntPtr realpath(string path, IntPtr resolved);

        [DllImport("libc")]
        private static extern void free(IntPtr ptr);

        /// <summary>
        /// Is the serial port the USB device vid:pid? Linux: from sysfs; a port with no sysfs entry is not USB
        /// </summary>
        public static bool CheckSerialPortID(string portName, int vid, int pid)
        {
            string link = "/sys/class/tty/" + Path.GetFileName(portName) + "/device";
            IntPtr resolved = realpath(link, IntPtr.Zero);
            if (resolved == IntPtr.Zero)
                return false;
            string dir = Marshal.PtrToStringAnsi(resolved);
            free(resolved);

            for (; !string.IsNullOrEmpty(dir); dir = Path.GetDirectoryName(dir))
            {
                string vidFile = Path.Combine(dir, "idVendor");
                string pidFile = Path.Combine(dir, "idProduct");
                if (File.Exists(vidFile) && File.Exists(pidFile))
                {
                    return Convert.ToInt32(File.ReadAllText(vidFile).Trim(), 16) == vid
                        && Convert.ToInt32(File.ReadAllText(pidFile).Trim(), 16) == pid;
                }
            }
            return false;
        }
#else
        /// <summary>
        /// Is the serial port the USB device vid:pid? Windows: from WMI
        /// </summary>
        public static bool CheckSerialPortID(string portName, int vid, int pid)
        {
            string id = string.Format("VID_{0:X4}&PID_{1:X4}", vid, pid);
            string query = "SELECT * FROM Win32_PnPEntity WHERE Name LIKE '%(" + portName + ")%'";
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
            using (ManagementObjectCollection objects = searcher.Get())
            {
                foreach (ManagementObject obj in objects)
                {
                    string deviceId = obj["DeviceID"] as string;
                    obj.Dispose();
                    if (deviceId != null && deviceId.ToUpper().Contains(id))
                        return true;
                }
            }
            return false;
        }
#endif
    }
}
