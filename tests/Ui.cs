using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using MultiChannelAnemomaster;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the program's forms on the test thread, as a user would.</summary>
static class Ui
{
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    static Ui()
    {
        // Watch closes a dialog that no test answers; anything else that blocks the run ends it here.
        new Thread(() => { Thread.Sleep(TimeSpan.FromMinutes(25)); Environment.Exit(3); }) { IsBackground = true }.Start();
        var thread = new Thread(() =>
        {
            var watch = new System.Windows.Forms.Timer { Interval = 50 };
            watch.Tick += Watch;
            watch.Start();
            foreach (Action test in Tests.GetConsumingEnumerable()) test();
        }) { IsBackground = true };
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
    }

    static readonly BlockingCollection<Action> Tests = new BlockingCollection<Action>();

    /// <summary>
    /// Runs a test on the one thread that every test's windows share, as the program's windows
    /// share its main thread: Mono's Windows Forms posts the program's awaited continuations to
    /// the thread that first made a window, and xunit would run each test on any pool thread.
    /// </summary>
    public static void Run(Action test)
    {
        Exception error = null;
        using (var done = new ManualResetEventSlim())
        {
            Tests.Add(() =>
            {
                try { test(); }
                catch (Exception e) { error = e; }
                if (Unexpected != null) error = new Xunit.Sdk.XunitException(Unexpected);
                Unexpected = null;
                Pending.Clear();
                done.Set();
            });
            done.Wait();
        }
        if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
    }

    public static T Get<T>(object o, string name)
    {
        Type t = o as Type ?? o.GetType();
        FieldInfo f = t.GetField(name, Any);
        for (Type b = t.BaseType; f == null && b != null; b = b.BaseType) f = b.GetField(name, Any);
        return f != null ? (T)f.GetValue(o is Type ? null : o) : (T)t.GetProperty(name, Any).GetValue(o);
    }

    public static void Set(object o, string name, object value) => o.GetType().GetField(name, Any).SetValue(o, value);

    public static object Call(object o, string name, params object[] args)
    {
        return o.GetType().GetMethod(name, Any).Invoke(o, args);
    }

    public static bool WaitFor(Func<bool> done, int ms = 60000)
    {
        var sw = Stopwatch.StartNew();
        while (sw.ElapsedMilliseconds < ms)
        {
            Application.DoEvents();
            if (Unexpected != null) throw new Xunit.Sdk.XunitException(Unexpected);
            if (done()) return true;
            Thread.Sleep(10);
        }
        return done();
    }

    static readonly List<(string Title, Action<Form> Act, List<string> Seen)> Pending = new List<(string, Action<Form>, List<string>)>();
    static readonly HashSet<Form> Acting = new HashSet<Form>();
    static string Unexpected;

    /// <summary>Answers the next message box or dialog whose title is given, and records its text.</summary>
    public static List<string> Answer(string title, DialogResult answer)
    {
        return When(title, f => { f.DialogResult = answer; f.Close(); });
    }

    /// <summary>Acts on the next window with the given title once it opens (modal ones too), recording its text.</summary>
    public static List<string> When(string title, Action<Form> act)
    {
        var seen = new List<string>();
        Pending.Add((title, act, seen));
        return seen;
    }

    /// <summary>Acts on each window a test waits for; a dialog that no test waits for is closed and fails the test.</summary>
    static void Watch(object sender, EventArgs e)
    {
        foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
        {
            if (!f.Visible || f is FormMeasure || Acting.Contains(f)) continue;
            var wait = Pending.FirstOrDefault(p => p.Title == f.Text);
            if (wait.Act == null && !f.Modal) continue;
            FieldInfo field = f.GetType().GetField("msgbox_text", Any);   // Mono's message box
            string text = field != null ? (string)field.GetValue(f) : string.Join("\n", f.Controls.Cast<Control>().Select(c => c.Text));
            if (wait.Act == null)
            {
                Unexpected = Unexpected ?? "A window that no test answers: " + f.Text + ": " + text;
                f.Close();
                return;
            }
            Pending.Remove(wait);
            wait.Seen.Add(text);
            Acting.Add(f);
            // Mono runs no tick of a timer while its last tick runs, and the act may open dialogs.
            f.BeginInvoke((Action)(() => { try { wait.Act(f); } finally { Acting.Remove(f); } }));
            return;
        }
    }

    /// <summary>The measurement has ended and the main window takes input again.</summary>
    public static bool Ended(FormMeasure form) => !Get<bool>(form, "flg_Measure") && form.Enabled;

    /// <summary>Clicks Start and waits until the measurement has run and ended.</summary>
    public static void Measure(FormMeasure form)
    {
        Get<Button>(form, "btn_StartStop").PerformClick();
        Assert.True(WaitFor(() => Get<bool>(form, "flg_Measure")));
        Assert.True(WaitFor(() => Ended(form)));
    }

    /// <summary>Types a path into the file dialog with the given title and confirms it.</summary>
    public static List<string> ChooseFile(string title, string path)
    {
        return When(title, f =>
        {
            object dialog = Get<object>(f, "owner");
            Get<ComboBox>(dialog, "fileNameComboBox").Text = path;
            Get<Button>(dialog, "openSaveButton").PerformClick();
        });
    }

    /// <summary>The main window over LAN, pointed at the device stand-in on this machine.</summary>
    public static FormMeasure StartLan(int port)
    {
        return Start(false, () =>
        {
            DataConfig.flg_ComSet = false;
            DataConfig.DC_LAN_IpAddress = "127.0.0.1";
            DataConfig.DC_LAN_Port = port.ToString();
        });
    }

    /// <summary>The main window over USB, the device stand-in on a pseudo-terminal named like a USB serial port.</summary>
    public static FormMeasure StartUsb(int port, out Process cable)
    {
        string link = "/dev/ttyUSB" + (40 + port % 50);
        cable = Process.Start(new ProcessStartInfo("socat", "pty,link=" + link + ",raw,echo=0 tcp:127.0.0.1:" + port) { UseShellExecute = false });
        Assert.True(WaitFor(() => File.Exists(link), 5000));
        DataConfig.DC_USB_Port = "";
        return Start(false, () => DataConfig.flg_ComSet = true);
    }

    public static FormMeasure Start(bool demo, Action settings = null)
    {
        // Every form test starts with no saved settings (test.runsettings gives the host its own home).
        Assert.Equal("/tmp/anemo-test-home", Environment.GetEnvironmentVariable("HOME"));
        Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree("Software\\MultiChannelAnemomasterPRO", false);
        DataConfig.dc_SamplingInterval = 0.1m;
        DataConfig.dc_SamplingNumber = 1;
        DataConfig.dc_WindSpeedUnit = DataConfig.dc_TempratureUnit = 0;
        DataConfig.flg_ComSet = true;
        var form = new FormMeasure();
        DataConfig.flg_DemoMode = demo;
        settings?.Invoke();
        form.Show();
        return form;
    }

    public static void Stop(FormMeasure form)
    {
        form.Close();
        form.Dispose();
        DataConfig.flg_DemoMode = false;
        DataConfig.flg_Connection = false;
    }
}
