using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Zentadex.Stubs;

namespace Zentadex.Tests
{
    /// <summary>Runs a class's tests in the order of their names (Job1 … Job9), as a user goes through them.</summary>
    public class ByName : Xunit.Sdk.ITestCaseOrderer
    {
        public IEnumerable<T> OrderTestCases<T>(IEnumerable<T> testCases) where T : Xunit.Abstractions.ITestCase
        {
            return testCases.OrderBy(t => t.TestMethod.Method.Name, StringComparer.Ordinal);
        }
    }

    /// <summary>
    /// Starts a program through its own Main on a UI thread, as a user's start does, feeds the
    /// stand-ins through the host-state file and reads what the light stand-in prints.
    /// </summary>
    public sealed class Host : IDisposable
    {
        /// <summary>Keeps what is printed for the checks and passes it on to the runner's output.</summary>
        sealed class Tee : TextWriter
        {
            readonly TextWriter runner;
            public Tee(TextWriter runner) { this.runner = runner; }
            public override System.Text.Encoding Encoding { get { return runner.Encoding; } }
            public override void Write(char value) { lock (output) { output.Write(value); runner.Write(value); } }
            public override void Write(string value) { lock (output) { output.Write(value); runner.Write(value); } }
        }

        static readonly StringWriter output = new StringWriter();
        readonly Dictionary<string, string> state = new Dictionary<string, string>();
        Control ui;
        int mark;
        Thread main;
        Exception failure;
        bool trayIconDisposed;

        public Host(params string[] initial)
        {
            Environment.SetEnvironmentVariable("ZENTADEX_HOST_STATE", Path.Combine(Path.GetTempPath(), "zentadex-tests-" + Guid.NewGuid() + ".txt"));
            if (!(Console.Out is Tee)) Console.SetOut(new Tee(Console.Out));
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"Software\Zentadex", false);
            Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Policies\Zentadex", false);
            Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\IM Providers").DeleteValue("DefaultIMApp", false);
            Feed(initial);
        }

        /// <summary>Runs the program's Main on its own UI thread and returns its main form once open and told of the light.</summary>
        public T Start<T>(Assembly program, params string[] args) where T : Form
        {
            var before = Application.OpenForms.OfType<T>().ToList();
            int reports = Count("BusyLightChanged: synchronizing Busylight");
            // Mono binds its Windows Forms synchronization context (posted work) to the first UI
            // thread, so only the first start of a test run may rely on it; later starts do not.
            failure = null;
            main = new Thread(() =>
            {
                Application.ThreadException += (sender, e) => failure = e.Exception; // what would end or stop the program's own process
                try { program.EntryPoint.Invoke(null, program.EntryPoint.GetParameters().Length == 0 ? null : new object[] { args }); }
                catch (Exception e) { failure = e; Console.Error.WriteLine("program ended with " + e); }
            });
            main.SetApartmentState(ApartmentState.STA);
            main.IsBackground = true;
            main.Start();
            T form = Wait(() => Application.OpenForms.OfType<T>().FirstOrDefault(f => !before.Contains(f) && f.IsHandleCreated), typeof(T).Name);
            ui = form;
            trayIconDisposed = false;
            Field<NotifyIcon>(form, "niMain").Disposed += (sender, e) => trayIconDisposed = true;
            WaitForLog("BusyLightChanged: synchronizing Busylight", reports); // the light's SDK reports the connected light a second after it starts
            return form;
        }

        static T Wait<T>(Func<T> find, string what) where T : class
        {
            for (int i = 0; i < 300; i++)
            {
                T found = find();
                if (found != null) return found;
                Thread.Sleep(50);
            }
            throw new TimeoutException(what + " did not open");
        }

        // The test thread's context (its culture among it) must not flow into the program's thread.
        public T Ui<T>(Func<T> f) { using (ExecutionContext.SuppressFlow()) return (T)ui.Invoke(f); }
        public void Ui(Action a) { using (ExecutionContext.SuppressFlow()) ui.Invoke(a); }
        /// <summary>Starts work on the UI thread without waiting, for calls that open a modal dialog.</summary>
        public void UiBegin(Action a) { using (ExecutionContext.SuppressFlow()) ui.BeginInvoke(a); }

        /// <summary>Sets host-state keys ("call=1") and lets the stand-ins read them at once.</summary>
        public void Feed(params string[] pairs)
        {
            foreach (var pair in pairs)
            {
                var kv = pair.Split(new[] { '=' }, 2);
                state[kv[0]] = kv[1];
            }
            File.WriteAllLines(Environment.GetEnvironmentVariable("ZENTADEX_HOST_STATE"), state.Select(kv => kv.Key + "=" + kv.Value));
            HostState.Poll();
        }

        /// <summary>What the light printed since the last call, after waiting for a line holding each text.</summary>
        public string Light(params string[] expected)
        {
            var deadline = DateTime.Now.AddSeconds(12);
            string seen;
            do
            {
                Thread.Sleep(50);
                lock (output) seen = output.ToString().Substring(mark);
            } while (!expected.All(seen.Contains) && DateTime.Now < deadline);
            mark += seen.Length;
            foreach (var text in expected) Xunit.Assert.Contains(text, seen);
            return seen;
        }

        /// <summary>Waits the given time, then returns what the light printed meanwhile.</summary>
        public string LightAfter(int milliseconds)
        {
            Thread.Sleep(milliseconds);
            return Light();
        }

        /// <summary>Waits for an open form of the type, as a user would see a dialog appear.</summary>
        public T Dialog<T>() where T : Form
        {
            return Wait(() => Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible), typeof(T).Name);
        }

        /// <summary>The started program's menu items, as a user sees and clicks them.</summary>
        public ToolStripMenuItem Item(string name) { return Field<ToolStripMenuItem>(ui, name); }
        public bool Shown(string name) { return Ui(() => Item(name).Available); }
        public bool Checked(string name) { return Ui(() => Item(name).Checked); }
        public void Click(string name) { Ui(() => Item(name).PerformClick()); }

        /// <summary>Waits until the form is closed and disposed.</summary>
        public static bool Closed(Form form)
        {
            for (int i = 0; i < 100 && !form.IsDisposed; i++) Thread.Sleep(50);
            return form.IsDisposed;
        }

        /// <summary>
        /// Waits until the last started program's Main has returned, as its process ends: with no
        /// exception, and with its tray icon disposed (one left to Mono's finalizer throws at exit).
        /// </summary>
        public void Ended()
        {
            Xunit.Assert.True(main.Join(10000), "the program did not end");
            Xunit.Assert.Null(failure);
            Xunit.Assert.True(trayIconDisposed, "the tray icon was left to the finalizer");
        }

        /// <summary>A designer field of a form (menu items are private to the form).</summary>
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public static string Log()
        {
            if (!File.Exists(Logger.LogFile)) return "";
            using (var reader = new StreamReader(new FileStream(Logger.LogFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                return reader.ReadToEnd(); // the program goes on appending
        }

        /// <summary>Waits until the program's log holds the text more than the given number of times.</summary>
        public static void WaitForLog(string text, int timesBefore = 0, int seconds = 25)
        {
            var deadline = DateTime.Now.AddSeconds(seconds);
            while (Count(text) <= timesBefore && DateTime.Now < deadline) Thread.Sleep(100);
            Xunit.Assert.True(Count(text) > timesBefore, "log lacks: " + text);
        }

        public static int Count(string text)
        {
            return Log().Split('\n').Count(l => l.Contains(text));
        }

        public void MoveMouse()
        {
            Ui(() => Cursor.Position = new System.Drawing.Point(Cursor.Position.X % 500 + 40, 300));
        }

        public static void SetPolicy(string name, int value)
        {
            Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Policies\Zentadex\Busylight", name, value);
        }

        public void Dispose()
        {
            // close what is still open, so no tray icon is left to Mono's finalizer at exit
            foreach (var form in Application.OpenForms.Cast<Form>().Where(f => !f.IsDisposed).ToList())
                form.Invoke(new Action(form.Close));
            Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Policies\Zentadex", false);
        }
    }
}
