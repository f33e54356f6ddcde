using System.Linq;
using System.Windows.Forms;
using DeviceStandIn;
using MultiChannelAnemomaster;
using MultiChannelAnemomaster.Properties;
using Xunit;

public class LanTests
{
    [Fact]
    public void ConnectReadsUnitsAndProbes() => Ui.Run(() =>
    {
        var device = new Device();
        var form = Ui.StartLan(device.Start(0));
        try
        {
            Assert.True(Ui.WaitFor(() => DataConfig.flg_Connection, 30000));
            var hubs = Ui.Get<ComboBox>(form, "cmb_SelectionHUB");
            Assert.Equal(new[] { "HUB 01", "HUB 02" }, hubs.Items.Cast<string>());
            var probes = Ui.Get<DataConfig.Dc_Probe[]>(form, "Probe_Type");
            // ModelName is padded, so it is trimmed before the check. VR_U of the first probe on
            // hub 1 is expected to be 50.
            Assert.Equal("AP-VTH03", probes[1].ModelName[2].Trim());
            Assert.Equal(50, probes[0].VR_U[0]);
        }
        finally { Ui.Stop(form); device.Stop(); }
    });

    [Fact]
    public void MeasureShowsValuesAndStopEndsIt() => Ui.Run(() =>
    {
        var device = new Device();
        var form = Ui.StartLan(device.Start(0));
        try
        {
            Assert.True(Ui.WaitFor(() => DataConfig.flg_Connection, 30000));
            // 1000 samples keep the run going until Stop is pressed.
            DataConfig.dc_SamplingNumber = 1000;
            var asked = Ui.Answer(Resources.MSG_MEASURE_END_QUESTION_TITLE, DialogResult.OK);
            var startStop = Ui.Get<Button>(form, "btn_StartStop");
            startStop.PerformClick();
            // The wait cursor marks that the measurement has begun connecting, and a second click
            // during it must be ignored.
            Assert.True(Ui.WaitFor(() => form.Cursor == Cursors.WaitCursor));
            startStop.PerformClick();   // a second click while it connects does nothing
            var counts = Ui.Get<int[]>(form, "RecvCount");
            // At least 5 replies must be counted for each of the two hubs before stopping.
            Assert.True(Ui.WaitFor(() => counts[0] >= 5 && counts[1] >= 5));
            startStop.PerformClick();
            Assert.True(Ui.WaitFor(() => Ui.Ended(form) && startStop.Text == Resources.MEASURE_START));
            Assert.Single(asked);

            int samples = counts[0];
            // After a 1000 ms pause, hub 1's count must not have grown, so polling has stopped.
            Ui.WaitFor(() => false, 1000);
            Assert.Equal(samples, counts[0]);
            var grids = Ui.Get<DataGridView[]>(form, "dataGridView");
            double v = double.Parse((string)grids[0].Rows[0].Cells[1].Value);
            Assert.InRange(v, 0.5, 15);
            // The device must have received command byte 0x5B. Commands is read under its lock.
            lock (device.Commands) Assert.Contains((byte)0x5B, device.Commands);
        }
        finally { Ui.Stop(form); device.Stop(); }
    });

    [Fact]
    public void NoDeviceShowsCouldNotConnect() => Ui.Run(() =>
    {
        var device = new Device();
        // Stopping the device right after it starts leaves a port where nothing listens.
        int port = device.Start(0);
        device.Stop();
        var shown = Ui.Answer(Resources.AppTitle, DialogResult.OK);
        var form = Ui.StartLan(port);
        try
        {
            // The failure message carries AppTitle as its title, and its text must mention LAN.
            // The form must end up with the default cursor and Start/Stop disabled.
            Assert.True(Ui.WaitFor(() => shown.Count > 0 && form.Cursor == Cursors.Default, 30000));
            Assert.Contains("LAN", shown[0]);
            Assert.False(DataConfig.flg_Connection);
            Assert.False(Ui.Get<Button>(form, "btn_StartStop").Enabled);
        }
        finally { Ui.Stop(form); }
    });
}
