/*
 * Test helpers for reports: Text extracts a written PDF's text, Folder gives each test a fresh
 * temporary folder, and Grid builds a DataGridView from column names and row values.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

/// <summary>Test helpers: a grid like the program's, a temporary folder, and a PDF's text through pdftotext.</summary>
static class Pdf
{
    public static string Text(string path)
    {
        Xunit.Assert.True(File.Exists(path), path + " was not written");
        // -layout keeps each table row on one line, so tests can match rows with regular
        // expressions; "-" sends the text to standard output.
        var info = new ProcessStartInfo("pdftotext", "-layout \"" + path + "\" -") { UseShellExecute = false, RedirectStandardOutput = true };
        using (var process = Process.Start(info))
        {
            // Reading all output before WaitForExit keeps the process from blocking on a full
            // pipe.
            string text = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return text;
        }
    }

    public static string Folder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "relay_tester_" + Path.GetRandomFileName());
        Directory.CreateDirectory(folder);
        return folder;
    }

    public static DataGridView Grid(string[] columns, params object[][] rows)
    {
        // Without the extra new row, Rows holds only the data rows given here.
        var grid = new DataGridView { AllowUserToAddRows = false };
        foreach (var column in columns)
            grid.Columns.Add(column, column);
        foreach (var row in rows)
            grid.Rows.Add(row);
        return grid;
    }
}
