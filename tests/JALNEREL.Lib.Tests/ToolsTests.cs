/*
 * Exercises the Tools helpers: INI writing and reading, the machine code, opening a file with the
 * desktop opener, deleting files, forcing a collection, and the WinForms message boxes. Each Show
 * call blocks until a button is clicked, so the message box tests answer every dialog from a timer
 * on the UI message loop. Those tests run in a collection with parallel runs disabled, so only one
 * box is open at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace JALNEREL.Lib.Tests
{
    public class ToolsTests
    {
        [Fact]
        public void IniValuesAreWrittenReplacedAndReadBack()
        {
            string ini = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini");
            try
            {
                // Section and key names are expected to match regardless of case: the lower-case
                // write replaces User in Login, and LOGIN finds Remember.
                Tools.IniWriteValue("Login", "User", "张三", ini);
                Tools.IniWriteValue("Window", "Width", "800", ini);
                Tools.IniWriteValue("login", "user", "李四", ini);
                Tools.IniWriteValue("Login", "Remember", "1", ini);
                Assert.Equal("李四", Tools.IniReadValue("Login", "User", ini));
                Assert.Equal("1", Tools.IniReadValue("LOGIN", "Remember", ini));
                Assert.Equal("800", Tools.IniReadValue("Window", "Width", ini));
                // A missing key or a missing section reads as an empty string.
                Assert.Equal("", Tools.IniReadValue("Window", "Height", ini));
                Assert.Equal("", Tools.IniReadValue("Other", "User", ini));
            }
            finally { File.Delete(ini); }
        }

        [Fact]
        public void HardCodeComesFromTheFirstSourceThatIsNotEmpty()
        {
            string mac = Tools.GetMACAddress(), cpu = Tools.GetCPUInfo(), disk = Tools.GetIDEDiskSerialNumber();
            // The expected code follows the order MAC, then CPU, then IDE disk, each with its own
            // prefix; the second assertion requires that this machine yields at least one of them.
            string expected = mac != "" ? "MAC-" + mac : cpu != "" ? "CPU-" + cpu : disk != "" ? "IDE-" + disk : "";
            Assert.Equal(expected, Tools.GetHardCode());
            Assert.NotEqual("", expected);
        }

        [Fact]
        public void ShellExecuteStartsTheOpenerWithTheFile()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            // A script named xdg-open placed first on PATH records its first argument, so the test
            // sees what ShellExecute launched; the space in the file name checks that the path
            // arrives as one argument.
            string opener = Path.Combine(folder, "xdg-open"), seen = Path.Combine(folder, "seen"), file = Path.Combine(folder, "a b.txt");
            // The script writes to a temporary name and then renames it, so the polling loop never
            // reads a half-written file.
            File.WriteAllText(opener, "#!/bin/sh\nprintf '%s' \"$1\" > '" + seen + ".tmp' && mv '" + seen + ".tmp' '" + seen + "'\n");
            File.WriteAllText(file, "x");
            string path = Environment.GetEnvironmentVariable("PATH");
            try
            {
                System.Diagnostics.Process.Start("chmod", "+x \"" + opener + "\"").WaitForExit();
                Environment.SetEnvironmentVariable("PATH", folder + ":" + path);
                Tools.ShellExecute(file);
                // ShellExecute can return before the opener runs, so the test polls for up to 100
                // × 100 ms, that is ten seconds.
                for (int i = 0; i < 100 && !File.Exists(seen); i++) Thread.Sleep(100);
                Assert.Equal(file, File.ReadAllText(seen));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void DeleteFileRemovesAFileAndIsQuietOnAMissingOne()
        {
            string file = Path.GetTempFileName();
            Tools.DeleteFile(file);
            Assert.False(File.Exists(file));
            // A second call on a file that is already gone must not throw.
            Tools.DeleteFile(file);
        }

        class Finalized { public static bool Ran; ~Finalized() { Ran = true; } }

        [Fact]
        public void FlushMemoryCollectsAndRunsFinalizers()
        {
            // The object is created on another thread, so no reference to it stays on this
            // thread's stack and it can be collected.
            new Thread(() => new Finalized()).Start();
            Thread.Sleep(100);
            // FlushMemory must both collect and wait for pending finalizers, because Ran is
            // checked as soon as it returns.
            Tools.FlushMemory();
            Assert.True(Finalized.Ran);
        }
    }

    [CollectionDefinition("MessageBoxes", DisableParallelization = true)]
    public class MessageBoxes { }

    [Collection("MessageBoxes")]
    public class MessageBoxTests
    {
        /// <summary>
        /// Clicks the named button of the box captioned 提示 once it shows, and returns the box's
        /// message and icon as Mono's MessageBoxForm holds them.
        /// </summary>
        static string[] Answer(string button, Action show)
        {
            string[] seen = null;
            // A WinForms timer ticks on the thread that runs the dialog's message loop, so it can
            // find and click the button while show() is blocked.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // The box is found by its caption; a tick that comes before the box or its button
                // exists just waits for the next tick.
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "提示");
                var target = box == null ? null : box.Controls.OfType<Button>().FirstOrDefault(b => b.Text == button);
                if (target == null) return;
                timer.Stop();
                // The message text and the icon are read from private fields of the form by
                // reflection before the click closes it.
                seen = new[] { "msgbox_text", "alert_type" }.Select(name =>
                    box.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box).ToString()).ToArray();
                target.PerformClick();
            };
            timer.Start();
            show();
            timer.Dispose();
            return seen;
        }

        [Fact]
        public void ConfirmIsTrueOnlyAfterYes()
        {
            bool answer = false;
            // ShowConfirm is expected to show a Question box and return true for Yes and false for
            // No; answer starts at the opposite value each time, so the assertion proves the
            // return value.
            Assert.Equal(new[] { "删除吗?", "Question" }, Answer("Yes", () => answer = Tools.ShowConfirm(null, "删除吗?")));
            Assert.True(answer);
            answer = true;
            Answer("No", () => answer = Tools.ShowConfirm(null, "删除吗?"));
            Assert.False(answer);
        }

        [Fact]
        public void NoteAndWarningReturnAfterOk()
        {
            // ShowMsg shows the Information icon and ShowWarning the Warning icon, and each
            // returns once OK is clicked.
            Assert.Equal(new[] { "保存成功", "Information" }, Answer("OK", () => Tools.ShowMsg(null, "保存成功")));
            Assert.Equal(new[] { "网络错误", "Warning" }, Answer("OK", () => Tools.ShowWarning(null, "网络错误")));
        }
    }
}
