/*
 * Static helpers for the desktop side of the program: Windows Forms message boxes with a shared
 * caption, INI settings read and write through the kernel32 profile functions, a forced memory
 * trim, a machine code, opening files with the shell, and quiet file deletion. None of the methods
 * keep state between calls, and each wraps one platform or native call. GetHardCode is the only
 * method that combines others, trying the parser.dll-backed lookups in a fixed order. Most
 * wrappers turn failures into an empty string, false or nothing at all, so callers cannot tell a
 * failure from an empty result.
 */
using System;using System.Collections.Generic;using System.Linq;using System.Text;using System.Windows.Forms;using System.Runtime.InteropServices;using System.Diagnostics;using System.IO;

namespace JALNEREL.Lib
{
    public class Tools
    {
        #region - winapi -
        /// <summary>
        /// Used by IniWriteValue and IniReadValue. The Win32 profile functions look in the Windows
        /// directory for a file given without a directory part, so IniPath should be a full path.
        /// </summary>
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, System.Text.StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// Used with GetCurrentProcess by FlushMemory. It is public, so callers can also call it
        /// directly.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern int SetProcessWorkingSetSize(IntPtr hProcess, IntPtr dwMinimumWorkingSetSize, IntPtr dwMaximumWorkingSetSize);

        [DllImport("kernel32.dll")]
        public static extern int GetCurrentProcess();

        /// <summary>
        /// The three parser.dll imports fill a caller-supplied StringBuilder. The public wrappers
        /// below give each one 64 characters of capacity and catch any failure to load or call the
        /// library.
        /// </summary>
        [DllImportAttribute("parser.dll")]
        private static extern void GetMACAddress(ref System.Text.StringBuilder info);

        [DllImportAttribute("parser.dll")]
        private static extern void GetIDEDiskSerialNumber(ref System.Text.StringBuilder info);

        [DllImportAttribute("parser.dll")]
        private static extern void GetCPUInfo(ref System.Text.StringBuilder info);

        [DllImport("shell32.dll")]
        private static extern int ShellExecute(IntPtr hwnd, StringBuilder Operation, StringBuilder FileName, StringBuilder Parameters, StringBuilder Directory, int ShowCmd);
        #endregion

        #region - 消息框 -
        public static void ShowMsg(IWin32Window owner, string text)
        {
            // Blocks until the user closes the box. A null owner is allowed and shows the box with
            // no parent form.
            MessageBox.Show(owner, text, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void ShowWarning(IWin32Window owner, string Text)
        {
            MessageBox.Show(owner, Text, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static bool ShowConfirm(IWin32Window owner, string text)
        {
            try
            {
                // Only the Yes button gives true. No, or any exception thrown while showing the
                // box, gives false.
                if (MessageBox.Show(owner, text, "提示"
                                 , MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    return true;
                return false;
            }
            catch { return false; }
        }
        #endregion

        #region - ini文件读写 -
        /// <summary>
        /// 写入配置信息
        /// </summary>
        /// <param name="Section">键目录(如[section1])</param>
        /// <param name="Key">键名</param>
        /// <param name="Value">值</param>
        /// <param name="IniPath">文件路径</param>
        public static void IniWriteValue(string Section, string Key, string Value, string IniPath)
        {
            // The API's result is ignored, so a failed write, for example to a read-only file,
            // raises no error.
            WritePrivateProfileString(Section, Key, Value, IniPath);
        }

        /// <summary>
        /// 读取配置信息
        /// </summary>
        /// <param name="Section">键目录(如[section1])</param>
        /// <param name="Key">键名</param>
        /// <param name="IniPath">文件路径</param>
        /// <returns>键值</returns>
        public static string IniReadValue(string Section, string Key, string IniPath)
        {
            // Uses a 255-character buffer, so longer values come back cut to fit. A missing
            // section, key or file returns the empty default.
            System.Text.StringBuilder temp = new System.Text.StringBuilder(255);
            GetPrivateProfileString(Section, Key, "", temp, 255, IniPath);
            return temp.ToString();
        }
        #endregion

        #region - 释放内存 -
        public static void FlushMemory()
        {
            // A full collection runs and finalizers are waited for first, so freed managed memory
            // is released before the working set is trimmed.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            // The trim runs only on NT-family Windows and is skipped on other platforms.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                // GetCurrentProcess returns a pseudo-handle (-1) for this process, which needs no
                // closing. The handle and both sizes are passed pointer-sized, so -1 stays -1 in a
                // 64-bit process and the working set is trimmed as far as it can be.
                SetProcessWorkingSetSize((IntPtr)GetCurrentProcess(), (IntPtr)(-1), (IntPtr)(-1));
            }
        }
        #endregion

        /// <summary>
        /// 获取机器码
        /// </summary>
        public static string GetHardCode()
        {
            string code = "";
            // Sources are tried in a fixed order, and the first non-empty one is returned with a
            // prefix naming its source. For example, an empty MAC result and a CPU result of ABC
            // give CPU-ABC.
            code = GetMACAddress();
            if (!string.IsNullOrEmpty(code)) { return "MAC-" + code; }
            code = GetCPUInfo();
            if (!string.IsNullOrEmpty(code)) { return "CPU-" + code; }
            code = GetIDEDiskSerialNumber();
            if (!string.IsNullOrEmpty(code)) { return "IDE-" + code; }
            // If all three lookups are empty, the result is an empty string, never null.
            return string.Empty;
        }

        #region - 获取机器信息 -

        /// <summary>
        /// 获取MAC地址
        /// </summary>
        public static string GetMACAddress()
        {
            try
            {
                // The native call writes into this 64-character buffer, and the result is trimmed
                // of surrounding whitespace.
                var MacAddress = new System.Text.StringBuilder(64);
                GetMACAddress(ref MacAddress);
                return MacAddress.ToString().Trim();
            }
            catch
            {
                // Any exception, such as parser.dll failing to load, becomes an empty string,
                // which GetHardCode treats as a signal to try the next source.
                return "";
            }
        }

        /// <summary>
        /// 获取IDE硬盘序列号
        /// </summary>
        public static string GetIDEDiskSerialNumber()
        {
            try
            {
                var serialNumber = new System.Text.StringBuilder(64);
                GetIDEDiskSerialNumber(ref serialNumber);
                return serialNumber.ToString().Trim();
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// 获取CPU信息
        /// </summary>
        /// <returns>CPU序列号</returns>
        public static string GetCPUInfo()
        {
            try
            {
                var info = new System.Text.StringBuilder(64);
                GetCPUInfo(ref info);
                return info.ToString().Trim();
            }
            catch
            {
                return "";
            }
        }
        #endregion

        /// <summary>
        /// 用系统外壳打开文件
        /// </summary>
        /// <param name="FileName">文件路径</param>
        public static void ShellExecute(string FileName)
        {
            // Uses the OPEN verb with no owner window, parameters or working directory, and show
            // command 1 for a normal window. The return value is ignored, so a missing file or an
            // unknown file type fails silently.
            ShellExecute(IntPtr.Zero, new StringBuilder("OPEN"), new StringBuilder(FileName), new StringBuilder(""), new StringBuilder(""), 1);
        }

        #region - 文件操作 -
        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="path">文件路径</param>
        public static void DeleteFile(string path)
        {
            // Every exception is swallowed. File.Delete itself does nothing for a file that does
            // not exist, so both a missing file and a locked file end quietly.
            try { System.IO.File.Delete(path); }
            catch { }
        }
        #endregion
    }
}
