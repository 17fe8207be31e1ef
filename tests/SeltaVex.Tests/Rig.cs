using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using WMBus;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SeltaVex.Tests
{
    static class Wait
    {
        public static bool Until(Func<bool> done, int milliseconds = 8000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                if (watch.ElapsedMilliseconds > milliseconds) return false;
                Thread.Sleep(50);
            }
            return true;
        }
    }

    /// <summary>
    /// The module's end of a pty at /dev/ttyUSB…, where the program's port list finds it: the
    /// stand-in hearing a meters file, or a second pty that the test reads and writes itself.
    /// </summary>
    sealed class Module : IDisposable
    {
        static int count;
        public readonly string Port = "/dev/ttyUSBtest" + Process.GetCurrentProcess().Id + "_" + ++count;
        readonly Process socat;
        readonly string meters = Path.GetTempFileName();
        FileStream other;
        readonly List<byte> fromProgram = new List<byte>();

        public static Module StandIn(string metersText, int seconds = 1)
        {
            return new Module(metersText, seconds);
        }

        public static Module Raw()
        {
            return new Module(null, 0);
        }

        Module(string metersText, int seconds)
        {
            string second = Port + "m";
            if (metersText != null)
            {
                File.WriteAllText(meters, metersText);
                string root = AppDomain.CurrentDomain.BaseDirectory;
                while (!Directory.Exists(Path.Combine(root, "stubs"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
                string exe = Directory.GetFiles(Path.Combine(root, "stubs", "ModuleStandIn", "bin"), "ModuleStandIn.exe", SearchOption.AllDirectories).First();
                second = "EXEC:\"mono " + exe + " " + meters + " " + seconds + "\"";
            }
            else second = "PTY,link=" + second + ",raw,echo=0";
            socat = Process.Start(new ProcessStartInfo("socat", "PTY,link=" + Port + ",raw,echo=0 " + second) { UseShellExecute = false });
            Assert.True(Wait.Until(() => File.Exists(Port) && (metersText != null || File.Exists(Port + "m"))), "socat gave no pty");
            if (metersText != null) return;

            other = new FileStream(Port + "m", FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            Thread reader = new Thread(() =>
            {
                byte[] buff = new byte[256];
                int read;
                try
                {
                    while ((read = other.Read(buff, 0, buff.Length)) > 0)
                        lock (fromProgram) fromProgram.AddRange(buff.Take(read));
                }
                catch { }
            });
            reader.IsBackground = true;
            reader.Start();
        }

        public static byte[] Frame(byte code, params byte[] payload)
        {
            return Utils.AddCrc(new byte[] { 0xFF, code, (byte)payload.Length }.Concat(payload).ToArray());
        }

        public void Write(params byte[] bytes)
        {
            other.Write(bytes, 0, bytes.Length);
            other.Flush();
        }

        /// <summary>
        /// The next whole frame that the program wrote, or null when none comes.
        /// </summary>
        public byte[] ReadFrame(int milliseconds = 3000)
        {
            byte[] frame = null;
            Wait.Until(() =>
            {
                lock (fromProgram)
                {
                    if (fromProgram.Count < 3 || fromProgram.Count < 5 + fromProgram[2]) return false;
                    frame = fromProgram.Take(5 + fromProgram[2]).ToArray();
                    fromProgram.RemoveRange(0, frame.Length);
                    return true;
                }
            }, milliseconds);
            return frame;
        }

        public void Dispose()
        {
            if (!socat.HasExited) socat.Kill();
            socat.WaitForExit();
            if (other != null) other.Dispose();
            File.Delete(meters);
            // Killed, socat leaves its links behind, pointing at ptys that later belong to others.
            File.Delete(Port);
            File.Delete(Port + "m");
        }
    }

    /// <summary>
    /// The program as Program.Main starts it, on a thread of its own with its message loop. Its
    /// handlers run on that thread, as a click runs them.
    /// </summary>
    sealed class App : IDisposable
    {
        public MainForm Form;
        readonly Thread ui;

        public App()
        {
            ui = new Thread(() => typeof(MainForm).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] }));
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            Assert.True(Wait.Until(() => (Form = Application.OpenForms.OfType<MainForm>().LastOrDefault(f => f.Visible && f.IsHandleCreated)) != null), "no main window");
        }

        public T Do<T>(Func<T> function)
        {
            return (T)Form.Invoke(function);
        }

        public void Do(Action action)
        {
            Form.Invoke(action);
        }

        public T Get<T>(string field)
        {
            return (T)typeof(MainForm).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(Form);
        }

        /// <summary>
        /// The form's event handler of that name, called as its control calls it.
        /// </summary>
        public Action Handler(string name)
        {
            MethodInfo method = typeof(MainForm).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic);
            return () => method.Invoke(Form, new object[] { Form, EventArgs.Empty });
        }

        public void Click(string handler)
        {
            Do(Handler(handler));
        }

        public void Type(string textBox, string text)
        {
            Do(() => Get<Control>(textBox).Text = text);
        }

        public string Log
        {
            get { return Do(() => Get<TextBox>("tb_answer").Text); }
        }

        /// <summary>
        /// Waits until the log holds the text the given number of times.
        /// </summary>
        public void WaitLog(string text, int times = 1, int milliseconds = 8000)
        {
            string log = "";
            bool found = Wait.Until(() => (log = Log).Split(new[] { text }, StringSplitOptions.None).Length > times, milliseconds);
            Assert.True(found, "log lacks " + times + " x [" + text + "]:\n" + log);
        }

        /// <summary>
        /// Refreshes the port list, picks the module's port and connects, as the user does.
        /// </summary>
        public void Connect(Module module)
        {
            Click("Bt_refresh_comsClick");
            Do(() => Get<ComboBox>("cb_coms").SelectedItem = module.Port);
            Click("Bt_create_wmb_objClick");
        }

        public static App ConnectedTo(Module module)
        {
            App app = new App();
            app.Connect(module);
            app.WaitLog("Ответ на команду [Пинг]");
            return app;
        }

        public string Text(string control)
        {
            return Do(() => Get<Control>(control).Text);
        }

        public System.Drawing.Color Color(string control)
        {
            return Do(() => Get<Control>(control).BackColor);
        }

        /// <summary>
        /// Chooses the tab that holds the control, as the user clicks it.
        /// </summary>
        public void ShowTabOf(string control)
        {
            Do(() =>
            {
                Control page = Get<Control>(control);
                while (!(page is TabPage)) page = page.Parent;
                ((TabControl)page.Parent).SelectedTab = (TabPage)page;
            });
        }

        /// <summary>
        /// Whether the control shows once its tab is chosen, as the user looks at it.
        /// </summary>
        public bool Visible(string control)
        {
            ShowTabOf(control);
            return Do(() => Get<Control>(control).Visible);
        }

        /// <summary>
        /// Whether the control's window belongs to the UI thread, whose messages draw it.
        /// </summary>
        public bool OnUIThread(string control)
        {
            return Do(() => !Get<Control>(control).InvokeRequired);
        }

        public ListViewItem[] Rows
        {
            get { return Do(() => Get<ListView>("lv_find_meter").Items.Cast<ListViewItem>().ToArray()); }
        }

        /// <summary>
        /// Registers a meter in the module with the key field, as button 3.2 does.
        /// </summary>
        public void AddMeter(string ident)
        {
            Type("tb_meteraddress", ident);
            Click("Bt_addmeterdevicewithkeyClick");
        }

        public void Dispose()
        {
            if (!Form.IsDisposed) Do(() => Form.Close());
            ui.Join(5000);
        }
    }
}
