using System.Windows.Forms;
using MultiChannelAnemomaster;
using MultiChannelAnemomaster.Properties;
using Xunit;

public class FormMeasureTests
{
    [Fact]
    public void DemoStartConnectsAndListsHubs()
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
        }
        finally { Ui.Stop(form); }
    }

    [Fact]
    public void DemoMeasurementShowsValues()
    {
        var form = Ui.Start(demo: true);
        try
        {
            Assert.True(Ui.WaitFor(() => DataConfig.flg_Connection));
            Ui.Answer(Resources.MSG_START_CHECK_TITLE, DialogResult.Yes);
            Ui.Get<Button>(form, "btn_StartStop").PerformClick();
            Assert.True(Ui.WaitFor(() => Ui.Get<bool>(form, "flg_Measure")));
            Assert.True(Ui.WaitFor(() => !Ui.Get<bool>(form, "flg_Measure") && form.Enabled));
            var grids = Ui.Get<DataGridView[]>(form, "dataGridView");
            Assert.True(Ui.WaitFor(() => !string.IsNullOrEmpty(grids[0].Rows[0].Cells[1].Value as string)));
            Assert.True(double.Parse((string)grids[0].Rows[0].Cells[1].Value) > 0);
        }
        finally { Ui.Stop(form); }
    }
}
