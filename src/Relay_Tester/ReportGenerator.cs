/*
 * Builds PDF relay test reports with QuestPDF, and writes each document to a file in a single
 * call. Five methods read a WinForms DataGridView: four of them read named cells and one writes
 * every cell in grid order. Each of these five lays out an A4 landscape page with a header (page
 * number, quantities, relay style and firm name), a bordered table and a dated footer, and leaves
 * out rows whose result reads exactly "FAILED". A sixth method reads a CSV file instead and writes
 * a PDF beside it. The private HeaderCell, BodyCell and HeaderBox helpers give every table the
 * same cell styling.
 */
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;
using System;
using System.Linq;
using System.IO;
using System.Windows.Forms;
namespace Relay_Tester
{
    /// <summary>
    /// Holds no state. Each public method builds and saves a whole document on its own, so the
    /// methods can be called in any order.
    /// </summary>
    class ReportGenerator
    {

        /// <summary>
        /// Writes the eight-column report for the grid. The grid must have columns named sl_no,
        /// rel_no, clr_20dc, pu_v, da_v, cnrbk_mo, cnrfr_mo and result. Asking a DataGridViewRow
        /// for a name it lacks throws ArgumentException, and this happens while the document is
        /// being composed.
        /// </summary>
        public static void QNA1Generate(DataGridView dataGridView, string pdfpathtoSave, Relay relay, string totalQty, string dateTime)
        {
            // Builds one page description, and QuestPDF carries the table onto further pages as
            // needed. The header shows the number of each page.
            Document.Create(container =>
            {
                container.Page(page =>
                {
                    // Landscape A4 is about 842 points wide. With a 20-point margin on each side,
                    // the header and the table get about 802 points of width.
                    page.Size(PageSizes.A4.Landscape());
                    page.Margin(20);
                    page.DefaultTextStyle(x => x.FontSize(9));
                    page.PageColor(Colors.White);

                    // ---------- header ----------
                    page.Header().Column(col =>
                    {


                        // Right side: Page number
                        col.Item().AlignRight().Text(text => { text.Span("Page "); text.CurrentPageNumber(); });

                        // Left side: Quantities
                        // ---------- SPLIT: LEFT + RIGHT ----------
                        col.Item().Row(row =>
                        {
                            // LEFT SIDE
                            row.RelativeItem().Column(left =>
                            {
                                // totalQty is printed as given, with no parsing. The left column
                                // is a RelativeItem, so it takes whatever width the 300-point
                                // right column leaves.
                                left.Item().Text("Total Quantity : " + totalQty + " Nos.").Bold();
                                // RowCount counts every grid row. That includes the new-row
                                // placeholder when the grid shows one, and rows marked FAILED that
                                // the table below leaves out.
                                left.Item().Text("Sampling Quantity : " + dataGridView.RowCount.ToString() + " Nos.");
                                // relay.Name must hold at least three comma-separated parts, or
                                // indexing [2] throws IndexOutOfRangeException. For a name
                                // "A,B,C", this line prints "Relay Style : A C" and the next line
                                // prints "Configuration : B".
                                left.Item().Text("Relay Style : " + relay.Name.Split(',')[0] + " " + relay.Name.Split(',')[2]);
                                left.Item().Text("Configuration : " + relay.Name.Split(',')[1]);
                            });

                            // RIGHT SIDE
                            row.ConstantItem(300).Column(right =>
                            {
                                // These three lines stack in a column 300 points wide at the right
                                // of the header row.
                                right.Item().Text("Name of the Firm :").Bold();
                                right.Item().Text("NORTHWIND TEST SYSTEMS").Bold();
                                right.Item().PaddingTop(5).Text("Computerized Relay Automatic Test Report");
                            });
                        });

                        // Horizontal Line
                        col.Item().PaddingVertical(5).LineHorizontal(1);

                    });

                    // ---------- CONTENT ----------
                    page.Content().PaddingVertical(10).Element(content =>
                    {
                        content.Table(table =>
                        {
                            // column count
                            table.ColumnsDefinition(columns =>
                            {
                                // Three fixed columns take 50 + 50 + 100 = 200 points. The five
                                // relative columns share the remaining 602 or so equally, about
                                // 120 points each.
                                columns.ConstantColumn(50);   // sl_no
                                columns.ConstantColumn(50);   // rel_no
                                columns.ConstantColumn(100);     // clr_20dc
                                columns.RelativeColumn();     // pu_v
                                columns.RelativeColumn();     // da_v
                                columns.RelativeColumn();     // cnrbk_mo
                                columns.RelativeColumn();     // cnrfr_mo
                                columns.RelativeColumn();     // result
                            });

                            // header row
                            table.Header(header =>
                            {
                                
                                // QuestPDF places each header cell in the next free slot. The
                                // eight calls therefore must match the eight columns above, in the
                                // same order.
                                HeaderCell(header, "SL.No.");
                                HeaderCell(header, "Relay No.");
                                HeaderCell(header, "Coil Resistance at 20°C (Ohms)");
                                HeaderCell(header, "Operate Voltage (Volt)");
                                HeaderCell(header, "Release Voltage (Volt)");
                                HeaderCell(header, "Contact Resistance Back (Milli Ohm)");
                                HeaderCell(header, "Contact Resistance Front (Milli Ohm)");
                                HeaderCell(header, "Result");
                            });

                            // data rows
                            foreach (DataGridViewRow row in dataGridView.Rows)
                            {
                                // The new-row placeholder is skipped, and a row with no result yet
                                // is printed. Only an exact, case-sensitive "FAILED" is left out.
                                // Any other text, including "failed", is printed.
                                if (row.IsNewRow) continue;
                                else if (row.Cells["result"].Value?.ToString() == "FAILED") continue;
                                // The eight BodyCell calls fill one table row left to right.
                                // Adding or removing a call without changing the column
                                // definitions would shift every later value into the wrong column.
                                BodyCell(table, row.Cells["sl_no"].Value);
                                BodyCell(table, row.Cells["rel_no"].Value);
                                BodyCell(table, row.Cells["clr_20dc"].Value);
                                BodyCell(table, row.Cells["pu_v"].Value);
                                BodyCell(table, row.Cells["da_v"].Value);
                                BodyCell(table, row.Cells["cnrbk_mo"].Value);
                                BodyCell(table, row.Cells["cnrfr_mo"].Value);
                                BodyCell(table, row.Cells["result"].Value);
                            }
                        });
                    });

                    // ---------- footer ----------
                    page.Footer()
                    .AlignRight().Text(txt =>
                    {
                        txt.Span("Generated on: ");
                        // DateTime.Parse reads dateTime using the current culture and throws
                        // FormatException if it cannot. The result is reprinted as two-digit day,
                        // two-digit month and four-digit year, joined by hyphens.
                        txt.Span(DateTime.Parse(dateTime).ToString("dd-MM-yyyy")).SemiBold();
                        txt.Span("    |    Tested By: _______________________________");
                    });

                });
            }).GeneratePdf(pdfpathtoSave);
        }

        /// <summary>
        /// Same layout as QNA1Generate, widened to eleven columns. The extra columns are operate
        /// current (pu_a) and the two transfer times (cn_delay1, cn_delay2), and each of these
        /// names must exist in the grid.
        /// </summary>
        public static void QNA1kGenerate(DataGridView dataGridView, string pdfpathtoSave, Relay relay, string totalQty, string dateTime)
        {
                // The header block repeats QNA1Generate. The same rule holds that relay.Name needs
                // at least three comma-separated parts.
                Document.Create(container =>
            {
                container.Page(page =>
                {
                    page.Size(PageSizes.A4.Landscape());
                    page.Margin(20);
                    page.DefaultTextStyle(x => x.FontSize(9));
                    page.PageColor(Colors.White);

                    // ---------- header ----------
                    page.Header().Column(col =>
                    {


                        // Right side: Page number
                        col.Item().AlignRight().Text(text => { text.Span("Page "); text.CurrentPageNumber(); });

                        // Left side: Quantities
                        // ---------- SPLIT: LEFT + RIGHT ----------
                        col.Item().Row(row =>
                        {
                            // LEFT SIDE
                            row.RelativeItem().Column(left =>
                            {
                                left.Item().Text("Total Quantity : " + totalQty + " Nos.").Bold();
                                left.Item().Text("Sampling Quantity : " + dataGridView.RowCount.ToString() + " Nos.");
                                left.Item().Text("Relay Style : " + relay.Name.Split(',')[0] + " " + relay.Name.Split(',')[2]);
                                left.Item().Text("Configuration : " + relay.Name.Split(',')[1]);
                            });

                            // RIGHT SIDE
                            row.ConstantItem(300).Column(right =>
                            {
                                right.Item().Text("Name of the Firm :").Bold();
                                right.Item().Text("NORTHWIND TEST SYSTEMS").Bold();
                                right.Item().PaddingTop(5).Text("Computerized Relay Automatic Test Report");
                            });
                        });

                        // Horizontal Line
                        col.Item().PaddingVertical(5).LineHorizontal(1);

                    });

                    // ---------- CONTENT ----------
                    page.Content().PaddingVertical(10).Element(content =>
                    {
                        content.Table(table =>
                        {

                            // column count
                            table.ColumnsDefinition(columns =>
                            {
                                columns.ConstantColumn(50);   // sl_no
                                columns.ConstantColumn(50);   // rel_no
                                // Here the coil-resistance column is relative too. Nine relative
                                // columns share about 802 - 100 = 702 points, roughly 78 each.
                                columns.RelativeColumn();     // clr_20dc
                                columns.RelativeColumn();     // pu_v
                                columns.RelativeColumn();       //pu_a
                                columns.RelativeColumn();     // da_v
                                columns.RelativeColumn();     // cnrbk_mo
                                columns.RelativeColumn();     // cnrfr_mo
                                columns.RelativeColumn();     // cn_delay1
                                // This unlabelled column receives cn_delay2, the tenth cell of
                                // each row.
                                columns.RelativeColumn();
                                columns.RelativeColumn();     // result
                            });

                            // header row
                            table.Header(header =>
                            {

                                HeaderCell(header, "SL.No.");
                                HeaderCell(header, "Relay No.");
                                HeaderCell(header, "Coil Resistance at 20 Deg. Cel. (Ohm)");
                                // The embedded "\r\n" breaks the header text onto two lines, which
                                // keeps the narrower columns from wrapping mid-word.
                                HeaderCell(header, "Operate Voltage\r\n (Volt)");
                                HeaderCell(header, "Operate Current\r\n (mili Amp)");
                                HeaderCell(header, "Release Voltage\r\n (Volt)");
                                HeaderCell(header, "Contact Resistance\r\n Back (Milli Ohm) ");
                                HeaderCell(header, "Contact Resistance\r\n Front (Milli Ohm) ");
                                HeaderCell(header, "Pickup Transfer\r\n Time (Milli Sec)");
                                HeaderCell(header, "Release Transfer\r\n Time (Milli Sec)");
                                HeaderCell(header, "Result");
                            });

                            // data rows
                            foreach (DataGridViewRow row in dataGridView.Rows)
                            {
                                // The new row is skipped; a row with no result yet is printed.
                                if (row.IsNewRow) continue;
                                else if (row.Cells["result"].Value?.ToString() == "FAILED") continue;

                                    // Eleven cells per row, in the same order as the eleven header
                                    // cells.
                                    BodyCell(table, row.Cells["sl_no"].Value);
                                BodyCell(table, row.Cells["rel_no"].Value);
                                BodyCell(table, row.Cells["clr_20dc"].Value);
                                BodyCell(table, row.Cells["pu_v"].Value);
                                BodyCell(table, row.Cells["pu_a"].Value);
                                BodyCell(table, row.Cells["da_v"].Value);
                                BodyCell(table, row.Cells["cnrbk_mo"].Value);
                                BodyCell(table, row.Cells["cnrfr_mo"].Value);
                                BodyCell(table, row.Cells["cn_delay1"].Value);
                                BodyCell(table, row.Cells["cn_delay2"].Value);
                                BodyCell(table, row.Cells["result"].Value);
                            }
                        });
                    });

                    // ---------- footer ----------
                        page.Footer()
                    
                    .AlignRight().Text(txt =>
                    {
                        txt.Span("Generated on: ");
                        // Footer date parsing follows the same culture rule as in QNA1Generate.
                        txt.Span(DateTime.Parse(dateTime).ToString("dd-MM-yyyy")).SemiBold();
                        txt.Span("    |    Tested By: _______________________________");
                    });
                }
                );
            }).GeneratePdf(pdfpathtoSave);
        }

        /// <summary>
        /// Nine-column variant with two coil-resistance readings, taken from the cells clr1_20dc
        /// and clr2_20dc, whose headers are labelled P.U. and D.A. The grid arrives as resultTbl,
        /// but the rules for cell names and rows are those of QNA1Generate.
        /// </summary>
        public static void QL1GenerateReport(DataGridView resultTbl, string pdfpathtoSave, Relay relay, string totalQty, string dateTime)
        {
                Document.Create(container =>
            {
                container.Page(page =>
                {
                    page.Size(PageSizes.A4.Landscape());
                    page.Margin(20);
                    page.DefaultTextStyle(x => x.FontSize(9));
                    page.PageColor(Colors.White);

                    // ---------- header ----------
                    page.Header().Column(col =>
                    {


                        // Right side: Page number
                        col.Item().AlignRight().Text(text => { text.Span("Page "); text.CurrentPageNumber(); });

                        // Left side: Quantities
                        // ---------- SPLIT: LEFT + RIGHT ----------
                        col.Item().Row(row =>
                        {
                            // LEFT SIDE
                            row.RelativeItem().Column(left =>
                            {
                                left.Item().Text("Total Quantity : " + totalQty + " Nos.").Bold();
                                // As in the other methods, this count includes rows that are
                                // skipped in the table below.
                                left.Item().Text("Sampling Quantity : " + resultTbl.RowCount.ToString() + " Nos.");
                                left.Item().Text("Relay Style : " + relay.Name.Split(',')[0] + " " + relay.Name.Split(',')[2]);
                                left.Item().Text("Configuration : " + relay.Name.Split(',')[1]);
                            });

                            // RIGHT SIDE
                            row.ConstantItem(300).Column(right =>
                            {
                                right.Item().Text("Name of the Firm :").Bold();
                                right.Item().Text("NORTHWIND TEST SYSTEMS").Bold();
                                right.Item().PaddingTop(5).Text("Computerized Relay Automatic Test Report");
                            });
                        });

                        // Horizontal Line
                        col.Item().PaddingVertical(5).LineHorizontal(1);

                    });
                  
                    // ---------- CONTENT ----------
                    page.Content().PaddingVertical(10).Element(content =>
                    {
                        content.Table(table =>
                        {
                            // Columns
                            table.ColumnsDefinition(columns =>
                            {
                                // The fixed columns take 45 + 55 = 100 points, so the seven
                                // relative columns share about 702 points, roughly 100 each.
                                columns.ConstantColumn(45);   // SL No
                                columns.ConstantColumn(55);   // Relay No
                                columns.RelativeColumn();   // C1 LR 20DC
                                columns.RelativeColumn();   // C2 LR 20DC
                                columns.RelativeColumn();     // PU
                                columns.RelativeColumn();     // DA
                                columns.RelativeColumn();     // CNRBK
                                columns.RelativeColumn();     // CNRFR
                                columns.RelativeColumn();     // Result
                            });

                            // Header row
                            table.Header(header =>
                            {
                                HeaderCell(header, "SL.No");
                                HeaderCell(header, "Relay No");
                                HeaderCell(header, "Coil Resistance at 20 Deg. Cel. (Ohm) P.U.");
                                HeaderCell(header, "Coil Resistance at 20 Deg. Cel. (Ohm) D.A.");
                                HeaderCell(header, "Operate Voltage (Volt)");
                                HeaderCell(header, "Release Voltage (Volt)");
                                HeaderCell(header, "Contact Resistance Back (Milli Ohm) ");
                                HeaderCell(header, "Contact Resistance Front (Milli Ohm) ");
                                HeaderCell(header, "Result");
                            });

                            // Data rows
                            foreach (DataGridViewRow row in resultTbl.Rows)
                            {
                                // The new row is excluded; a row with no result yet is printed.
                                if (row.IsNewRow) continue;
                                else if (row.Cells["result"].Value?.ToString() == "FAILED") continue;

                                // Nine cells per row, matching the nine columns. clr1_20dc sits
                                // under the P.U. header and clr2_20dc under the D.A. header.
                                BodyCell(table, row.Cells["sl_no"].Value);
                                BodyCell(table, row.Cells["rel_no"].Value);
                                BodyCell(table, row.Cells["clr1_20dc"].Value);
                                BodyCell(table, row.Cells["clr2_20dc"].Value);
                                BodyCell(table, row.Cells["pu_v"].Value);
                                BodyCell(table, row.Cells["da_v"].Value);
                                BodyCell(table, row.Cells["cnrbk_mo"].Value);
                                BodyCell(table, row.Cells["cnrfr_mo"].Value);
                                BodyCell(table, row.Cells["result"].Value);
                            }
                        });
                    });                
                
                    // The footer repeats the other reports and depends on dateTime parsing in the
                    // same way.
                    page.Footer()
                    .AlignRight().Text(txt =>
                    {
                        txt.Span("Generated on: ");
                        txt.Span(DateTime.Parse(dateTime).ToString("dd-MM-yyyy")).SemiBold();
                        txt.Span("    |    Tested By: _______________________________");
                    });

                });
            }).GeneratePdf(pdfpathtoSave);
        }

        /// <summary>
        /// Turns a CSV file into a PDF table named after the file and saved in the same folder. The
        /// table has one column per header field and one row per data line. It reads no grid and no
        /// relay, takes its date from the clock, and throws before writing anything if the file is
        /// missing or holds fewer than two non-blank lines.
        /// </summary>
        public static void GenerateContactResistanceAll(string csvfileNameForContactResistance)
        {
            // The ".csv" check is case-sensitive. "run1" becomes "run1.csv", while "run1.CSV"
            // becomes "run1.CSV.csv".
            string csvPath = csvfileNameForContactResistance.EndsWith(".csv") ? csvfileNameForContactResistance : $"{csvfileNameForContactResistance}.csv";
            if (!File.Exists(csvPath))
                throw new FileNotFoundException("Contact resistance CSV file not found.", csvPath);

            // Blank and whitespace-only lines are dropped anywhere in the file. A header followed
            // only by empty lines therefore counts as one line and throws.
            var lines = File.ReadAllLines(csvPath).Where(l => !string.IsNullOrWhiteSpace(l)).ToList();
            if (lines.Count < 2)
                throw new Exception("CSV file does not contain enough data.");

            // Fields are split on every comma, with no handling of quoted values. The first kept
            // line supplies the column titles.
            string[] header = lines[0].Split(',');
            var dataRows = lines.Skip(1).Select(l => l.Split(',')).ToList();

            // GetDirectoryName returns an empty string for a bare file name such as "run1.csv". In
            // that case the PDF goes to the current working directory instead.
            string dir = Path.GetDirectoryName(csvPath);
            if (string.IsNullOrEmpty(dir))
                dir = Environment.CurrentDirectory;
            // The output keeps the CSV's folder and base name, so reports\run1.csv produces
            // reports\run1.pdf. The same name is written again on each run.
            string outPath = Path.Combine(dir, Path.GetFileNameWithoutExtension(csvPath) + ".pdf");

            Document.Create(container =>
            {
                container.Page(page =>
                {
                    page.Size(PageSizes.A4.Landscape());
                    page.Margin(20);
                    // Font size 8 is one point smaller than in the grid reports, because the
                    // column count depends on the file and is not known in advance.
                    page.DefaultTextStyle(x => x.FontSize(8));
                    page.PageColor(Colors.White);

                    page.Header().Column(col =>
                    {
                        col.Item().Row(row =>
                        {
                            // LEFT: Heading only
                            row.RelativeItem().Text("Contact Resistance Report (in Milli Ohms)")
                                .FontSize(14)
                                .Bold();

                            // RIGHT: Company details
                            row.ConstantItem(350).AlignRight().Column(right =>
                            {
                                right.Item().Text("Name of the Firm :").Bold();
                                right.Item().Text("NORTHWIND TEST SYSTEMS").Bold();
                            });
                        });

                        // Horizontal Line
                        col.Item().PaddingVertical(5).LineHorizontal(1);

                    });

                    page.Content().PaddingVertical(10).Column(col =>
                    {
                        // The source path is printed as resolved, including any ".csv" that was
                        // added. The record count covers data lines after blank lines are removed.
                        col.Item().Text($"Source File: {csvPath}\n" + $"Total Records: {dataRows.Count}").FontSize(9);
                        col.Item().PaddingVertical(5);
                        col.Item().Table(table =>
                        {
                            table.ColumnsDefinition(columns =>
                            {
                                // Each header field gets an equal relative share of the width.
                                // With 10 fields, each column is about 80 points wide.
                                foreach (var h in header)
                                {
                                    columns.RelativeColumn();
                                }
                            });

                            table.Header(h =>
                            {
                                foreach (var hCell in header)
                                {
                                    // This styling matches HeaderCell except that the text is
                                    // SemiBold rather than Bold.
                                    h.Cell().Background(Colors.Grey.Lighten2).Border(1).AlignCenter().AlignMiddle().Text(hCell).SemiBold();
                                }
                            });

                            foreach (var row in dataRows)
                            {
                                // The loop runs over the header length, not the row length. A
                                // short row is padded with empty cells so the next row still
                                // starts in the first column, and fields beyond the header count
                                // are dropped.
                                for (int i = 0; i < header.Length; i++)
                                {
                                    table.Cell().Border(1).AlignMiddle().PaddingVertical(1)
                                          .Text(i < row.Length ? row[i] : "").AlignCenter();
                                }
                            }
                        });
                    });

                    page.Footer()
                    .AlignRight().Text(txt =>
                    {
                        txt.Span("Generated on: ");
                        // Unlike the grid reports, this date comes from the machine clock at the
                        // moment of generation.
                        txt.Span(DateTime.Now.ToString("dd-MM-yyyy")).SemiBold();
                        txt.Span("    |    Tested By: ____________________________");
                    });
                });
            }).GeneratePdf(outPath);
        }

        /// <summary>
        /// Adds one grey, bordered, centred, bold cell to a table header. Each call takes the next
        /// free header slot, so callers must call it once per column, in column order.
        /// </summary>
        static void HeaderCell(TableCellDescriptor cell, string text)
        {
            cell.Cell()
                .Background(Colors.Grey.Lighten2)
                .Border(1)
                .AlignCenter()
                .AlignMiddle()
                .Text(text).Bold();
        }

        /// <summary>
        /// Adds one bordered, centred cell to the table body in the next free slot. A null value
        /// prints as empty text, and any other value prints through its ToString.
        /// </summary>
        static void BodyCell(TableDescriptor table, object value)
        {
            table.Cell()
                .Border(1)
                .AlignMiddle()
                .PaddingVertical(1)
                .Text(value?.ToString() ?? "").AlignCenter();
        }

        /// <summary>
        /// Returns the same header styling as a container transform, with 2 points of padding
        /// added. GenerateRelayReport passes it to Element after setting RowSpan or ColumnSpan,
        /// which HeaderCell cannot do.
        /// </summary>
        static IContainer HeaderBox(IContainer container)
        {
            return container
                .Border(1)
                .Background(Colors.Grey.Lighten2)
                .Padding(2)
                .AlignCenter()
                .AlignMiddle();
        }

        /// <summary>
        /// Eight-column report of currents, voltage drop and contact resistance. It reads the grid
        /// cells rel_no, pu_a, da_a, va_a, cnrfr_mo, cnrbk_mo and result, and numbers the rows
        /// itself instead of reading sl_no.
        /// </summary>
        public static void GenerateECR(DataGridView dataGridView,string pdfPathToSave,Relay relay, string totalQty, string dateTime)
        {
            Document.Create(container =>
            {

                container.Page(page =>
                {
                    page.Size(PageSizes.A4.Landscape()); // same as Report 1
                    page.Margin(20);
                    page.PageColor(Colors.White);
                    page.DefaultTextStyle(x => x.FontSize(9));


       
                    // =============================
                    //           HEADER
                    // =============================
                    page.Header().Column(col =>
                    {
                        col.Item().AlignRight().Text(text => { text.Span("Page "); text.CurrentPageNumber(); });
                        col.Item().Row(row =>
                        {
                            row.RelativeItem().Column(left =>
                            {
                                // Unlike the other grid reports, the quantities here carry no "
                                // Nos." suffix.
                                left.Item().Text("Total Quantity : " + totalQty).Bold();
                                left.Item().Text($"Sample Quantity : {dataGridView.RowCount}");
                                // Only parts [0] and [1] of relay.Name are read, so two
                                // comma-separated parts are enough here.
                                left.Item().Text("Relay Style : " + relay.Name.Split(',')[0]);
                                left.Item().Text("Configuration : " + relay.Name.Split(',')[1]);
                            });

                            // Three equal RelativeItems split the header row into thirds, with the
                            // title centred in the middle third.
                            row.RelativeItem().AlignCenter().AlignMiddle().Text("Computerized Relay Automatic Test Report")
                               .FontSize(11).Bold();

                            row.RelativeItem().Column(right =>
                            {
                                right.Item().AlignRight().Text("Name of the Firm :").Bold();
                                right.Item().AlignRight().Text("NORTHWIND TEST SYSTEMS").Bold();
                            });
                        });

                        

                        col.Item().PaddingVertical(5).LineHorizontal(1);
                    });

                    // =============================
                    //           CONTENT
                    // =============================
                    page.Content().PaddingVertical(10).Element(content =>
                    {
                        content.Table(table =>
                        {
                            table.ColumnsDefinition(columns =>
                            {
                                // The serial column is fixed at 35 points. The seven relative
                                // columns share about 767 points, roughly 110 each.
                                columns.ConstantColumn(35);   // Sl.No
                                columns.RelativeColumn();     // Relay No
                                columns.RelativeColumn();     // PU
                                columns.RelativeColumn();     // DA
                                columns.RelativeColumn();     // Voltage Drop
                                columns.RelativeColumn();     // CNR Front
                                columns.RelativeColumn();     // CNR Back
                                columns.RelativeColumn();     // Result
                            });

                            // ===== TABLE HEADER =====
                            table.Header(header =>
                            {
                                HeaderCell(header,"Sl.No");
                                HeaderCell(header, "Relay No");
                                HeaderCell(header, "Pick up Current (mA)");
                                HeaderCell(header, "Drop Away Current (mA)");
                                HeaderCell(header, "Voltage Drop @150mA (V)");
                                // Front is listed before Back here. The data cells below read
                                // cnrfr_mo before cnrbk_mo to keep the same order.
                                HeaderCell(header, "Contact Resistance Front (mΩ)");
                                HeaderCell(header, "Contact Resistance Back (mΩ)");
                                HeaderCell(header, "Result");
                            });

                            // Serial numbers count only the rows printed. Skipped FAILED rows
                            // therefore leave no gaps in the numbering.
                            int sl = 1;

                            // ===== TABLE DATA =====
                            foreach (DataGridViewRow row in dataGridView.Rows)
                            {
                                // The new row is skipped; a row with no result yet is printed.
                                if (row.IsNewRow || row.Cells["result"].Value?.ToString()=="FAILED") continue;

                                // Post-increment prints the current number and then advances it.
                                // The first printed row shows 1 and the next shows 2, even if
                                // FAILED rows lie between them in the grid.
                                BodyCell(table, sl++);
                                BodyCell(table, row.Cells["rel_no"].Value);
                                BodyCell(table, row.Cells["pu_a"].Value);
                                BodyCell(table, row.Cells["da_a"].Value);
                                BodyCell(table, row.Cells["va_a"].Value);
                                BodyCell(table, row.Cells["cnrfr_mo"].Value);
                                BodyCell(table, row.Cells["cnrbk_mo"].Value);
                                BodyCell(table, row.Cells["result"].Value);
                            }
                        });
                    });

                    // =============================
                    //           FOOTER
                    // =============================
                    page.Footer()
                    .AlignRight().Text(text =>
                    {
                        text.Span("Generated on : ");
                        
                        // Parsing follows the same culture and FormatException rule as the other
                        // footers.
                        text.Span(DateTime.Parse(dateTime).ToString("dd-MM-yyyy")).SemiBold();
                        text.Span("    Tested By : __________________________");
                    });
                });
            }).GeneratePdf(pdfPathToSave);
        }



        /// <summary>
        /// Writes a 19-column report for a relay with left and right halves. It differs from the
        /// other grid reports in that it copies every grid cell in grid order, rather than reading
        /// cells by name.
        /// </summary>
        public static void GenerateRelayReport(DataGridView dataGridView,string pdfPathToSave, Relay relay, string totalQty, string dateTime)
        {
            Document.Create(container =>
            {
                container.Page(page =>
                {
                    page.Size(PageSizes.A4.Landscape());
                    // The smaller margin and font make room for 19 columns. With about 812 points
                    // of width, each equal relative column gets roughly 43 points.
                    page.Margin(15);
                    page.DefaultTextStyle(x => x.FontSize(7));
                    page.PageColor(Colors.White);
                    // ---------- header ----------
                    page.Header().Column(col =>
                    {


                        // Right side: Page number
                        col.Item().AlignRight().Text(text => { text.Span("Page "); text.CurrentPageNumber(); });

                        // Left side: Quantities
                        // ---------- SPLIT: LEFT + RIGHT ----------
                        col.Item().Row(row =>
                        {
                            // LEFT SIDE
                            row.RelativeItem().Column(left =>
                            {
                                left.Item().Text("Total Quantity : " + totalQty + " Nos.").Bold();
                                left.Item().Text($"Sampling Quantity : {dataGridView.RowCount} Nos.");
                                left.Item().Text("Relay Style : " + relay.Name.Split(',')[0] + " " + relay.Name.Split(',')[2]);
                                left.Item().Text("Configuration : " + relay.Name.Split(',')[1]);
                            });

                            // RIGHT SIDE
                            row.ConstantItem(360).Column(right =>
                            {
                                right.Item().Text("Name of the Firm :").Bold();
                                right.Item().Text("NORTHWIND TEST SYSTEMS").Bold();
                                right.Item().PaddingTop(5).Text("Computerized Relay Automatic Test Report");
                            });
                        });

                        // Horizontal Line
                        col.Item().PaddingVertical(5).LineHorizontal(1);

                    });

                    // ---------- CONTENT ----------
                    page.Content().PaddingVertical(5).Element(content =>
                    {
                        content.Table(table =>
                        {
                            // ---------- COLUMN DEFINITIONS ----------
                            table.ColumnsDefinition(columns =>
                            {
                                columns.RelativeColumn(); // SL No
                                columns.RelativeColumn(); // Relay No

                                // Fourteen columns, seven under the LH group and seven under the
                                // RH group, so the table has 2 + 14 + 3 = 19 columns in all.
                                for (int i = 0; i < 14; i++)
                                    columns.RelativeColumn(); // LH + RH

                                columns.RelativeColumn(); // Con Front
                                columns.RelativeColumn(); // Con Back
                                columns.RelativeColumn(); // Result
                            });

                            // ---------- HEADER ROWS ----------
                            table.Header(header =>
                            {
                                // ---- GROUP HEADER ----
                                header.Cell().RowSpan(2).Element(HeaderBox).Text("SL No");
                                // The first header row is laid out left to right. SL No and Relay
                                // No span two rows, LH and RH span seven columns each, and the
                                // last three cells again span two rows.
                                header.Cell().RowSpan(2).Element(HeaderBox).Text("Relay No");

                                // This span covers table columns 3 to 9, and the RH span that
                                // follows covers columns 10 to 16.
                                header.Cell().ColumnSpan(7).Element(HeaderBox)
                                      .Text("LH RELAY").Bold();

                                header.Cell().ColumnSpan(7).Element(HeaderBox)
                                      .Text("RH RELAY").Bold();

                                header.Cell().RowSpan(2).Element(HeaderBox)
                                      .Text("Contact Resistance Front (mili ohm)");

                                header.Cell().RowSpan(2).Element(HeaderBox)
                                      .Text("Contact Resistance Back (mili ohm)");

                                header.Cell().RowSpan(2).Element(HeaderBox)
                                      .Text("Result");

                                // ---- LH SUB HEADERS ----
                                HeaderCell(header, "Coil Resistance at 20 Deg. Cel. (Ohm)");
                                // The fourteen sub-header cells fill the second header row.
                                // Columns 1, 2 and 17 to 19 are already taken by the two-row
                                // cells, so these cells land under LH and RH in order.
                                HeaderCell(header, "PU RH DeEnergized (v)");
                                HeaderCell(header, "DA RH DeEnergized (v)");
                                HeaderCell(header, "PU +ve RH Energized (v)");
                                HeaderCell(header, "DA +ve RH Energized (v)");
                                HeaderCell(header, "PU -ve RH Energized (v)");
                                HeaderCell(header, "DA -ve RH Energized (v)");

                                // ---- RH SUB HEADERS ----
                                HeaderCell(header, "Coil Resistance at 20 Deg. Cel. (Ohm)");
                                HeaderCell(header, "PU LH DeEnergized (v)");
                                HeaderCell(header, "DA LH DeEnergized (v)");
                                HeaderCell(header, "PU +ve LH Energized (v)");
                                HeaderCell(header, "DA +ve LH Energized (v)");
                                HeaderCell(header, "PU -ve LH Energized (v)");
                                HeaderCell(header, "DA -ve LH Energized (v)");
                            });

                            // ---------- DATA ROWS ----------
                            foreach (DataGridViewRow row in dataGridView.Rows)
                            {
                                // The new row is skipped; a row with no result yet is printed.
                                if (row.IsNewRow) continue;
                                else if (row.Cells["result"].Value?.ToString() == "FAILED") continue;

                                // Every grid cell is written in the grid's column order. The grid
                                // must have exactly the 19 table columns in this order, because a
                                // different count shifts values into neighbouring rows of the PDF.
                                foreach (DataGridViewCell cell in row.Cells)
                                {
                                    BodyCell(table, cell.Value);
                                }
                            }
                        });
                    });
                    // ---------- footer ----------

                    page.Footer()
                    
                    .AlignRight().Text(txt =>
                    {
                        txt.Span("Generated on: ");
                        // The footer date follows the same DateTime.Parse rule as the other grid
                        // reports.
                        txt.Span(DateTime.Parse(dateTime).ToString("dd-MM-yyyy")).SemiBold();
                        txt.Span("    |    Tested By: _______________________________");
                    });
                });
            }).GeneratePdf(pdfPathToSave);
        }
    }
}
