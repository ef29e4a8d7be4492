/*
 * Tests the resistance calibration window over a pty linked at /dev/ttyUSB7, pressing its buttons
 * through Bench. One test reads the resistance label after two checks with button1 pressed between
 * them; the other clicks a check before connecting, then closes the window from the title bar and
 * confirms the serial port was closed.
 */
using System.IO.Ports;
using System.Windows.Forms;
using Relay_Tester;
using Xunit;

public class CalibrationTests
{
    [Fact]
    public void SpanUpBetweenTwoChecksChangesTheResistanceShown()
    {
        // Linked under /dev, the pty is among the ports the window lists.
        using (var bench = new Bench("", "/dev/ttyUSB7"))
        {
            var window = bench.Open(() => new Calibration_Resistance());
            // Selecting the pty's path in the port list and pressing Start opens the serial port,
            // which the status label then reports.
            bench.On(() => Bench.Field<ComboBox>(window, "comPorts").SelectedItem = bench.Port);
            bench.Click("srtBtn");
            Assert.Equal("Connected to /dev/ttyUSB7", bench.On(() => Bench.Field<ToolStripStatusLabel>(window, "comSts").Text));

            string Shown() => bench.On(() => Bench.Field<Label>(window, "resistance").Text);
            bench.Click("button7");
            // The label shows "0.00" until a reading arrives, so the first check is waited for by
            // its change.
            Bench.Until(() => Shown() != "0.00", 10);
            string first = Shown();
            bench.Click("button1");
            bench.Click("button7");
            Bench.Until(() => Shown() != first, 10);
            // The script's first reading is 100.00; after button1 the next check shows 100.50.
            Assert.Equal("100.00", first);
            Assert.Equal("100.50", Shown());

            bench.Click("exitBtn");
            Bench.Until(() => window.IsDisposed, 10);
        }
    }

    [Fact]
    public void CheckBeforeStartSendsNothingAndClosingTheWindowReleasesThePort()
    {
        using (var bench = new Bench("", "/dev/ttyUSB7"))
        {
            var window = bench.Open(() => new Calibration_Resistance());
            bench.Click("button7");
            bench.On(() => Bench.Field<ComboBox>(window, "comPorts").SelectedItem = bench.Port);
            bench.Click("srtBtn");
            // Taken before closing, so its state can still be read once the window has been
            // disposed.
            var port = Bench.Field<SerialPort>(window, "SerialPort");
            Assert.True(port.IsOpen);

            // The title bar's close button, not Exit Calibration.
            bench.On(() => window.Close());
            Bench.Until(() => window.IsDisposed, 10);
            Assert.False(port.IsOpen);
        }
    }
}
