/*
 * Renders reports into temporary folders and checks their text through Pdf.Text. Each relay-report
 * method is called by reflection on a grid with one FAILED row followed by two PASSED rows, and
 * only the passed relays must be printed. SaveContactResistanceRow is checked for a header written
 * once and for blank cells when contacts lack results, and both contact-resistance PDF writers
 * share tests for multi-page output and for files too short to use.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Relay_Tester;
using Xunit;

public class ReportTests
{
    /// <summary>
    /// Used for GenerateRelayReport, whose case passes no column list.
    /// </summary>
    static readonly string[] DualCoilColumns =
    {
        "sl_no", "rel_no", "lh_coil_res", "lh_pu_rh_de", "lh_da_rh_de", "lh_vep_pu_rh_en", "lh_vep_da_rh_en",
        "lh_ven_pu_rh_en", "lh_ven_da_rh_en", "rh_coil_res", "rh_pu_lh_de", "rh_da_lh_de", "rh_vep_pu_lh_en",
        "rh_vep_da_lh_en", "rh_ven_pu_lh_en", "rh_ven_da_lh_en", "con_res_front", "con_res_back", "result"
    };

    /// <summary>
    /// A fixed moment, so the printed date can be checked as "05-03-2026".
    /// </summary>
    static readonly DateTime Day = new DateTime(2026, 3, 5, 10, 30, 0);

    /// <summary>
    /// Row i gets sl_no i + 1, rel_no "RN-" + (11 + i), its result and "4.5" elsewhere: results
    /// FAILED, PASSED, PASSED give RN-11 failed, RN-12 and RN-13 passed.
    /// </summary>
    static DataGridView Grid(string[] columns, params string[] results) =>
        Pdf.Grid(columns, results.Select((result, i) => columns.Select(c =>
            c == "result" ? result : c == "sl_no" ? (object)(i + 1) : c == "rel_no" ? "RN-" + (11 + i) : "4.5").ToArray()).ToArray());

    [Theory]
    [InlineData("QNA1Generate", "QNA1, 8F8B, 24VDC", "sl_no,rel_no,clr_20dc,pu_v,da_v,cnrbk_mo,cnrfr_mo,result")]
    [InlineData("QNA1kGenerate", "QNA1K, 4F4B, 24VDC", "sl_no,rel_no,clr_20dc,pu_v,pu_a,da_v,cnrbk_mo,cnrfr_mo,cn_delay1,cn_delay2,result")]
    [InlineData("QL1GenerateReport", "QL1, 11F4B, 24VDC", "sl_no,rel_no,clr1_20dc,clr2_20dc,pu_v,da_v,cnrbk_mo,cnrfr_mo,result")]
    [InlineData("GenerateECR", "QECX LED ECR, 4F4B, 110VAC", "rel_no,pu_a,da_a,va_a,cnrfr_mo,cnrbk_mo,result")]
    [InlineData("GenerateRelayReport", "QNN1, 4F4B, 24VDC", null)]
    public void EachReportPrintsThePassedRowsAndLeavesTheFailedOut(string method, string relayName, string columns)
    {
        var relay = RelayType.Relays.Single(r => r.Name == relayName);
        var grid = Grid(columns?.Split(',') ?? DualCoilColumns, "FAILED", "PASSED", "PASSED");
        string path = Path.Combine(Pdf.Folder(), "report.pdf");

        // Every report method takes the grid, output path, relay, total quantity and date text in
        // this order.
        typeof(ReportGenerator).GetMethod(method).Invoke(null, new object[] { grid, path, relay, "817", Day.ToString() });

        string text = Pdf.Text(path);
        Assert.DoesNotContain("RN-11", text);
        Assert.Contains("RN-12", text);
        Assert.Contains("RN-13", text);
        Assert.Contains("Total Quantity : 817", text);
        // The sampled quantity counts all three rows, the failed one too; the pattern accepts more
        // than one spelling of the word.
        Assert.Matches(@"Sampl\w+ Quantity : 3", text);
        Assert.Contains("Relay Style : " + relayName.Split(',')[0], text);
        Assert.Contains("Configuration : " + relayName.Split(',')[1].Trim(), text);
        Assert.Contains("05-03-2026", text);
        // The ECR grid has no sl_no column, so any numbering in its PDF comes from the report.
        if (method == "GenerateECR")
        {
            // ECR numbers the printed rows itself, so the first printed relay is 1 and the next 2.
            Assert.Matches(@"(?m)^\s*1\s+RN-12\s", text);
            Assert.Matches(@"(?m)^\s*2\s+RN-13\s", text);
        }
    }

    [Fact]
    public void SaveContactResistanceRowWritesTheHeaderOnceAndAnEmptyCellForAContactWithoutResult()
    {
        var relay = RelayType.Relays.Single(r => r.Name == "QNA1K, 4F4B, 24VDC");
        var grid = Pdf.Grid(new[] { "rel_no" }, new object[] { "R-5" }, new object[] { "R-6" });
        string csv = Path.Combine(Pdf.Folder(), "contacts.csv");
        // Contacts 1, 3, 7 … 15 read n·10 + 0.5 ohms; contact 5 has no result.
        var results = new[] { 1, 3, 7, 9, 11, 13, 15 }.Select(n => new ContactResult { ContactNo = n, Resistance = n * 10 + 0.5 }).ToList();

        // Row index 0 prints Sl.No. 1 and takes the relay no. from grid row 0.
        Assert.True(ContactResistanceReportManager.SaveContactResistanceRow(csv, 0, grid, relay, results));
        Assert.True(ContactResistanceReportManager.SaveContactResistanceRow(csv, 1, grid, relay, results.Take(2).ToList()));

        var lines = File.ReadAllLines(csv);
        Assert.Equal(3, lines.Length);
        Assert.Equal("Sl.No.,Relay No.,Type,A1/2,A5/6,B1/2,B5/6,C1/2,C5/6,D1/2,D5/6", lines[0]);
        // For this relay contact n fills column (n + 1) / 2: contact 3 lands under A5/6 and the
        // missing contact 5 leaves B1/2 empty.
        Assert.Equal("1,R-5,QNA1K  4F4B,10.50,30.50,,70.50,90.50,110.50,130.50,150.50", lines[1]);
        // The second call adds a row but no second header, and contacts without results stay
        // empty.
        Assert.Equal("2,R-6,QNA1K  4F4B,10.50,30.50,,,,,,", lines[2]);
    }

    [Theory]
    [InlineData("ContactResistanceReportManager")]
    [InlineData("ReportGenerator")]
    public void ContactResistancePdfHoldsEveryCsvLineOverAsManyPagesAsItNeeds(string writer)
    {
        string csv = Path.Combine(Pdf.Folder(), "run1.csv");
        var rows = Enumerable.Range(1, 60).Select(i => i + ",RL-" + (100 + i) + ",QNN1 4F4B,12.50,13.25");
        // Sixty full rows, one short row and a trailing empty line; 61 records means the short row
        // counts and the empty line does not.
        File.WriteAllLines(csv, new[] { "Sl.No.,Relay No.,Type,A1/2,A3/4,A5/6" }.Concat(rows).Concat(new[] { "61,RL-SHORT", "" }));

        Generate(writer, csv);

        string text = Pdf.Text(Path.ChangeExtension(csv, ".pdf"));
        Assert.Contains("Total Records: 61", text);
        for (int i = 1; i <= 60; i++)
            Assert.Contains("RL-" + (100 + i), text);
        Assert.Contains("RL-SHORT", text);
        // The table goes on over more than one page, its header on each.
        Assert.True(text.Split('\f').Count(page => page.Contains("A5/6")) > 1);
    }

    [Theory]
    [InlineData("ContactResistanceReportManager")]
    [InlineData("ReportGenerator")]
    public void ContactResistancePdfNeedsAFileWithAHeaderAndARow(string writer)
    {
        string csv = Path.Combine(Pdf.Folder(), "only_header.csv");
        // A missing CSV fails before any PDF is written.
        Assert.Throws<FileNotFoundException>(() => Generate(writer, csv));
        File.WriteAllText(csv, "Sl.No.,Relay No.,Type\n\n");
        var error = Assert.ThrowsAny<Exception>(() => Generate(writer, csv));
        Assert.Equal("CSV file does not contain enough data.", error.Message);
    }

    static void Generate(string writer, string csv)
    {
        if (writer == "ReportGenerator")
            ReportGenerator.GenerateContactResistanceAll(csv);
        else
            ContactResistanceReportManager.GeneratePdfFromCsv(csv);
    }
}
