/*
 * Exercises the main measurement window in demo mode, where the readings come from the form's
 * private rand field. Each test starts a session with Ui.Start and waits for flg_Connection. It
 * then drives buttons, timer handlers and private methods by name, and reads private fields to
 * check the state, stopping the form in finally. Some tests replace private fields such as rand or
 * TaskExitFlg, or change shared DataConfig settings, and put those settings back afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MultiChannelAnemomaster;
using MultiChannelAnemomaster.Properties;
using Xunit;

public class FormMeasureTests
{
    [Fact]
    public void DemoStartConnectsAndListsHubs() => Ui.Run(() =>
    {
        var form = Ui.Start(demo: true);
        try
        {
            Assert.True(Ui.WaitFor(() => DataConfig.flg_Connection));
            var hubs = Ui.Get<ComboBox>(form, "cmb_SelectionHUB");
            // After a demo connect, the hub list must be enabled on HUB 01, every channel button
            // and Start/Stop must be enabled, the number view must be on and the range setup
            // button hidden.
            Assert.True(hubs.Enabled);
            Assert.Equal("HUB 01", hubs.Text);
            var buttons = Ui.Get<Button[]>(form, "btn_Chxx");
            Assert.All(buttons, b => Assert.True(b.Enabled));
            Assert.True(Ui.Get<Button>(form, "btn_StartStop").Enabled);
            Assert.True(Ui.Get<ToolStripMenuItem>(form, "tsm_NumberView").Checked);
            Assert.False(Ui.Get<ToolStripMenuItem>(form, "tsm_GraphView").Checked);
            Assert.False(Ui.Get<Button>(form, "btn_RangeSetup").Visible);
        }
        finally { Ui.Stop(form); }
    });

    [Fact]
    public void DemoMeasurementShowsValues() => Ui.Run(() =>
    {
        var form = Ui.Start(demo: true);
        try
        {
            Assert.True(Ui.WaitFor(() => DataConfig.flg_Connection));
            // The start-check question is answered No if it is asked, and the empty list
            // afterwards shows it never appears.
            var asked = Ui.Answer(Resources.MSG_START_CHECK_TITLE, DialogResult.No);
            Ui.Measure(form);
            Assert.Empty(asked);
            var grids = Ui.Get<DataGridView[]>(form, "dataGridView");
            // The value cell fills after the measurement call, so the test waits for text before
            // parsing it.
            Assert.True(Ui.WaitFor(() => !string.IsNullOrEmpty(grids[0].Rows[0].Cells[1].Value as string)));
            Assert.True(double.Parse((string)grids[0].Rows[0].Cells[1].Value) > 0);
        }
        finally { Ui.Stop(form); }
    });

    [Fact]
    public void StopQuestionClosesWhenTheMeasurementEndsByItself() => Ui.Run(() =>
    {
        var form = Ui.Start(demo: true);
        try
        {
            Assert.True(Ui.WaitFor(() => DataConfig.flg_Connection));
            // 0.5 s × 3 samples lets the run end by itself after about 1.5 s.
            DataConfig.dc_SamplingInterval = 0.5m;
            DataConfig.dc_SamplingNumber = 3;
            var startStop = Ui.Get<Button>(form, "btn_StartStop");
            startStop.PerformClick();
            // The second click must come only once the measurement is running and the button is
            // enabled again.
            Assert.True(Ui.WaitFor(() => Ui.Get<bool>(form, "flg_Measure") && startStop.Enabled));
            bool closedAtEnd = false;
            var asked = Ui.When(Resources.MSG_MEASURE_END_QUESTION_TITLE, q =>
            {
                // Left unanswered until the measurement has ended by itself.
                closedAtEnd = Ui.WaitFor(() => Ui.Ended(form)) && !q.Visible;
                if (q.Visible) q.Close();
            });
            // This click opens the end question, and the callback above leaves it open until the
            // run stops on its own.
            startStop.PerformClick();
            Assert.Single(asked);
            Assert.True(closedAtEnd);
        }
        finally { Ui.Stop(form); }
    });

    /// <summary>Demo readings whose humidity is always 200.0 %, out of range.</summary>
    sealed class NoHumidity : Random
    {
        /// <summary>
        /// Counts calls so that every third one returns 2000: calls 0 and 1 give min + 1, call 2
        /// gives 2000, and call 3 gives min + 1 again.
        /// </summary>
        int n;
        public override int Next(int min, int max) => n++ % 3 == 2 ? 2000 : min + 1;
    }

    [Fact]
    public void AveragingGoesOnForAQuantityWithNoValidReading() => Ui.Run(() =>
    {
        var form = Ui.Start(demo: true);
        try
        {
            Assert.True(Ui.WaitFor(() => DataConfig.flg_Connection));
            // The random source is replaced, so every reading carries the invalid humidity
            // described above.
            Ui.Set(form, "rand", new NoHumidity());
            // Averaging over 3 readings is switched on. Even though no humidity is valid, each of
            // the 3 samples must still be stored, and the first one as 65534.
            DataConfig.dc_flg_AverageMode = 1;
            DataConfig.dc_AverageMode = 3;
            DataConfig.dc_SamplingNumber = 3;
            Ui.Measure(form);
            Assert.Equal(3, Ui.Get<List<float>[,]>(form, "pointHDataList")[0, 0].Count);
            Assert.Equal(65534, Ui.Get<List<float>[,]>(form, "pointHDataList")[0, 0][0]);
        }
        finally { DataConfig.dc_flg_AverageMode = 0; DataConfig.dc_AverageMode = 1; Ui.Stop(form); }
    });

    [Fact]
    public void StatisticsAndAutoRangeLeaveOutWhatIsNoReading() => Ui.Run(() =>
    {
        var form = Ui.Start(demo: true);
        try
        {
            Assert.True(Ui.WaitFor(() => DataConfig.flg_Connection));
            // Equal readings have no spread, though rounding makes the variance a little below 0.
            Ui.Get<List<double>[,]>(form, "CalcuVList")[0, 0].AddRange(new[] { 0.1, 0.1, 0.1 });
            Ui.Call(form, "VelocityStatCalcu", 0, 0);
            // The first deviation entry must come out as exactly 0.
            Assert.Equal(0, Ui.Get<double[,][]>(form, "Dev")[0, 0][0]);

            var speeds = Ui.Get<List<float>[,]>(form, "pointVDataList")[0, 0];
            // Range fills the speed list of hub 1, channel 1 and returns the first entry of YRange
            // that GetYRange computes, with speed range index 0.
            float Range(params float[] readings)
            {
                DataConfig.dc_SelectionIndexV = 0;
                speeds.Clear();
                speeds.AddRange(readings);
                Ui.Call(form, "GetYRange");
                return Ui.Get<float[]>(form, "YRange")[0];
            }
            // A 65535 entry must leave the range exactly as it is for the single reading 5.
            Assert.Equal(Range(5), Range(5, 65535));
        }
        finally { DataConfig.dc_SelectionIndexV = 0; Ui.Stop(form); }
    });

    [Fact]
    public void NothingSelectedOrLeftToFetchIsNoError() => Ui.Run(() =>
    {
        var form = Ui.Start(demo: true);
        try
        {
            Assert.True(Ui.WaitFor(() => DataConfig.flg_Connection));
            // Deselecting every channel and then toggling the temperature box must not throw.
            Ui.Call(form, "Btn_NonSelected_Click", null, null);
            var t = Ui.Get<CheckBox>(form, "ckb_T");
            t.Checked = !t.Checked;

            // With TaskExitFlg set, LackOfMeasureDataGet must return without error.
            Ui.Set(form, "TaskExitFlg", true);
            Ui.Call(form, "LackOfMeasureDataGet");
        }
        finally { Ui.Set(form, "TaskExitFlg", false); Ui.Stop(form); }
    });

    [Fact]
    public void EnlargingTheWindowScalesTheGraphFrameFromItsOwnSize() => Ui.Run(() =>
    {
        var form = Ui.Start(demo: true);
        try
        {
            Assert.True(Ui.WaitFor(() => DataConfig.flg_Connection));
            // The window opens at 1002 × 600.
            Assert.Equal(new Size(1002, 600), form.Size);
            var operation = Ui.Get<GroupBox>(form, "gpb_Operation");
            int width = operation.Width;
            // Widening via 1202 to 1503 gives 1.5 times the start width. The operation group and
            // the frame's right edge, 586 × 1.5 = 879, must scale by that factor, while Y stays at
            // 338 because the height is unchanged.
            form.Size = new Size(1202, 600);
            form.Size = new Size(1503, 600);
            Assert.Equal((int)(width * 1.5f), operation.Width);
            Assert.Equal(586 * 1.5f, Ui.Get<float>(form, "frameRightBottomX"), 2);
            Assert.Equal(338f, Ui.Get<float>(form, "frameRightBottomY"), 2);
            // Back at 1002 wide, the frame edge is 586 again and the group regains its exact start
            // width.
            form.Size = new Size(1002, 600);
            Assert.Equal(586f, Ui.Get<float>(form, "frameRightBottomX"), 2);
            Assert.Equal(width, operation.Width);
        }
        finally { Ui.Stop(form); }
    });
}
