using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// Mono's WinForms runs on one UI thread for the whole run: no parallel test classes
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ImageTool.Tests
{
    /// <summary>
    /// The one UI thread of the test run: windows, workers' completions and dialogs run on it
    /// </summary>
    static class Ui
    {
        /// <summary>
        /// Set up on first use of Ui. Every Run and Post goes through this control, so all UI work
        /// lands on the one thread that created its handle.
        /// </summary>
        static readonly Control marshal = Start();

        /// <summary>
        /// Runs a message loop on a background STA thread and returns only once the control's
        /// handle exists, because Invoke on a control without a handle throws.
        /// </summary>
        static Control Start()
        {
            // The thread must not touch Ui's statics: it starts while Ui's type initializer is still running
            Control control = null;
            var ready = new ManualResetEventSlim();
            var thread = new Thread(() =>
            {
                control = new Control();
                // Reading Handle creates the window on this thread, which ties Invoke and
                // BeginInvoke to this thread's message loop.
                IntPtr handle = control.Handle;
                // As under a debugger on Windows: a worker that touches a control throws
                Control.CheckForIllegalCrossThreadCalls = true;
                // An exception must not end the message loop, or every later test waits forever
                Application.ThreadException += (sender, e) => Console.WriteLine("UI thread exception: " + e.Exception);
                // Set before Run. Invokes sent after this wait in the queue until the loop starts,
                // so the caller can go on at once.
                ready.Set();
                Application.Run();
            });
            // Application.Run never returns, so a foreground thread would keep the test process
            // alive.
            thread.IsBackground = true;
            // Must come before Start. Modal and file dialogs need a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.Wait();
            return control;
        }

        /// <summary>
        /// Blocks until func has run on the UI thread. An exception it throws comes back on the
        /// calling thread and fails the test there.
        /// </summary>
        public static T Run<T>(Func<T> func) => (T)marshal.Invoke(func);

        public static void Run(Action action) => marshal.Invoke(action);

        /// <summary>Starts an action that may open a modal dialog, without waiting for it</summary>
        public static void Post(Action action) => marshal.BeginInvoke(action);

        /// <summary>
        /// The condition is checked on the UI thread every 50 ms. It is checked before the time
        /// limit, so a condition already true passes even with a timeout of 0. Otherwise the test
        /// fails after timeoutMs, 60 s by default.
        /// </summary>
        public static void WaitFor(Func<bool> condition, string what, int timeoutMs = 60000)
        {
            var sw = Stopwatch.StartNew();
            while (!Run(condition))
            {
                Assert.True(sw.ElapsedMilliseconds < timeoutMs, "Timed out waiting for " + what);
                Thread.Sleep(50);
            }
        }

        /// <summary>Waits for a dialog: an open form that is not a main window, of the type named if one is</summary>
        public static Form WaitDialog(int timeoutMs = 60000, string type = null)
        {
            Form dialog = null;
            // The newest visible form wins. Main windows never count, so a leftover main window
            // cannot be mistaken for a dialog.
            WaitFor(() => (dialog = Application.OpenForms.Cast<Form>().LastOrDefault(
                f => !(f is ImageTool) && f.Visible && (type == null || f.GetType().Name == type))) != null, type ?? "a dialog", timeoutMs);
            return dialog;
        }

        /// <summary>A private field of an object, e.g. a dialog's control</summary>
        public static object Field(object obj, string name)
        {
            // Walks the base types because GetField on a derived type does not return the private
            // fields that its base classes declare.
            for (Type t = obj.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (field != null)
                    return field.GetValue(obj);
            }
            throw new MissingFieldException(obj.GetType().Name, name);
        }

        /// <summary>Answers the next message box with the button of that text, returns the message</summary>
        public static string Answer(string button = "OK")
        {
            // The box's own text field is read, since the form's Text holds its caption and not
            // the message.
            Form dialog = WaitDialog(type: "MessageBoxForm");
            return Run(() =>
            {
                string text = (string)Field(dialog, "msgbox_text");
                // "&" is dropped so a mnemonic caption such as "&Cancel" matches "Cancel". First
                // throws if no button has that text.
                dialog.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick();
                return text;
            });
        }

        /// <summary>Answers the next open/save file dialog with the path</summary>
        public static void AnswerFile(string path)
        {
            Form dialog = WaitDialog(type: "DialogForm");
            Run(() =>
            {
                // The visible form only hosts the file dialog. The name box and the open/save
                // button belong to the object held in its owner field.
                object fileDialog = Field(dialog, "owner");
                ((ComboBox)Field(fileDialog, "fileNameComboBox")).Text = path;
                ((Button)Field(fileDialog, "openSaveButton")).PerformClick();
            });
            // Without this wait, the next WaitDialog could return this file dialog again while it
            // is still closing.
            WaitFor(() => !dialog.Visible, "the file dialog to close");
        }
    }

    /// <summary>
    /// A main window of the program under test, on the UI thread
    /// </summary>
    sealed class Window : IDisposable
    {
        public readonly ImageTool Form;

        /// <summary>
        /// Profiles under Devices and the search for stubs/board.py both start from this folder.
        /// </summary>
        public static string Folder => Path.GetDirectoryName(typeof(Window).Assembly.Location);

        /// <summary>Opens the program's main window, by default without the settings of an earlier run</summary>
        public Window(bool keepSettings = false)
        {
            // Settings from an earlier window would otherwise change the port, profile or options
            // of this one. File.Delete does nothing if the file is missing.
            if (!keepSettings)
                File.Delete(Path.Combine(Application.StartupPath, "RtSettings.xml"));
            // Created on the UI thread so the form and its controls belong to that thread.
            Form = Ui.Run(() => { var f = new ImageTool(); f.Show(); return f; });
        }

        /// <summary>
        /// Uses reflection only and never touches the control, so it is safe from any thread.
        /// Reading a control's properties still needs On. Public fields are not found here.
        /// </summary>
        public T Get<T>(string field) => (T)typeof(ImageTool).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);

        public void Set(string field, object value) => typeof(ImageTool).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Form, value);

        /// <summary>
        /// Public members are included here, unlike in Get and Set.
        /// </summary>
        MethodInfo Method(string name) => typeof(ImageTool).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);

        /// <summary>Calls a member on the UI thread and returns its result</summary>
        public object Call(string method, params object[] args) => Ui.Run(() => Method(method).Invoke(Form, args));

        /// <summary>Runs an event handler (button, menu item) on the UI thread and waits for it</summary>
        public void Click(string handler) => Call(handler, Form, EventArgs.Empty);

        /// <summary>Starts an event handler that opens a modal dialog</summary>
        public void ClickLater(string handler) => Ui.Post(() => Method(handler).Invoke(Form, new object[] { Form, EventArgs.Empty }));

        /// <summary>
        /// Blocks until the action has run. A modal dialog opened inside it would block the test
        /// thread as well, so handlers that open one go through ClickLater.
        /// </summary>
        public void On(Action<Window> action) => Tests.Ui.Run(() => action(this));

        public T On<T>(Func<Window, T> func) => Tests.Ui.Run(() => func(this));

        public string Text(string control) => On(w => w.Get<Control>(control).Text);

        public void SetText(string control, string text) => On(w => w.Get<Control>(control).Text = text);

        public string Log => Text("richTextBox1");

        /// <summary>Opens a device profile through File->Open</summary>
        public void OpenProfile(string path)
        {
            ClickLater("toolStripMenuItem_Open_Click");
            Tests.Ui.AnswerFile(path);
            // The window reports a loaded profile only through this log line.
            Tests.Ui.WaitFor(() => Log.Contains(path + " loaded"), "the profile");
        }

        /// <summary>Picks the port in the COM list, as refreshed when it drops down</summary>
        public void SelectPort(string port)
        {
            // The port list is refreshed only by this dropdown handler, so a board created after
            // the window opened appears only after this call.
            Click("comboBox_COM_DropDown");
            On(w => w.Get<ComboBox>("comboBox_COM").SelectedItem = port);
            Assert.Equal(port, Text("comboBox_COM"));
        }

        /// <summary>Sets an image row of the download table: enabled, file, addresses</summary>
        public void SetRow(int row, bool enabled, string image, string start = null, string end = null)
        {
            On(w =>
            {
                // Cells by index: 0 is the enabled box, 2 the image path, 4 the start address and
                // 5 the end address. A null start or end keeps the profile's value.
                DataGridViewRow r = w.Get<DataGridView>("dataGridView1").Rows[row];
                r.Cells[0].Value = enabled;
                r.Cells[2].Value = image;
                if (start != null)
                    r.Cells[4].Value = start;
                if (end != null)
                    r.Cells[5].Value = end;
            });
        }

        public void Dispose()
        {
            On(w => w.Form.Close());
        }
    }

    /// <summary>
    /// The board stand-in (stubs/board.py) on a pseudo-terminal, with its state files in a temp folder
    /// </summary>
    sealed class Board : IDisposable
    {
        public readonly string Link;
        /// <summary>
        /// Each board gets its own folder, so two boards in one test never share state files.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "board-" + Guid.NewGuid().ToString("N"));
        readonly Process process;

        public static string Repo
        {
            get
            {
                string dir = Window.Folder;
                // Climbs from the test folder until it finds stubs/board.py. If none is found, the
                // root gives a null directory and Path.Combine throws.
                while (!File.Exists(Path.Combine(dir, "stubs", "board.py")))
                    dir = Path.GetDirectoryName(dir);
                return dir;
            }
        }

        public string FlashFile => Path.Combine(Dir, "flash.bin");
        public string RegsFile => Path.Combine(Dir, "regs.txt");
        public string EfuseLogicalFile => Path.Combine(Dir, "efuse-logical.bin");
        public string EfusePhysicalFile => Path.Combine(Dir, "efuse-physical.bin");

        public Board(string link, string options = "")
        {
            Link = link;
            Directory.CreateDirectory(Dir);
            // Options are appended unquoted, so a caller can pass several flags in one string.
            var info = new ProcessStartInfo("python3", string.Format(
                "\"{0}\" --link {1} --flash {2} --regs {3} --efuse-logical {4} --efuse-physical {5} {6}",
                Path.Combine(Repo, "stubs", "board.py"), link, FlashFile, RegsFile, EfuseLogicalFile, EfusePhysicalFile, options));
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            process = Process.Start(info);
            // Blocks until the script's first line. The window must not look for the link before
            // "ready".
            Assert.StartsWith("ready", process.StandardOutput.ReadLine());
        }

        /// <summary>
        /// Offsets are flash byte offsets. The tests map address 0x08011000 to offset 0x11000.
        /// </summary>
        public byte[] Flash(long offset, int count)
        {
            using (var fs = File.OpenRead(FlashFile))
            {
                var buf = new byte[count];
                fs.Seek(offset, SeekOrigin.Begin);
                fs.Read(buf, 0, count);
                return buf;
            }
        }

        /// <summary>Writes bytes into a state file of the running board (before the board reads that part)</summary>
        public static void Poke(string file, long offset, byte[] data)
        {
            // FileMode.Open needs the file to exist. FileShare.ReadWrite lets it open while the
            // board process holds it.
            using (var fs = new FileStream(file, FileMode.Open, FileAccess.Write, FileShare.ReadWrite))
            {
                fs.Seek(offset, SeekOrigin.Begin);
                fs.Write(data, 0, data.Length);
            }
        }

        /// <summary>
        /// regs.txt has one "name=value" per line. The first line for the name is used, and a
        /// missing name throws.
        /// </summary>
        public string Reg(string name) =>
            File.ReadAllLines(RegsFile).First(l => l.StartsWith(name + "=")).Substring(name.Length + 1);

        public void Dispose()
        {
            // SIGTERM rather than Process.Kill, which sends SIGKILL, so the script gets a signal
            // it can handle. It then gets up to 5 s before its folder is deleted.
            Process.Start("kill", "-TERM " + process.Id).WaitForExit();
            process.WaitForExit(5000);
            Directory.Delete(Dir, true);
        }
    }
}

namespace ImageTool.Tests
{
    static class Files
    {
        /// <summary>A temp file of random bytes</summary>
        public static string Random(int size, int seed, string name = "image.bin")
        {
            // One folder per file, so several files can share a name.
            string dir = Path.Combine(Path.GetTempPath(), "it-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var data = new byte[size];
            // The same seed gives the same bytes, so a test's expected data can be rebuilt.
            new Random(seed).NextBytes(data);
            string path = Path.Combine(dir, name);
            File.WriteAllBytes(path, data);
            return path;
        }

        public static string Profile(string name) => Path.Combine(Window.Folder, "Devices", name);
    }
}
