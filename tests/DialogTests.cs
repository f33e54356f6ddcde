using System;
using System.Linq;
using System.Windows.Forms;
using DeviceStandIn;
using MultiChannelAnemomaster;
using MultiChannelAnemomaster.Properties;
using Xunit;

public class DialogTests
{
    /// <summary>
    /// Show raises the form's Load event, and DoEvents then handles the queued window messages, so
    /// the dialog's fields are filled before the test reads or changes them.
    /// </summary>
    static T Show<T>(T form) where T : Form { form.Show(); Application.DoEvents(); return form; }

    [Fact]
    public void MeasureSetupRecomputesSavesAndRejects() => Ui.Run(() =>
    {
        var f = Show(new FormMeasureSetup());
        Ui.Get<TextBox>(f, "txb_SamplingInterval").Text = "0.25";
        Ui.Get<TextBox>(f, "txb_SamplingNum").Text = "40";
        // Leaving the count box makes the dialog recompute. With interval 0.25 and count 40, the
        // test expects the interval to become 0.2 and the time to show 0.2 × 40 = 8.0.
        Ui.Call(f, "txb_SamplingNum_Leave", f, EventArgs.Empty);
        Assert.Equal("0.2", Ui.Get<TextBox>(f, "txb_SamplingInterval").Text);
        Assert.Equal(8.0m, decimal.Parse(Ui.Get<TextBox>(f, "txb_SamplingTime").Text));
        // Save copies the choices into DataConfig, and the FPM and F buttons are each expected to
        // store unit index 1.
        Ui.Get<RadioButton>(f, "rbtn_WindUnitFPM").Checked = true;
        Ui.Get<RadioButton>(f, "rbtn_TempUnitF").Checked = true;
        Ui.Get<Button>(f, "btn_Save").PerformClick();
        Assert.Equal(40, DataConfig.dc_SamplingNumber);
        Assert.Equal(8.0m, DataConfig.dc_SamplingTime);
        Assert.Equal(1, DataConfig.dc_WindSpeedUnit);
        Assert.Equal(1, DataConfig.dc_TempratureUnit);

        // Both answers are registered before the second dialog opens, so any error or save
        // question it raises is answered OK and its text goes into the returned list instead of
        // blocking the test.
        var errors = Ui.Answer(Resources.MSG_ERROR_TITLE, DialogResult.OK);
        var unsaved = Ui.Answer(Resources.MSG_SAVE_TITLE, DialogResult.OK);
        f = Show(new FormMeasureSetup());
        // An empty count must be refused with MSG_DIFFERENT_VALUE, and DataConfig keeps the 40
        // saved earlier.
        Ui.Get<TextBox>(f, "txb_SamplingNum").Text = "";
        Ui.Get<Button>(f, "btn_Save").PerformClick();
        Assert.Equal(new[] { Resources.MSG_DIFFERENT_VALUE }, errors);
        Assert.Equal(40, DataConfig.dc_SamplingNumber);
        // Closing after the refused save still leaves unsaved input, so exactly one save question
        // is expected.
        Ui.Get<Button>(f, "btn_Close").PerformClick();
        Assert.Single(unsaved);
        // The units are set back to 0 so the tests that follow start from the same shared state.
        DataConfig.dc_WindSpeedUnit = DataConfig.dc_TempratureUnit = 0;
    });

    [Fact]
    public void SettingsAreWrittenAtExitAndReadAtStart() => Ui.Run(() =>
    {
        // This first demo session is opened and stopped only so that the program writes its
        // settings on exit.
        var form = Ui.Start(demo: true);
        Assert.True(Ui.WaitFor(() => DataConfig.flg_Connection));
        DataConfig.dc_SamplingNumber = 3;
        DataConfig.dc_WindSpeedUnit = 1;
        DataConfig.DC_LAN_IpAddress = "127.0.0.1";
        Ui.Stop(form);
        // The in-memory values are overwritten after Stop, so the asserts below pass only if the
        // new FormMeasure reads them back from the stored settings.
        DataConfig.dc_SamplingNumber = 1;
        DataConfig.dc_WindSpeedUnit = 0;
        DataConfig.DC_LAN_IpAddress = "";

        form = new FormMeasure();
        try
        {
            // The settings are checked before Show, so the constructor itself must load them, demo
            // mode included.
            Assert.Equal(3, DataConfig.dc_SamplingNumber);
            Assert.Equal(1, DataConfig.dc_WindSpeedUnit);
            Assert.Equal("127.0.0.1", DataConfig.DC_LAN_IpAddress);
            Assert.True(DataConfig.flg_DemoMode);
            form.Show();
            Assert.True(Ui.WaitFor(() => DataConfig.flg_Connection));
            var number = Ui.Get<ToolStripMenuItem>(form, "tsm_NumberView");
            // Switching to the number view fills the grids. With wind unit 1 restored, the unit
            // column of the first row must show Resources.VUnit2.
            Ui.Call(form, "TsmViewClick", number, EventArgs.Empty);
            var grids = Ui.Get<DataGridView[]>(form, "dataGridView");
            Assert.True(Ui.WaitFor(() => grids[0] != null && grids[0].Rows.Count > 0));
            Assert.Equal(Resources.VUnit2, grids[0].Rows[0].Cells[2].Value);
        }
        finally { Ui.Stop(form); DataConfig.dc_WindSpeedUnit = 0; }
    });

    [Fact]
    public void RangeSetupClampsAndSaves() => Ui.Run(() =>
    {
        var f = Show(new FormRangeSetup());
        var points = Ui.Get<ComboBox>(f, "cmb_Xaxis");
        // Typing 2 points and leaving the box must raise the value to 5.
        points.Text = "2";
        Ui.Call(f, "cmb_Xaxis_Leave", f, EventArgs.Empty);
        Assert.Equal("5", points.Text);
        Ui.Get<RadioButton>(f, "rbtn_Manual").Checked = true;
        Ui.Get<ComboBox>(f, "cmb_V").SelectedIndex = 2;
        // 120 is typed without a Leave event, so Save itself must read the box. Manual mode and
        // speed range index 2 are expected as dc_AutoManual 1 and dc_SelectionIndexV 2.
        points.Text = "120";
        Ui.Get<Button>(f, "btn_Save").PerformClick();
        Assert.Equal(120, DataConfig.GRAPHXMAXI);
        Assert.Equal(1, DataConfig.dc_AutoManual);
        Assert.Equal(2, DataConfig.dc_SelectionIndexV);
        // The shared range settings are set back so later tests see the same range setup.
        DataConfig.GRAPHXMAXI = 60;
        DataConfig.dc_AutoManual = DataConfig.dc_SelectionIndexV = 0;
    });

    [Fact]
    public void CommunicationSetupTakesAddressAndCancelKeepsIt() => Ui.Run(() =>
    {
        // flg_ComSet is raised first so the test can see OK clear it.
        DataConfig.flg_ComSet = true;
        var f = Show(new FormCommnucation());
        Ui.Get<RadioButton>(f, "rbtn_Ethernet").Checked = true;
        var boxes = new[] { 1, 2, 3, 4 }.Select(i => Ui.Get<TextBox>(f, "txb_IPAddress" + i)).ToArray();
        var letter = new KeyPressEventArgs('a');
        // Number_KeyPress marks a letter as handled, so letters never reach the address boxes.
        Ui.Call(f, "Number_KeyPress", boxes[0], letter);
        Assert.True(letter.Handled);
        boxes[0].Text = "300";
        // Leaving an octet box with 300 caps it at 255.
        Ui.Call(f, "Address_Leave", boxes[0], EventArgs.Empty);
        Assert.Equal("255", boxes[0].Text);
        // OK is expected to join the four boxes with dots into DC_LAN_IpAddress and to clear
        // flg_ComSet.
        boxes[0].Text = "127"; boxes[1].Text = "0"; boxes[2].Text = "0"; boxes[3].Text = "1";
        Ui.Get<Button>(f, "btn_OK").PerformClick();
        f.Dispose();   // OK disables the form before Close, which Mono ignores for a form not shown modally
        Assert.False(DataConfig.flg_ComSet);
        Assert.Equal("127.0.0.1", DataConfig.DC_LAN_IpAddress);

        // A new dialog reloads the stored address into its boxes. Choosing WiFi and then
        // cancelling must still leave flg_ComSet false.
        f = Show(new FormCommnucation());
        Assert.Equal("127", Ui.Get<TextBox>(f, "txb_IPAddress1").Text);
        Ui.Get<RadioButton>(f, "rbtn_WiFi").Checked = true;
        Ui.Get<Button>(f, "btn_Cancel").PerformClick();
        Assert.False(DataConfig.flg_ComSet);
    });

    [Fact]
    public void AnalogSetupNeedsAnAnalogUnit() => Ui.Run(() =>
    {
        // This FormMeasure is never shown or connected, so asking for analog setup must give only
        // the no-analog-unit message under the not-connected title.
        var said = Ui.Answer(Resources.MSG_NON_CONNECT_TITLE, DialogResult.OK);
        var form = new FormMeasure();
        Ui.Call(form, "Tsm_AnalogSetup_Click", null, null);
        Assert.Equal(new[] { Resources.MSG_NON_CONNECT_ANALOG }, said);
        form.Dispose();
    });

    [Fact]
    public void AnalogSetupIsSentWithTheNextMeasurement() => Ui.Run(() =>
    {
        var device = new Device();
        var form = Ui.StartLan(device.Start(0));
        try
        {
            Assert.True(Ui.WaitFor(() => DataConfig.flg_Connection, 30000));
            // Closing without Save keeps every setting, the analog output flag too.
            var asked = Ui.Answer(Resources.MSG_SAVE_TITLE, DialogResult.OK);
            string serial = null;
            // The callback runs when the dialog with this title is opened by
            // Tsm_AnalogSetup_Click. It ticks channel 1 and then closes without saving.
            var discarded = Ui.When("アナログ出力設定", f =>
            {
                serial = Ui.Get<Label>(f, "SerialNolabel").Text;
                Ui.Get<CheckBox[]>(f, "ckb_CH")[0].Checked = true;
                Ui.Get<Button>(f, "btn_Close").PerformClick();
            });
            Ui.Call(form, "Tsm_AnalogSetup_Click", null, null);
            Assert.Single(discarded);
            Assert.Single(asked);
            // The dialog's serial label must show the first analog unit that FormMeasure read from
            // the device.
            Assert.Equal(Ui.Get<DataConfig.Dc_Conn[]>(form, "AUnit_Type")[0].SerialNo, serial);
            // Nothing was saved, so the analog output flag of unit 1 stays false.
            Assert.False(DataConfig.dc_AnaFlg[0]);

            // This time the choices are saved: channel 1 ticked and selection index 0 are expected
            // in dc_Checked[0,0] and dc_ANA_IV[0,0].
            var opened = Ui.When("アナログ出力設定", f =>
            {
                Ui.Get<CheckBox[]>(f, "ckb_CH")[0].Checked = true;
                Ui.Get<ComboBox[]>(f, "cmb_IV")[0].SelectedIndex = 0;
                Ui.Get<Button>(f, "btn_Save").PerformClick();
            });
            Ui.Call(form, "Tsm_AnalogSetup_Click", null, null);
            Assert.Single(opened);
            Assert.True(DataConfig.dc_Checked[0, 0]);
            Assert.Equal(0, DataConfig.dc_ANA_IV[0, 0]);

            // Three samples keep the run short. The saved analog setup must reach the device, so
            // the command bytes 0x50 and 0x30 must be among those it recorded.
            DataConfig.dc_SamplingNumber = 3;
            Ui.Measure(form);
            // Commands is read under its own lock so the check cannot overlap with the device side
            // adding to it.
            lock (device.Commands)
            {
                Assert.Contains((byte)0x50, device.Commands);
                Assert.Contains((byte)0x30, device.Commands);
            }
        }
        finally
        {
            Ui.Stop(form); device.Stop();
            // Fresh arrays of the same sizes clear the analog setup for later tests.
            DataConfig.dc_Checked = new bool[12, 12];
            DataConfig.dc_ANA_IV = new int[12, 12];
            DataConfig.dc_AnaFlg = new bool[12];
        }
    });

    [Fact]
    public void SetupAndStateDialogsFollowTheListedHubNumbers() => Ui.Run(() =>
    {
        // Hub 1 is absent (ID 99); hub 2 has probes on channels 1 to 11.
        var hubs = Enumerable.Range(0, 12).Select(i => new DataConfig.Dc_Conn { ID = i == 1 ? 4 : 99, SerialNo = "S" + i }).ToArray();
        // Only the first analog unit is listed, with ID 5; every other unit carries 99.
        var analog = Enumerable.Range(0, 12).Select(i => new DataConfig.Dc_Conn { ID = i == 0 ? 5 : 99, SerialNo = "A" + i }).ToArray();
        // Every probe's Connection is 0 except hub index 1, channel index 11, which is 2.
        var probes = Enumerable.Range(0, 12).Select(i => new DataConfig.Dc_Probe
        {
            ID = new int[12],
            Connection = Enumerable.Range(0, 12).Select(ch => i == 1 && ch == 11 ? 2 : 0).ToArray(),
            SerialNo = Enumerable.Repeat(i.ToString(), 12).ToArray(),
            ModelName = Enumerable.Repeat("M" + i, 12).ToArray(),
            Type = Enumerable.Repeat("VTH", 12).ToArray(),
        }).ToArray();

        // The state dialog opens on the only listed hub, index 1, so S1 shows. The channel 1 label
        // pads probe serial "1" to seven digits and follows it with the model name.
        var state = Show(new FormConnection { HUnit_Value = hubs, Probe_Value = probes });
        Assert.Equal("S1", Ui.Get<Label>(state, "SerialNolabel").Text);
        Assert.Equal("0000001 M1", Ui.Get<Label>(state, "lbl_Ch01_Btn").Text);
        state.Close();
        // When every hub has ID 99, the hub list stays empty.
        state = Show(new FormConnection { HUnit_Value = hubs.Select(h => new DataConfig.Dc_Conn { ID = 99 }).ToArray(), Probe_Value = probes });
        Assert.Empty(Ui.Get<ComboBox>(state, "cmb_SelectionHUB").Items);
        state.Close();

        DataConfig.dc_HUBNum[0, 0] = 1;   // hub 2
        DataConfig.dc_HUBNum[0, 1] = 5;   // a hub no longer listed
        // Any save question raised while the setup dialog runs is answered OK.
        Ui.Answer(Resources.MSG_SAVE_TITLE, DialogResult.OK);
        var setup = Show(new FormAnalogSetup { HUnit_Value = hubs, AUnit_Value = analog, Probe_Value = probes });
        try
        {
            var hubNum = Ui.Get<ComboBox[]>(setup, "cmb_HUBNum");
            // Stored index 1 selects "HUB 02", and with channel 12 marked 2 that hub offers 11
            // channel choices. The unlisted hub 5 in the second row selects nothing, so its index
            // is -1.
            Assert.Equal("HUB 02", hubNum[0].SelectedItem);
            Assert.Equal(11, Ui.Get<ComboBox[]>(setup, "cmb_ChaNum")[0].Items.Count);
            Assert.Equal(-1, hubNum[1].SelectedIndex);
            // The serial label shows the first listed analog unit, A0.
            Assert.Equal("A0", Ui.Get<Label>(setup, "SerialNolabel").Text);
        }
        finally { setup.Close(); DataConfig.dc_HUBNum = new int[12, 12]; }
    });

    [Fact]
    public void ConnectionStateShowsProbesAndDetails() => Ui.Run(() =>
    {
        var device = new Device();
        var form = Ui.StartLan(device.Start(0));
        try
        {
            Assert.True(Ui.WaitFor(() => DataConfig.flg_Connection, 30000));
            string detail = null;
            // This is registered before the state dialog opens, so the probe detail window that
            // LabelClick opens from inside it is caught too. The second row of its list must name
            // the channel.
            var details = Ui.When("プローブ詳細", d =>
            {
                detail = d.Controls.OfType<ListView>().Single().Items[1].SubItems[1].Text;
                d.Close();
            });
            string state = null, probe = null;
            // The callback reads hub 1's state label and the channel 3 label, then clicks that
            // label to open the detail window.
            var opened = Ui.When("接続状態", f =>
            {
                state = Ui.Get<Label>(f, "lbl_01State").Text;
                var label = Ui.Get<Label>(f, "lbl_Ch03_Btn");
                probe = label.Text;
                Ui.Call(f, "LabelClick", label, EventArgs.Empty);
                f.Close();
            });
            Ui.Call(form, "TsmConnectionClick", null, null);
            Assert.Single(opened);
            Assert.Equal("OK", state);
            // Trim removes any spaces around the label text before it is compared.
            Assert.Equal("0000103 AP-VTH03", probe.Trim());
            Assert.Single(details);
            Assert.Equal("Ch 03", detail);

            // The info dialog is built directly from the unit and probe arrays FormMeasure read
            // over LAN. Its text lists each hub and each analog unit on its own line ending in
            // CRLF.
            var info = Show(new FormConnectionInfo
            {
                HUnit_Value = Ui.Get<DataConfig.Dc_Conn[]>(form, "HUnit_Type"),
                AUnit_Value = Ui.Get<DataConfig.Dc_Conn[]>(form, "AUnit_Type"),
                Probe_Value = Ui.Get<DataConfig.Dc_Probe[]>(form, "Probe_Type"),
            });
            Assert.Equal("ハブユニット1\r\nハブユニット2\r\nアナログユニット1\r\n", Ui.Get<TextBox>(info, "txb_Info").Text);
            info.Close();
        }
        finally { Ui.Stop(form); device.Stop(); }
    });

    [Fact]
    public void VersionShowsAssemblyAttributes() => Ui.Run(() =>
    {
        var f = Show(new FormVersionCheck());
        Assert.StartsWith("Ver.1.0.1.0", Ui.Get<Label>(f, "labelVersion").Text);
        Assert.StartsWith("Copyright", Ui.Get<Label>(f, "labelCopyright").Text);
        Assert.Equal(Resources.AppTitle, Ui.Get<Label>(f, "labelProductName").Text);
        f.Close();
    });
}
