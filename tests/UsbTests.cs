using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DeviceStandIn;
using MultiChannelAnemomaster;
using MultiChannelAnemomaster.Properties;
using Xunit;

public class UsbTests
{
    [Fact]
    public void ConnectMeasureAndStopOverUsb() => Ui.Run(() =>
    {
        var device = new Device();
        var form = Ui.StartUsb(device.Start(0), out Process cable);
        try
        {
            Assert.True(Ui.WaitFor(() => DataConfig.flg_Connection));
            // The program must have chosen a /dev/ttyUSB port by itself.
            Assert.StartsWith("/dev/ttyUSB", DataConfig.DC_USB_Port);
            Assert.Equal(new[] { "HUB 01", "HUB 02" }, Ui.Get<ComboBox>(form, "cmb_SelectionHUB").Items.Cast<string>());

            DataConfig.dc_SamplingNumber = 1000;
            var startStop = Ui.Get<Button>(form, "btn_StartStop");
            startStop.PerformClick();
            var counts = Ui.Get<int[]>(form, "RecvCount");
            // 1000 samples keep the run going, and at least 3 replies per hub are counted before
            // stopping.
            Assert.True(Ui.WaitFor(() => counts[0] >= 3 && counts[1] >= 3));
            // The end question is answered OK only from this point on, so exactly one is expected
            // after the stop click.
            var asked = Ui.Answer(Resources.MSG_MEASURE_END_QUESTION_TITLE, DialogResult.OK);
            startStop.PerformClick();
            Assert.True(Ui.WaitFor(() => Ui.Ended(form)));
            Assert.Single(asked);
            double v = double.Parse((string)Ui.Get<DataGridView[]>(form, "dataGridView")[0].Rows[0].Cells[1].Value);
            Assert.InRange(v, 0.5, 15);
        }
        finally { Unplug(form, device, cable); }
    });

    static void Unplug(FormMeasure form, Device device, Process cable)
    {
        Ui.Stop(form); device.Stop();
        cable.Kill(); cable.WaitForExit();
        // The second comma-separated field of the cable's arguments is "link=" followed by the
        // path that is deleted here.
        File.Delete(cable.StartInfo.Arguments.Split(',')[1].Substring("link=".Length));
    }

    [Fact]
    public void WirelessCheckAfterKeepAliveListsAnAddedHub() => Ui.Run(() =>
    {
        var device = new Device(wireless: true);
        var form = Ui.StartUsb(device.Start(0), out Process cable);
        try
        {
            Assert.True(Ui.WaitFor(() => DataConfig.flg_Connection));
            var hubs = Ui.Get<ComboBox>(form, "cmb_SelectionHUB");
            Assert.Equal(2, hubs.Items.Count);
            // A keep-alive tick runs first, and then a third hub appears on the device.
            Ui.Call(form, "upKeepTimer_Tick", null, EventArgs.Empty);
            device.AddHub();
            // CheckEventProcessor must raise ConCheckFlg at once. The flag drops when the check
            // ends, and by then the hub list must hold 3 entries.
            Ui.Call(form, "CheckEventProcessor", null, EventArgs.Empty);
            Assert.True(Ui.Get<bool>(form, "ConCheckFlg"));
            Assert.True(Ui.WaitFor(() => !Ui.Get<bool>(form, "ConCheckFlg")));
            Assert.Equal(3, hubs.Items.Count);
        }
        finally { Unplug(form, device, cable); }
    });

    [Fact]
    public void NoPortAnswersSaysUsb() => Ui.Run(() =>
    {
        var shown = Ui.Answer(Resources.AppTitle, DialogResult.OK);
        // Not demo mode, and the passed action sets flg_ComSet. With no port answering, the
        // message shown must mention USB.
        var form = Ui.Start(false, () => DataConfig.flg_ComSet = true);
        try
        {
            Assert.True(Ui.WaitFor(() => shown.Count > 0 && form.Cursor == Cursors.Default));
            Assert.Contains("USB", shown[0]);
            Assert.False(DataConfig.flg_Connection);
        }
        finally { Ui.Stop(form); }
    });
}
