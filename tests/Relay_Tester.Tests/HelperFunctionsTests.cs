/*
 * Checks the contact-mask helpers and the report loader against the relay catalogue. Masks are
 * four hex digits built from a relay's contact list, and their complements flip every bit, as
 * "3333" becomes "CCCC". One test checks each catalogue name against its contact list, another the
 * null, empty and non-hex branches, and the last how LoadPreviousReport turns lines into grid
 * columns and rows.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Relay_Tester;
using Xunit;

public class HelperFunctionsTests
{
    static RelayContactType[] Contacts(string name) => RelayType.Relays.Single(r => r.Name == name).RelayContacts;

    [Theory]
    [InlineData("QNN1, 4F4B, 24VDC", "3333", "CCCC")]
    [InlineData("QNN1, 6F2B, 24VDC", "3003", "CFFC")]
    public void ContactMasksOfTheCatalogueMatchTheCommandsTheTestWindowSends(string name, string mask, string complement)
    {
        Assert.Equal(mask, HelperFunctions.GetRelayHexString(Contacts(name)));
        Assert.Equal(complement, HelperFunctions.GetComplementHexString(Contacts(name)));
        // The string overload must give the same complement as the contact-list overload; 3 is
        // 0011 and C is 1100.
        Assert.Equal(complement, HelperFunctions.GetComplementHexString(mask));
    }

    [Fact]
    public void EveryCatalogueEntryHasItsFrontAndBackContactsInTheRatioItsNameGives()
    {
        // Front contacts are the NO ones and back contacts the NC ones; "6F2B" has three NO per NC.
        foreach (var relay in RelayType.Relays)
        {
            // The second comma-separated part, such as " 6F2B", gives front 6 and back 2; an "H"
            // may stand before the F.
            var match = Regex.Match(relay.Name.Split(',')[1], @"(\d+)H?F(\d+)B");
            int front = int.Parse(match.Groups[1].Value), back = int.Parse(match.Groups[2].Value);
            int no = relay.RelayContacts.Count(c => c == RelayContactType.NO), nc = relay.RelayContacts.Count(c => c == RelayContactType.NC);
            // Cross-multiplying tests the ratio without division: 6 NO and 2 NC under 6F2B give
            // 6·2 == 2·6.
            Assert.True(no * back == nc * front, relay.Name + ": " + no + " NO, " + nc + " NC");
        }
    }

    [Fact]
    public void EmptyContactListsAndNonHexTextTakeTheirOwnBranches()
    {
        // A null or empty contact list gives all zero bits, and its complement gives all ones.
        Assert.Equal("0000", HelperFunctions.GetRelayHexString(null));
        Assert.Equal("0000", HelperFunctions.GetRelayHexString(new RelayContactType[0]));
        Assert.Equal("FFFF", HelperFunctions.GetComplementHexString((RelayContactType[])null));
        Assert.Equal("FFFF", HelperFunctions.GetComplementHexString(new RelayContactType[0]));
        Assert.Throws<FormatException>(() => HelperFunctions.GetComplementHexString("XYZ"));
    }

    [Fact]
    public void LoadPreviousReportTakesTheHeaderFromTheSecondLineAndARowFromEachLineAfter()
    {
        var lines = new[] { "Report of 01-02-2026", "sl_no,rel_no,result", "1,R-7,PASSED", "2,R-8,FAILED" };
        // The title line is skipped, the second line supplies the column names, and every further
        // line becomes a row of string cells.
        var grid = HelperFunctions.LoadPreviousReport(new DataGridView(), RelayType.Relays[0], lines);

        Assert.Equal(new[] { "sl_no", "rel_no", "result" }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Name));
        // A new DataGridView allows adding rows, so its placeholder new row is left out of the
        // count.
        var rows = grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).ToList();
        Assert.Equal(2, rows.Count);
        Assert.Equal("R-8", rows[1].Cells["rel_no"].Value);
        Assert.Equal("FAILED", rows[1].Cells["result"].Value);
    }
}
