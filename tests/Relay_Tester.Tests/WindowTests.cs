/*
 * Drives the relay test window through Bench with the tester script over a pty, one window per
 * test. Each test opens the window with a catalogue relay, then clicks buttons and reads grid
 * cells on its UI thread, while the script's arguments choose its readings. FillMeasuredColumns
 * writes in-limit coil, pick-up and drop-away values so the contact and evaluation tests can judge
 * a whole row. Tests run one at a time, since Bench expects a single open form.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Relay_Tester;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The test window's jobs, on the tester stand-in over a pty.</summary>
public class WindowTests
{
    const string Relay4F4B = "QNN1, 4F4B, 24VDC";
    const string Relay6F2B = "QNN1, 6F2B, 24VDC";

    /// <summary>
    /// Right-hand steps come first, then left-hand, the order of the expected values below.
    /// </summary>
    static readonly string[] PickUpColumns = { "rh_pu_lh_de", "rh_vep_pu_lh_en", "rh_ven_pu_lh_en", "lh_pu_rh_de", "lh_vep_pu_rh_en", "lh_ven_pu_rh_en" };
    static readonly string[] DropAwayColumns = { "rh_da_lh_de", "rh_vep_da_lh_en", "rh_ven_da_lh_en", "lh_da_rh_de", "lh_vep_da_rh_en", "lh_ven_da_rh_en" };

    static string Csv() => Path.Combine(Pdf.Folder(), "contacts.csv");

    static DataGridView Grid(Bench bench) => Bench.Field<DataGridView>(bench.Window, "resultTbl");

    static object Cell(Bench bench, int row, string column) => bench.On(() => Grid(bench).Rows[row].Cells[column].Value);

    /// <summary>What the coil, pick-up and drop-away tests leave in a row, so a contact run can be judged.</summary>
    static void FillMeasuredColumns(Bench bench, int row)
    {
        bench.On(() =>
        {
            var cells = Grid(bench).Rows[row].Cells;
            // With these values and 40 mOhm contacts EvaluateResult passes the row, as the last
            // test shows.
            cells["lh_coil_res"].Value = cells["rh_coil_res"].Value = "315.0";
            foreach (var column in PickUpColumns.Concat(DropAwayColumns))
                cells[column].Value = "12.5";
        });
    }

    [Fact]
    public void OpeningShowsTheConfigurationAndAddsTheFirstRelayAndNewRelayTheNext()
    {
        using (var bench = new Bench())
        {
            bench.Open(Relay6F2B, "R-1", Csv());
            Assert.Equal("Relay Configuration : 6 Front 2 Back", bench.On(() => Bench.Field<ToolStripStatusLabel>(bench.Window, "relayConfigLbl").Text));
            Assert.Equal(1, Cell(bench, 0, "sl_no"));
            Assert.Equal("R-1", Cell(bench, 0, "rel_no"));

            bench.RelayNos.Enqueue("R-2");
            bench.Click("newRelay");
            Assert.Equal(2, Cell(bench, 1, "sl_no"));
            Assert.Equal("R-2", Cell(bench, 1, "rel_no"));

            // A cancelled dialog still gives the next relay its own row, so R-2's results stay.
            bench.RelayNos.Enqueue(null);
            bench.Click("newRelay");
            Assert.Equal(3, Cell(bench, 2, "sl_no"));
            Assert.Null(Cell(bench, 2, "rel_no"));
            // rowIndex is zero-based, so 2 is the third row, the one the cancelled dialog added.
            Assert.Equal(2, bench.On(() => Bench.Field<int>(bench.Window, "rowIndex")));
        }
    }

    [Fact]
    public void CoilResistanceTestFillsBothCoils()
    {
        using (var bench = new Bench("rh=320.5,lh=330.5"))
        {
            bench.Open(Relay4F4B, "R-1", Csv());
            bench.Click("button1");
            // The LH cell is waited for, then both coils are read.
            Bench.Until(() => Cell(bench, 0, "lh_coil_res") != null, 10);
            Assert.Equal("320.5", Cell(bench, 0, "rh_coil_res"));
            Assert.Equal("330.5", Cell(bench, 0, "lh_coil_res"));
        }
    }

    [Theory]
    [InlineData("button2", "QU")]
    [InlineData("button3", "EA")]
    public void PickUpAndDropAwayChainsFillTheirSixColumns(string button, string kind)
    {
        using (var bench = new Bench("pu=14,da=4"))
        {
            bench.Open(Relay6F2B, "R-1", Csv());
            bench.Click(button);
            var columns = kind == "QU" ? PickUpColumns : DropAwayColumns;
            // Six measurement steps run in turn, so the wait for the last column gets up to 90 s.
            Bench.Until(() => Cell(bench, 0, columns[5]) != null, 90);
            // The tester answers volts + 0.1 per step, + 0.05 on the LH side.
            var expected = kind == "QU" ? new[] { "14.00", "14.10", "14.20", "14.05", "14.15", "14.25" } : new[] { "4.00", "4.10", "4.20", "4.05", "4.15", "4.25" };
            Assert.Equal(expected, columns.Select(c => Cell(bench, 0, c)));
        }
    }

    [Fact]
    public void ContactResistanceTestJudgesEachRelayAndAppendsItsRowToTheCsv()
    {
        // The instrument's readings have a decimal point on a machine that writes a comma too.
        CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("de-DE");
        try
        {
            // The first simulated relay passes, the second has every contact over the 210 mOhm limit.
            using (var bench = new Bench("cn=30 cn=230"))
            {
                string csv = Csv();
                bench.Open(Relay4F4B, "R-1", csv);
                FillMeasuredColumns(bench, 0);
                bench.Click("button4");
                Bench.Until(() => Cell(bench, 0, "result") != null, 40);
                Assert.Equal("PASSED", Cell(bench, 0, "result"));
                // The expected values match each contact n reading 30 + 0.1·n and each cell
                // holding its group's highest reading: 31.6 from contact 16, 31.4 from contact 14.
                Assert.Equal("31.6", Cell(bench, 0, "con_res_back"));   // NC contacts 3, 4, 7, 8, 11, 12, 15, 16
                Assert.Equal("31.4", Cell(bench, 0, "con_res_front"));  // NO contacts 1, 2, 5, 6, 9, 10, 13, 14
                Assert.Contains("Contact 16 [NC]", bench.On(() => Bench.Field<TextBox>(bench.Window, "debug").Text));

                bench.RelayNos.Enqueue("R-2");
                bench.Click("newRelay");
                FillMeasuredColumns(bench, 1);
                bench.Click("button4");
                Bench.Until(() => Cell(bench, 1, "result") != null, 40);
                Assert.Equal("FAILED", Cell(bench, 1, "result"));

                var lines = File.ReadAllLines(csv);
                Assert.Equal(3, lines.Length);
                Assert.StartsWith("Sl.No.,Relay No.,Type,A1/2,A3/4,A5/6", lines[0]);
                // Only the first six fields are compared: serial, relay no., type and contacts 1
                // to 3.
                Assert.Equal("1,R-1,QNN1  4F4B,30.10,30.20,30.30", string.Join(",", lines[1].Split(',').Take(6)));
                Assert.StartsWith("2,R-2,QNN1  4F4B,230.10", lines[2]);
            }
        }
        finally
        {
            CultureInfo.DefaultThreadCurrentCulture = null;
        }
    }

    [Fact]
    public void AnInstrumentThatGoesIdleWithoutAResultFailsTheTest()
    {
        using (var bench = new Bench("--idle"))
        {
            bench.Open(Relay4F4B, "R-1", Csv());
            bench.Click("button2");
            Bench.Until(() => bench.Said("Test Failed ! Try again Later!"), 30);
            // The state is read as a boxed object and compared by its name.
            Assert.Equal("Error", bench.On(() => Bench.Field<object>(bench.Window, "currentState").ToString()));
        }
    }

    [Fact]
    public void ValidateAndPrintWritesThePassedRelaysAndTheContactPdfBesideTheCsv()
    {
        using (var bench = new Bench())
        {
            string csv = Csv(), pdf = Path.Combine(Path.GetDirectoryName(csv), "report.pdf");
            bench.Open(Relay4F4B, "R-1", csv);
            bench.RelayNos.Enqueue("R-2");
            bench.Click("newRelay");
            FillMeasuredColumns(bench, 0);
            FillMeasuredColumns(bench, 1);
            bench.On(() =>
            {
                Grid(bench).Rows[0].Cells["result"].Value = "PASSED";
                Grid(bench).Rows[1].Cells["result"].Value = "FAILED";
            });
            // R-3 is added but not tested yet.
            bench.RelayNos.Enqueue("R-3");
            bench.Click("newRelay");
            // The CSV holds only the two tested relays, so the untested R-3 appears in neither
            // PDF.
            File.WriteAllLines(csv, new[] { "Sl.No.,Relay No.,Type,A1/2", "1,R-1,QNN1  4F4B,30.10", "2,R-2,QNN1  4F4B,230.10" });

            // Queued for the save dialog that Validate and Print opens.
            bench.FilePaths.Enqueue(pdf);
            bench.Click("validAndPrintBtn");
            Bench.Until(() => bench.Said("Report Saved successfully!"), 30);
            Bench.Until(() => File.Exists(Path.ChangeExtension(csv, ".pdf")), 30);

            string report = Pdf.Text(pdf);
            Assert.Contains("R-1", report);
            Assert.DoesNotContain("R-2", report);
            // The contact PDF lists every CSV line, the failed R-2 too, while the report keeps
            // only passed relays.
            Assert.Contains("R-2", Pdf.Text(Path.ChangeExtension(csv, ".pdf")));
        }
    }

    [Fact]
    public void EvaluateResultFailsACoilOutsideItsWindowAMissingPickUpAndAFailedContact()
    {
        using (var bench = new Bench())
        {
            bench.Open(Relay4F4B, "R-1", Csv());
            FillMeasuredColumns(bench, 0);
            var evaluate = typeof(DualCoreTestWindow).GetMethod("EvaluateResult", BindingFlags.Instance | BindingFlags.NonPublic);
            // Each call starts from the passing row with both contact cells at 40, changes one
            // cell, judges, then restores it, so one value decides each result.
            Func<string, object, bool> judge = (column, value) => bench.On(() =>
            {
                var row = Grid(bench).Rows[0];
                row.Cells["con_res_front"].Value = row.Cells["con_res_back"].Value = "40";
                var kept = row.Cells[column].Value;
                row.Cells[column].Value = value;
                bool result = (bool)evaluate.Invoke(bench.Window, new object[] { row });
                row.Cells[column].Value = kept;
                return result;
            });

            Assert.True(judge("result", null));
            // 346.5 passes and 346.6 fails on the RH coil; 283.4 fails on the LH coil.
            Assert.True(judge("rh_coil_res", "346.5"));       // the window's limits pass
            Assert.False(judge("rh_coil_res", "346.6"));
            Assert.False(judge("lh_coil_res", "283.4"));
            Assert.False(judge("lh_vep_pu_rh_en", null));
            Assert.False(judge("rh_da_lh_de", "0"));
            Assert.False(judge("con_res_back", "Fail"));
            // A missing pick-up, a zero drop-away, "Fail" text and 210.5 mOhm each fail the row.
            Assert.False(judge("con_res_front", "210.5"));
        }
    }
}
