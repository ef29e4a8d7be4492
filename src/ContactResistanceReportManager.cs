/*
 * Writes one relay's contact resistance readings per call as a row in a CSV file, and later turns
 * that CSV into a landscape A4 PDF table. The header is written only when the file is first
 * created. Both the header and each row skip the contact positions marked NA in the relay's
 * RelayContacts array, so the columns line up only while every row in one file comes from the same
 * relay type. The PDF step reads whatever header and rows the CSV holds, so rows must be saved
 * before GeneratePdfFromCsv is called.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;
using Relay_Tester;

/// <summary>
/// Handles saving and PDF generation for Contact Resistance test results.
/// </summary>
public class ContactResistanceReportManager
{
    // Labels for 16 contacts (A1/2 ... D7/8)
    private static readonly string[] contactLabels =
    {
        "A1/2", "A3/4", "A5/6", "A7/8",
        "B1/2", "B3/4", "B5/6", "B7/8",
        "C1/2", "C3/4", "C5/6", "C7/8",
        "D1/2", "D3/4", "D5/6", "D7/8"
    };

    /// <summary>
    /// Saves one row of contact resistance data (passed by DataGridView row index).
    /// </summary>
    public static bool SaveContactResistanceRow(
        string csvFile,
        int rowIndex,
        DataGridView resultTbl,
        Relay relayType,
        List<ContactResult> contactResults)
    {
        try
        {
            // Whether the file exists decides everything below: a new file gets the header and
            // first row together, while an existing file only has the row appended, with no check
            // of its header.
            bool writeHeader = !File.Exists(csvFile);
            var headerBuilder = new StringBuilder();
            if (writeHeader)
            {
                headerBuilder.Append("Sl.No.,Relay No.,Type");
                for (int i = 0; i < relayType.RelayContacts.Length; i++)
                {
                    if (relayType.RelayContacts[i] == RelayContactType.NA) continue;
                    // Position i in RelayContacts picks label i, so index 5 becomes "B3/4"; this
                    // holds only while RelayContacts has at most 16 entries.
                    headerBuilder.Append("," + contactLabels[i]);
                }
                headerBuilder.AppendLine();
            }

            var lineBuilder = new StringBuilder();
            // The grid index is zero-based, so grid row 0 is written as Sl.No. 1.
            lineBuilder.Append($"{rowIndex + 1},"); // Sl No
            lineBuilder.Append($"{resultTbl.Rows[rowIndex].Cells["rel_no"].Value?.ToString()},");
            // The first two comma-separated parts of Name are joined with a space, so "X,Y"
            // becomes "X Y"; removing the comma keeps Type as a single CSV field.
            lineBuilder.Append($"{relayType.Name.Split(',')[0]} {relayType.Name.Split(',')[1]}");

            for (int i = 0; i < relayType.RelayContacts.Length; i++)
            {
                if (relayType.RelayContacts[i] == RelayContactType.NA) continue;

                // ContactNo is 1-based, so position i is matched with ContactNo i+1; a missing
                // result writes an empty field, keeping the row as wide as the header.
                var contact = contactResults.FirstOrDefault(x => x.ContactNo == i + 1);
                // The invariant culture always writes "." as the decimal point, so a comma can
                // never split one reading across two fields.
                string resistance = contact != null ? contact.Resistance.ToString("0.00", CultureInfo.InvariantCulture) : "";
                lineBuilder.Append("," + resistance);
            }

            // The row goes into the header buffer so that a new file is written in one call; the
            // append branch uses lineBuilder alone.
            headerBuilder.AppendLine(lineBuilder.ToString());

            if (writeHeader)
                File.WriteAllText(csvFile, headerBuilder.ToString());
            else
                File.AppendAllText(csvFile, lineBuilder.ToString() + Environment.NewLine);
            return true;
        }
        catch (Exception ex)
        {
            MessageBox.Show($"Failed to save contact resistance results!\n{ex.Message}",
                            "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            // Any failure, including a bad relay name or a locked file, is shown to the user and
            // reported through the false return value instead of being thrown.
            return false;
        }
    }

    /// <summary>
    /// Generates a styled PDF report for Contact Resistance test results.
    /// </summary>
    public static void GeneratePdfFromCsv(string csvFile)
    {
        // The extension check is case-sensitive, so "data.CSV" becomes "data.CSV.csv".
        string csvPath = csvFile.EndsWith(".csv") ? csvFile : csvFile + ".csv";
        if (!File.Exists(csvPath))
            throw new FileNotFoundException("CSV file not found.", csvPath);

        var lines = File.ReadAllLines(csvPath)
                        .Where(l => !string.IsNullOrWhiteSpace(l))
                        .ToList();

        // At least one header line and one data line are required, counted after blank lines are
        // removed.
        if (lines.Count < 2)
            throw new Exception("CSV file does not contain enough data.");

        string[] header = lines[0].Split(',');
        // Fields are split on plain commas without quote handling and are matched to header
        // columns by position.
        List<string[]> dataRows = lines.Skip(1).Select(l => l.Split(',')).ToList();

        string outputFolder = Path.GetDirectoryName(csvPath);
        if (string.IsNullOrEmpty(outputFolder))
            outputFolder = Environment.CurrentDirectory;

        // The PDF is saved beside the CSV with the same base name, or in the current directory
        // when the path has no folder.
        string pdfFile = Path.Combine(outputFolder, Path.GetFileNameWithoutExtension(csvPath) + ".pdf");

        Document.Create(container =>
        {
            container.Page(page =>
            {
                page.Size(PageSizes.A4.Landscape());
                page.Margin(20);
                page.DefaultTextStyle(x => x.FontSize(8));
                page.PageColor(Colors.White);

                page.Header().Column(col =>
                {
                    col.Item().Row(row =>
                    {
                        row.RelativeItem(1)
                            .Text("Contact Resistance Report (mOhm)")
                            .FontSize(14).Bold();

                        row.ConstantItem(350).AlignRight().Column(right =>
                {
                    right.Item().Text("Name of the Firm :").Bold();
                    right.Item().Text("EXAMPLE INSTRUMENTS CO.").Bold();
                });
                    });

                    col.Item().PaddingVertical(5).LineHorizontal(1);
                });

                page.Content().PaddingVertical(10).Column(col =>
                {
                    col.Item().Text($"Source File: {csvPath}\nTotal Records: {dataRows.Count}")
                        .FontSize(9);

                    col.Item().PaddingVertical(5);

                    col.Item().Table(table =>
                    {
                        table.ColumnsDefinition(columns =>
                        {
                            foreach (string h in header)
                                columns.RelativeColumn();
                        });

                        table.Header(h =>
                        {
                            foreach (string item in header)
                                h.Cell().Background(Colors.Grey.Lighten2)
                                 .Border(1).AlignCenter().AlignMiddle()
                                 .Text(item).SemiBold();
                        });

                        foreach (var row in dataRows)
                        {
                            // Short rows are padded with empty cells and extra fields are dropped,
                            // so every row fills exactly one table row.
                            for (int i = 0; i < header.Length; i++)
                            {
                                table.Cell().Border(1)
                                     .AlignMiddle().AlignCenter()
                                     .PaddingVertical(1)
                                     .Text(i < row.Length ? row[i] : "");
                            }
                        }
                    });
                });

                page.Footer().AlignRight().Text(txt =>
                {
                    txt.Span("Generated on: ");
                    // This is the date the PDF is generated, not the date the test was run.
                    txt.Span(DateTime.Now.ToString("dd-MM-yyyy")).SemiBold();
                    txt.Span("    |    Tested By: ____________________________");
                });
            });
        })
        .GeneratePdf(pdfFile);
    }
}
