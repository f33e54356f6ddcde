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
            var asked = Ui.Answer(Resources.MSG_START_CHECK_TITLE, DialogResult.No);
            Ui.Measure(form);
            Assert.Empty(asked);
            var grids = Ui.Get<DataGridView[]>(form, "dataGridView");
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
            DataConfig.dc_SamplingInterval = 0.5m;
            DataConfig.dc_SamplingNumber = 3;
            var startStop = Ui.Get<Button>(form, "btn_StartStop");
            startStop.PerformClick();
            Assert.True(Ui.WaitFor(() => Ui.Get<bool>(form, "flg_Measure") && startStop.Enabled));
            bool closedAtEnd = false;
            var asked = Ui.When(Resources.MSG_MEASURE_END_QUESTION_TITLE, q =>
            {
                // Left unanswered until the measurement has ended by itself.
                closedAtEnd = Ui.WaitFor(() => Ui.Ended(form)) && !q.Visible;
                if (q.Visible) q.Close();
            });
            startStop.PerformClick();
            Assert.Single(asked);
            Assert.True(closedAtEnd);
        }
        finally { Ui.Stop(form); }
    });
}
