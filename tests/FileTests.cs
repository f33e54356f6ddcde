/*
 * Round-trips measurement files through FormMeasure's File menu in demo mode. Measured starts a
 * demo session and takes three samples. Save answers the file chooser and the save-kind dialog,
 * then reads back the CSV that was written. The tests reopen a saved series, compare the
 * statistics document with the series, and feed in a CSV the program did not write. All files go
 * into one temporary folder named with a GUID made once for the test run.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MultiChannelAnemomaster;
using MultiChannelAnemomaster.Properties;
using Xunit;

public class FileTests
{
    static readonly string Dir = Path.Combine(Path.GetTempPath(), "anemo-files-" + Guid.NewGuid().ToString("N"));

    static FormMeasure Measured()
    {
        // The folder must exist before any save or open points at it.
        Directory.CreateDirectory(Dir);
        var form = Ui.Start(demo: true);
        Assert.True(Ui.WaitFor(() => DataConfig.flg_Connection));
        DataConfig.dc_SamplingNumber = 3;
        Ui.Measure(form);
        return form;
    }

    /// <summary>Saves through File > Save with the given choice and returns the lines written.</summary>
    static string[] Save(FormMeasure form, string name, string choice)
    {
        // The chooser is answered with a path that has no extension, and the program is expected
        // to add ".csv", which is the file read back.
        Ui.ChooseFile(Resources.FILE_SAVE, Path.Combine(Dir, name));
        // The save dialog asks what to write. choice names the button to press: btn_Linear for the
        // time series or btn_Statistics for the statistics.
        var asked = Ui.When("保存", f => Ui.Get<Button>(f, choice).PerformClick());
        Ui.Call(form, "Tsm_FileSave_Click", null, null);
        Assert.Single(asked);
        return File.ReadAllLines(Path.Combine(Dir, name + ".csv"));
    }

    /// <summary>
    /// Column 1 of a grid row holds the value as text.
    /// </summary>
    static string Cell(FormMeasure form, int grid, int row) =>
        (string)Ui.Get<DataGridView[]>(form, "dataGridView")[grid].Rows[row].Cells[1].Value;

    [Fact]
    public void SavedTimeSeriesOpensWithTheSameValues() => Ui.Run(() =>
    {
        var form = Measured();
        try
        {
            string[] lines = Save(form, "series", "btn_Linear");
            // The first line may start with a byte order mark, which is stripped before the check.
            Assert.StartsWith("Start", lines[0].TrimStart('\uFEFF'));
            string[] last = lines.Last().Split(',');

            // File New must reset the sample counter to 0, so the count of 3 checked later can
            // only come from the opened file.
            Ui.Call(form, "Tsm_FileNew_Click", null, null);
            Assert.Equal(0, Ui.Get<int>(form, "Numbering"));

            Ui.ChooseFile(Resources.FILE_OPEN, Path.Combine(Dir, "series.csv"));
            Ui.Call(form, "Tsm_FileOpen_Click", null, null);
            // Opening runs with a wait cursor, so the return of the default cursor marks the load
            // as finished.
            Assert.True(Ui.WaitFor(() => form.Cursor == Cursors.Default));
            Assert.Contains("series.csv", form.Text);
            Assert.Equal(3, Ui.Get<int>(form, "Numbering"));
            Assert.Equal(3, Ui.Get<System.Collections.Generic.List<double>[,]>(form, "CalcuVList")[0, 0].Count);
            Assert.Equal(new[] { "HUB 01", "HUB 02", "HUB 03" }, Ui.Get<ComboBox>(form, "cmb_SelectionHUB").Items.Cast<string>());
            Ui.Call(form, "Btn_AllSelect_Click", null, null);
            // After all channels are selected, the first two grid rows of hub 1 must match fields
            // 1 and 2 of the last saved line.
            Assert.Equal(double.Parse(last[1]), double.Parse(Cell(form, 0, 0)));
            Assert.Equal(double.Parse(last[2]), double.Parse(Cell(form, 0, 1)));
        }
        finally { Ui.Stop(form); }
    });

    [Fact]
    public void StatisticsChoiceWritesTheStatisticsDocument() => Ui.Run(() =>
    {
        var form = Measured();
        try
        {
            string[] series = Save(form, "both", "btn_Linear");
            // Data rows follow the Date&Time header, and field 1 of each of the 3 rows is taken.
            double[] v = series.SkipWhile(l => !l.StartsWith("Date&Time")).Skip(1).Select(l => double.Parse(l.Split(',')[1])).ToArray();
            Assert.Equal(3, v.Length);
            string[] lines = Save(form, "stats", "btn_Statistics");
            Assert.DoesNotContain(lines, l => l.StartsWith("Date&Time"));
            // Stat reads field 1 of the line whose first field is the given row name.
            double Stat(string row) => double.Parse(lines.Single(l => l.StartsWith(row + ",")).Split(',')[1]);
            // The time series rounds values of 10 and over to one decimal place.
            Assert.Equal(v.Max(), Stat("vMax"), 0.05);
            Assert.Equal(v.Min(), Stat("vMin"), 0.05);
            Assert.Equal(v.Average(), Stat("vAve"), 0.05);
        }
        finally { Ui.Stop(form); }
    });

    [Fact]
    public void ForeignFileGivesTheOpenError() => Ui.Run(() =>
    {
        Directory.CreateDirectory(Dir);
        string path = Path.Combine(Dir, "foreign.csv");
        // A plain two-column CSV with none of the program's header lines.
        File.WriteAllText(path, "name,value\r\nx,1\r\n");
        var form = Ui.Start(demo: true);
        try
        {
            Assert.True(Ui.WaitFor(() => DataConfig.flg_Connection));
            var warned = Ui.Answer(Resources.MSG_WARNING_TITLE, DialogResult.OK);
            Ui.ChooseFile(Resources.FILE_OPEN, path);
            Ui.Call(form, "Tsm_FileOpen_Click", null, null);
            Assert.Equal(new[] { Resources.MSG_OPEN_ERROR }, warned);
        }
        finally { Ui.Stop(form); }
    });
}
