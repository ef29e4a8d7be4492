using System;
using System.Linq;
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
        Assert.Equal(complement, HelperFunctions.GetComplementHexString(mask));
    }

    [Fact]
    public void EmptyContactListsAndNonHexTextTakeTheirOwnBranches()
    {
        Assert.Equal("0000", HelperFunctions.GetRelayHexString(null));
        Assert.Equal("0000", HelperFunctions.GetRelayHexString(new RelayContactType[0]));
        Assert.Equal("1111", HelperFunctions.GetComplementHexString((RelayContactType[])null));
        Assert.Equal("1111", HelperFunctions.GetComplementHexString(new RelayContactType[0]));
        Assert.Throws<FormatException>(() => HelperFunctions.GetComplementHexString("XYZ"));
    }

    [Fact]
    public void LoadPreviousReportTakesTheHeaderFromTheSecondLineAndARowFromEachLineAfter()
    {
        var lines = new[] { "Report of 01-02-2026", "sl_no,rel_no,result", "1,R-7,PASSED", "2,R-8,FAILED" };
        var grid = HelperFunctions.LoadPreviousReport(new DataGridView(), RelayType.Relays[0], lines);

        Assert.Equal(new[] { "sl_no", "rel_no", "result" }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Name));
        var rows = grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).ToList();
        Assert.Equal(2, rows.Count);
        Assert.Equal("R-8", rows[1].Cells["rel_no"].Value);
        Assert.Equal("FAILED", rows[1].Cells["result"].Value);
    }
}
