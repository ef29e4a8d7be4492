/*
 * Drives a serial-connected relay test instrument from a Windows Forms window and fills one
 * results-grid row per relay with coil resistance, pick-up, drop-out and contact resistance
 * readings. Serial bytes arrive on a worker thread in DataRec, are buffered under a lock, and are
 * parsed on the UI thread into carriage-return-terminated lines. HandleMessage turns each line
 * into a device state or, for "key=value" lines, passes it to HandleResult, which writes grid
 * cells and, for multi-step tests, sends the next command itself. A 200 ms timeout timer polls
 * with "?B" while the device is working and fails the test once it stops without a result, while a
 * second timer mirrors the state in the status bar and enables or disables the control buttons.
 * When the contact test finishes, the row is judged against the relay's specs and saved, and the
 * report button writes PDFs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;

namespace Relay_Tester
{
    public class DualCoreTestWindow : Form
    {
        /// <summary>
        /// Device states set by instrument replies and by the send paths. devState_Tick disables
        /// the control panel only in Busy and CommandSent, and OnTimeout re-polls only in those two
        /// states.
        /// </summary>
        private enum DeviceState
        {
            Idle,
            CommandSent,
            WaitingForResult,
            Busy,
            Completed,
            Error
        }


        /// <summary>
        /// Shared by the reply handler, both timers and the buttons. All of them run on the UI
        /// thread, because serial data is marshalled there with BeginInvoke and Forms timers tick
        /// there.
        /// </summary>
        private DeviceState currentState = DeviceState.Idle;
        /// <summary>
        /// Stamped at every send. TimeoutTick measures the 5 s limit from this value, and
        /// instrument replies do not restamp it.
        /// </summary>
        DateTime lastActivityTime;
        RelayContactType lastContactType = RelayContactType.NS;
        private bool isContactTestFinish = true;

        SerialPort serialPort = new SerialPort();
        /// <summary>
        /// Ticks every 200 ms and compares elapsed time against timeoutLimit, so a stall is acted
        /// on between 5.0 and about 5.2 s after the last stamp.
        /// </summary>
        System.Windows.Forms.Timer timeoutTimer = new System.Windows.Forms.Timer();

        readonly TimeSpan timeoutLimit = TimeSpan.FromSeconds(5);
        Relay relayType = null;
        /// <summary>
        /// DataRec appends to this buffer on the serial thread and ProcessRxBuffer drains it on the
        /// UI thread. Both sides take the same lock.
        /// </summary>
        private readonly StringBuilder _rxBuffer = new StringBuilder();
        /// <summary>
        /// Pairs of a 1-based contact number and its type, with all NC entries first and all NO
        /// entries after them. BuildContactTestQueue rebuilds it for each contact run.
        /// </summary>
        List<(int contactNo, RelayContactType type)> contactTestQueue;


        /// <summary>
        /// Grid row that receives every result. Only NewRelayInit changes it, so all readings go to
        /// the most recently added relay.
        /// </summary>
        int rowIndex = 0;
        /// <summary>
        /// Read only by the CR branch of HandleResult to tell the first coil reply from the second.
        /// </summary>
        string prevCommand = "";

        /// <summary>
        /// Chosen from the relay name in the constructor. It selects which command string each test
        /// step sends.
        /// </summary>
        enum RelayConfiguration
        {
            F4B4,
            F6B2
        }

        RelayConfiguration relayConfig = RelayConfiguration.F4B4;

        /// <summary>
        /// Readings from the current contact run. It is cleared when a run starts and reduced to
        /// maxima in OnTestFinished.
        /// </summary>
        List<ContactResult> contactResults = new List<ContactResult>();
        /// <summary>
        /// Despite the name, this becomes true when the first NO entry of the queue is reached. It
        /// makes "#CNT125" go out once per run, before that contact's command.
        /// </summary>
        bool isFirstNCTest = false;
        /// <summary>
        /// Stays at -1 before a run. SendNextContactTest increments it before use, so while a CN
        /// reply is handled it still points at the contact just measured.
        /// </summary>
        int currentContactIndex = -1;
        private GroupBox testGroupCMD;
        private Button button6;
        private Button button5;
        private Button button4;
        private Button button3;
        private Button button2;
        private Button button1;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel comStsLbl;
        private ToolStripStatusLabel devSts;
        private GroupBox groupBox2;
        private Label TestResult;
        private Label RelayName;
        private DataGridView resultTbl;
        private System.Windows.Forms.Timer devState;
        private ToolStripProgressBar progreesBar;
        private ToolStripStatusLabel relayConfigLbl;
        private Button validAndPrintBtn;
        private Label totalQttyLbl;
        private TextBox totalQtyTxt;
        private Button newRelay;
        private Label label1;
        private DateTimePicker dateTimePicker1;
        private TextBox debug;
        /// <summary>
        /// CSV path picked in the Load handler. It stays empty if that dialog is cancelled.
        /// </summary>
        string fileNameContactResitance = "";
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Any exception here, including an unopenable port or a relay name without a comma, shows
        /// a message and calls Application.Exit.
        /// </summary>
        public DualCoreTestWindow(string ComName, Relay RelayType)
        {
            InitializeComponent();

            try
            {
                serialPort.BaudRate = 57600;
                serialPort.PortName = ComName;
                // The handler is attached before Open, so data that arrives right after opening is
                // not missed.
                serialPort.DataReceived += DataRec;
                comStsLbl.Text = ComName;
                relayType = RelayType;


                serialPort.Open();
                devSts.Text = "Status: Connected";
                TestResult.Text = "";
                RelayName.Text = RelayType.Name;
                InitGrid();

                // The configuration comes from the second comma-separated field of the relay name,
                // trimmed. For example, "X, 6F2B" splits into "X" and " 6F2B", and the trimmed
                // "6F2B" selects F6B2.
                if (RelayType.Name.Split(',')[1].Trim() == "6F2B")
                {
                    relayConfig = RelayConfiguration.F6B2;
                    relayConfigLbl.Text = "Relay Configuration : 6 Front 2 Back";
                }
                else if (RelayType.Name.Split(',')[1].Trim() == "4F4B")
                {
                    relayConfig = RelayConfiguration.F4B4;
                    relayConfigLbl.Text = "Relay Configuration : 4 Front 4 Back";

                }
                else
                {
                    MessageBox.Show("Unsupported Relay Configuration! Application Exiting !", "Configuration Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Application.Exit();
                }

                // Adds the first grid row and asks for its relay details before any test can run.
                NewRelayInit();
                progreesBar.Value = 0;
                progreesBar.Style = ProgressBarStyle.Blocks;
            }
            catch (Exception err)
            {
                MessageBox.Show("Device Access Error! \n" + err.Message, "Port Error Application Exiting !", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
            }

        }
        /// <summary>
        /// Runs on a serial-port worker thread. ReadExisting may return part of a line or several
        /// lines, so the text is only appended here. Parsing is queued onto the UI thread so that
        /// handlers can touch controls. Exceptions are only written to the debug output.
        /// </summary>
        void DataRec(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                string raw = serialPort.ReadExisting();
                Debug.Write("RAW-->" + raw);

                lock (_rxBuffer)
                {
                    _rxBuffer.Append(raw);
                }

                this.BeginInvoke(new Action(ProcessRxBuffer));
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex);
            }
        }


        /// <summary>
        /// Takes out every complete line and leaves any unterminated tail in the buffer for the
        /// next call. For example, "OK\r\nCR=12" yields "OK" and leaves "\nCR=12". Once "3.4\r"
        /// arrives, the line is "\nCR=123.4", and Trim strips the leading LF to give "CR=123.4".
        /// </summary>
        void ProcessRxBuffer()
        {
            while (true)
            {
                string message;

                lock (_rxBuffer)
                {
                    int index = _rxBuffer.ToString().IndexOf('\r');
                    if (index < 0) return;

                    message = _rxBuffer.ToString(0, index).Trim('\r', '\n');
                    _rxBuffer.Remove(0, index + 1);
                }



                // Called outside the lock, so the sends and sleeps done by result handlers never
                // hold the buffer against DataRec.
                HandleMessage(message);
            }
        }

        /// <summary>
        /// BUSY, OK and IDLE must match exactly, any line starting with NOK means Error, and any
        /// line with "=" is a result. Other lines change nothing. Completed is set before
        /// HandleResult, which may replace it with CommandSent when it sends a follow-up step. For
        /// example, "QU=3,0,12.5" gives the key "QU" and the value "3,0,12.5". Split breaks at
        /// every "=", so the value is only the text between the first and second "=".
        /// </summary>
        void HandleMessage(string msg)
        {
            msg = msg.Trim();
            Debug.WriteLine(msg);

            if (msg == "BUSY")
            {
                currentState = DeviceState.Busy;
            }
            else if (msg == "OK")
            {
                // Command accepted
                currentState = DeviceState.CommandSent;
            }
            else if (msg == "IDLE")
            {
                currentState = DeviceState.Idle;
            }
            else if (msg.StartsWith("NOK"))
            {
                currentState = DeviceState.Error;
            }
            else if (msg.Contains("="))
            {
                currentState = DeviceState.Completed;

                // Result message
                var parts = msg.Split('=');
                string testType = parts[0].Trim();
                string value = parts[1].Trim();


                HandleResult(testType, value);
            }
        }



        /// <summary>
        /// Dispatches on the result key. CR, QU and EA each run a multi-step sequence in which
        /// every reply triggers the next command, and CN advances the contact queue. Any other key
        /// is ignored.
        /// </summary>
        void HandleResult(string testType, string value)
        {
            Debug.WriteLine("Result received: " + testType + " = " + value);

            switch (testType)
            {
                case "CR":
                    // First coil reply after button1. It is stored as RH, and "?CR4" is sent and
                    // recorded in prevCommand, so the next CR reply takes the else branch. For
                    // example, "CR=310" and then "CR=305" shows "Coil Resistance : RH 310 / LH
                    // 305". Any CR reply that does not follow "?CR3" is written to the LH cell.
                    if (prevCommand == "?CR3\r")
                    {
                        currentState = DeviceState.CommandSent;
                        lastActivityTime = DateTime.Now;
                        serialPort.Write("?CR4\r");
                        prevCommand = "?CR4\r";

                        // Restarting the timer after each send gives the new command a full 5 s
                        // window. Removing the handler before adding it keeps a single
                        // subscription however often this runs.
                        timeoutTimer.Stop();
                        timeoutTimer.Interval = 200;
                        timeoutTimer.Tick -= TimeoutTick;
                        timeoutTimer.Tick += TimeoutTick;
                        timeoutTimer.Start();
                        Debug.Write("Sent-->" + prevCommand);

                        TestResult.Text = "Coil Resistance : RH " + value;
                        resultTbl.Rows[rowIndex].Cells["rh_coil_res"].Value = value;
                    }
                    else
                    {
                        TestResult.Text += " / LH " + value;
                        resultTbl.Rows[rowIndex].Cells["lh_coil_res"].Value = value;
                    }
                    break;

                case "QU":
                    ManageQUTestResult(value);
                    break;

                case "EA":
                    ManageLUTestResult(value);
                    break;

                case "CN":
                    // At this point the index still refers to the contact just measured (0-based).
                    // Adding 2 numbers the contact about to be sent, so the first reply shows "2
                    // of N". N counts every entry in RelayContacts, while the queue holds only NC
                    // and NO entries.
                    TestResult.Text = "Test in Progress " + (currentContactIndex + 2) + " of " + relayType.RelayContacts.Length;
                    // The reading is the second comma-separated field. It must be recorded before
                    // SendNextContactTest advances the index, because ContactResistanceTest looks
                    // up the contact at the current index.
                    ContactResistanceTest(value.Split(',')[1]);
                    SendNextContactTest();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// The value has the form "side,step,reading", where side is 3 or 4 and step is 0 to 2.
        /// Replies 3,0 / 3,1 / 3,2 / 4,0 / 4,1 each store the reading and send the next of the six
        /// drop-out commands, and 4,2 stores the last reading and ends the sequence. Replies with
        /// other side or step values are ignored, and a value with fewer than three fields throws.
        /// </summary>
        private void ManageLUTestResult(string value)
        {
            string[] parts = value.Split(',');


            if (parts[0] == "3")
            {
                if (parts[1] == "0")
                {
                    // Preparation runs before the write, so each next command goes out about 9 s
                    // after the previous reply.
                    PrepareNextStep();
                    if(relayConfig == RelayConfiguration.F4B4) serialPort.Write("$E231CC33\r");
                    else if(relayConfig == RelayConfiguration.F6B2) serialPort.Write("$E231CF03\r");
                    TestResult.Text = "Drop Out : Running 2 of 6 (RH +Ve LH Energized)";
                    resultTbl.Rows[rowIndex].Cells["rh_da_lh_de"].Value = parts[2];
                }
                else if (parts[1] == "1")
                {
                    PrepareNextStep();
                    if (relayConfig == RelayConfiguration.F4B4) serialPort.Write("$E232CC33\r");
                    else if (relayConfig == RelayConfiguration.F6B2) serialPort.Write("$E232CF03\r");
                    TestResult.Text = "Drop Out : Running 3 of 6 (RH -Ve LH Energized)";
                    resultTbl.Rows[rowIndex].Cells["rh_vep_da_lh_en"].Value = parts[2];
                }
                else if (parts[1] == "2")
                {
                    PrepareNextStep();
                    if (relayConfig == RelayConfiguration.F4B4) serialPort.Write("$E240CCCC\r");
                    else if (relayConfig == RelayConfiguration.F6B2) serialPort.Write("$E240CFFC\r");
                    TestResult.Text = "Drop Out : Running 4 of 6 (LH De-Energized)";
                    resultTbl.Rows[rowIndex].Cells["rh_ven_da_lh_en"].Value = parts[2];


                }
            }
            else if (parts[0] == "4")
            {
                // The second side repeats the three steps and fills the lh_* drop-out cells.
                if (parts[1] == "0")
                {
                    PrepareNextStep();
                    if (relayConfig == RelayConfiguration.F4B4) serialPort.Write("$E24133CC\r");
                    else if (relayConfig == RelayConfiguration.F6B2) serialPort.Write("$E24130FC\r");



                    TestResult.Text = "Drop Out : Running 5 of 6 (LH +Ve RH Energized)";
                    resultTbl.Rows[rowIndex].Cells["lh_da_rh_de"].Value = parts[2];
                }
                else if (parts[1] == "1")
                {
                    PrepareNextStep();
                    if (relayConfig == RelayConfiguration.F4B4) serialPort.Write("$E24233CC\r");
                    else if (relayConfig == RelayConfiguration.F6B2) serialPort.Write("$E24230FC\r");
                    TestResult.Text = "Drop Out : Running 6 of 6 (LH -Ve RH Energized)";
                    resultTbl.Rows[rowIndex].Cells["lh_vep_da_rh_en"].Value = parts[2];
                }
                else if (parts[1] == "2")
                {
                    // Final step: no command is sent, and the state stays Completed as
                    // HandleMessage left it.
                    resultTbl.Rows[rowIndex].Cells["lh_ven_da_rh_en"].Value = parts[2];
                    TestResult.Text = "Drop Out Test Completed";
                }
            }


        }

        /// <summary>
        /// Marks the step as sent, restarts timeout polling, then blocks the UI thread for 9 s.
        /// While it sleeps, no queued parsing or timer tick runs, but DataRec keeps appending to
        /// _rxBuffer on its own thread. lastActivityTime is stamped before the sleep, so the first
        /// tick after the caller's write already sees more than 5 s elapsed and, with the state
        /// CommandSent, sends a "?B" status query.
        /// </summary>
        private void PrepareNextStep()
        {
            currentState = DeviceState.CommandSent;
            lastActivityTime = DateTime.Now;


            timeoutTimer.Stop();
            timeoutTimer.Interval = 200;
            timeoutTimer.Tick -= TimeoutTick;
            timeoutTimer.Tick += TimeoutTick;
            timeoutTimer.Start();
            Thread.Sleep(9000);
        }

        /// <summary>
        /// Pick-up counterpart of ManageLUTestResult, with the preparation steps written out
        /// inline. Replies 3,0 to 4,1 store their reading and send the next of the six pick-up
        /// commands, and 4,2 stores the last reading. The readings go to the matching *_pu_*
        /// columns.
        /// </summary>
        private void ManageQUTestResult(string value)
        {
            if (value.Split(',')[0] == "3")
            {
                Debug.WriteLine("RH Side QU Result");

                if (value.Split(',')[1] == "0")
                {
                    currentState = DeviceState.CommandSent;
                    lastActivityTime = DateTime.Now;



                    Debug.Write("Incoming-->" + value.Split(',')[0]);

                    timeoutTimer.Stop();
                    timeoutTimer.Interval = 200;
                    timeoutTimer.Tick -= TimeoutTick;
                    timeoutTimer.Tick += TimeoutTick;
                    timeoutTimer.Start();
                    Thread.Sleep(9000);

                   

                    // The command is chosen by configuration. Since the constructor sets F4B4 or
                    // F6B2 before any button works, one of the two writes always runs.
                    if (relayConfig == RelayConfiguration.F4B4) serialPort.Write("$Q2313333\r");
                    else if (relayConfig == RelayConfiguration.F6B2) serialPort.Write("$Q2313003\r");

                    TestResult.Text = "Pick Up : Running 2 of 6 (RH +Ve LH Energized)";
                    resultTbl.Rows[rowIndex].Cells["rh_pu_lh_de"].Value = value.Split(',')[2];
                }
                else if (value.Split(',')[1] == "1")
                {
                    currentState = DeviceState.CommandSent;
                    lastActivityTime = DateTime.Now;



                    Debug.Write("Incoming-->" + value.Split(',')[0]);

                    timeoutTimer.Stop();
                    timeoutTimer.Interval = 200;
                    timeoutTimer.Tick -= TimeoutTick;
                    timeoutTimer.Tick += TimeoutTick;
                    timeoutTimer.Start();
                    Thread.Sleep(9000);

                    if (relayConfig == RelayConfiguration.F4B4) serialPort.Write("$Q2323333\r");
                    else if (relayConfig == RelayConfiguration.F6B2) serialPort.Write("$Q2323003\r");

                    TestResult.Text = "Pick Up : Running 3 of 6 (RH -Ve LH Energized)";
                    resultTbl.Rows[rowIndex].Cells["rh_vep_pu_lh_en"].Value = value.Split(',')[2];
                }
                else if (value.Split(',')[1] == "2")
                {
                    currentState = DeviceState.CommandSent;
                    lastActivityTime = DateTime.Now;



                    Debug.Write("Incoming-->" + value.Split(',')[0]);

                    timeoutTimer.Stop();
                    timeoutTimer.Interval = 200;
                    timeoutTimer.Tick -= TimeoutTick;
                    timeoutTimer.Tick += TimeoutTick;
                    timeoutTimer.Start();
                    Thread.Sleep(9000);
                    if (relayConfig == RelayConfiguration.F4B4) serialPort.Write("$Q240CC33\r");
                    else if (relayConfig == RelayConfiguration.F6B2) serialPort.Write("$Q240CF03\r");
                    TestResult.Text = "Pick Up : Running 4 of 6 (LH De-Energized)";
                    resultTbl.Rows[rowIndex].Cells["rh_ven_pu_lh_en"].Value = value.Split(',')[2];


                }
            }
            else if (value.Split(',')[0] == "4")
            {
                if (value.Split(',')[1] == "0")
                {
                    currentState = DeviceState.CommandSent;
                    lastActivityTime = DateTime.Now;



                    Debug.Write("Incoming-->" + value.Split(',')[0]);

                    timeoutTimer.Stop();
                    timeoutTimer.Interval = 200;
                    timeoutTimer.Tick -= TimeoutTick;
                    timeoutTimer.Tick += TimeoutTick;
                    timeoutTimer.Start();
                    Thread.Sleep(9000);
                    if (relayConfig == RelayConfiguration.F4B4) serialPort.Write("$Q2413333\r");
                    else if (relayConfig == RelayConfiguration.F6B2) serialPort.Write("$Q2413003\r");

                    TestResult.Text = "Pick Up : Running 5 of 6 (LH +Ve RH Energized)";
                    resultTbl.Rows[rowIndex].Cells["lh_pu_rh_de"].Value = value.Split(',')[2];
                }
                else if (value.Split(',')[1] == "1")
                {
                    currentState = DeviceState.CommandSent;
                    lastActivityTime = DateTime.Now;



                    Debug.Write("Incoming-->" + value.Split(',')[0]);

                    timeoutTimer.Stop();
                    timeoutTimer.Interval = 200;
                    timeoutTimer.Tick -= TimeoutTick;
                    timeoutTimer.Tick += TimeoutTick;
                    timeoutTimer.Start();
                    Thread.Sleep(9000);
                    if (relayConfig == RelayConfiguration.F4B4) serialPort.Write("$Q2423333\r");
                    else if (relayConfig == RelayConfiguration.F6B2) serialPort.Write("$Q2423003\r");

                    resultTbl.Rows[rowIndex].Cells["lh_vep_pu_rh_en"].Value = value.Split(',')[2];

                    TestResult.Text = "Pick Up : Running 6 of 6 (LH -Ve RH Energized)";
                }
                else if (value.Split(',')[1] == "2")
                {
                    // Last pick-up step: it stores the reading and sends no further command.
                    resultTbl.Rows[rowIndex].Cells["lh_ven_pu_rh_en"].Value = value.Split(',')[2];
                    TestResult.Text = "Pick Up Test Completed";
                }
            }
        }

        /// <summary>
        /// Shows Relay_Details modally and disposes it afterwards. Only the relay ID reaches the
        /// grid, and the serial number is written to the debug output alone.
        /// </summary>
        private void NewRelayInit()
        {
            using (Relay_Details modal = new Relay_Details())
            {
                // rowIndex is the new row, and every later result is written into it. For the
                // third relay it is 2, with SL No 3. Cancelling the dialog still adds the row,
                // without a relay number.
                rowIndex = resultTbl.Rows.Add();
                resultTbl.Rows[rowIndex].Cells["sl_no"].Value = rowIndex + 1;
                if (modal.ShowDialog() == DialogResult.OK)
                {
                    string newRelaySRNO = modal.newRelaySRNO;
                    string newRelayID = modal.newRelayID;

                    resultTbl.Rows[rowIndex].Cells["rel_no"].Value = newRelayID;


                    Debug.WriteLine(rowIndex + " " + newRelaySRNO + " " + newRelayID );
                }
            }
        }

        /// <summary>
        /// Runs every 200 ms from InitializeComponent onward. Busy shows red with a marquee bar,
        /// CommandSent shows blue with a half bar, and Idle, Completed and Error all reset the
        /// colours and re-enable the control panel.
        /// </summary>
        private void devState_Tick(object sender, EventArgs e)
        {
            devSts.Text = "Status: " + currentState;
            if (currentState == DeviceState.Busy)
            {
                devSts.BackColor = Color.Red;
                devSts.ForeColor = Color.White;
                testGroupCMD.Enabled = false;
                progreesBar.Value = 100;
                progreesBar.Style = ProgressBarStyle.Marquee;
            }
            else if (currentState == DeviceState.CommandSent)
            {
                devSts.ForeColor = Color.White;
                devSts.BackColor = Color.Blue;
                testGroupCMD.Enabled = false;
                progreesBar.Value = 50;
                progreesBar.Style = ProgressBarStyle.Blocks;
            }
            else
            {
                devSts.ForeColor = Color.Black;
                devSts.BackColor = Color.WhiteSmoke;
                testGroupCMD.Enabled = true;
                progreesBar.Value = 0;
                progreesBar.Style = ProgressBarStyle.Blocks;
            }
        }

        /// <summary>
        /// Column Names are the keys that HandleResult, OnTestFinished and EvaluateResult use for
        /// every cell lookup. Clearing first keeps a repeated call from duplicating columns.
        /// Because the grid is read-only and user row adding is off, rows come only from
        /// NewRelayInit.
        /// </summary>
        void InitGrid()
        {
            resultTbl.AutoGenerateColumns = false;
            resultTbl.AllowUserToAddRows = false;
            resultTbl.AllowUserToDeleteRows = false;
            resultTbl.ReadOnly = true;

            resultTbl.Columns.Clear();

            var col1 = new DataGridViewTextBoxColumn()
            {
                Name = "sl_no",
                HeaderText = "SL No"
            };

            resultTbl.Columns.Add(col1);
            var col2 = new DataGridViewTextBoxColumn()
            {
                Name = "rel_no",
                HeaderText = "Relay No"
            };
            resultTbl.Columns.Add(col2);

            var col3 = new DataGridViewTextBoxColumn()
            {
                Name = "lh_coil_res",
                HeaderText = "LH CoilRes.(ohm)"
            };
            resultTbl.Columns.Add(col3);

            var col4 = new DataGridViewTextBoxColumn()
            {
                Name = "lh_pu_rh_de",
                HeaderText = "LH PU RH Denerg(V)"
            };
            resultTbl.Columns.Add(col4);

            var col5 = new DataGridViewTextBoxColumn()
            {
                Name = "lh_da_rh_de",
                HeaderText = "LH DA RH Denerg(V)"
            };
            resultTbl.Columns.Add(col5);

            var col6 = new DataGridViewTextBoxColumn()
            {
                Name = "lh_vep_pu_rh_en",
                HeaderText = "LH PU +ve RH Energ."
            };
            resultTbl.Columns.Add(col6);

            var col7 = new DataGridViewTextBoxColumn()
            {
                Name = "lh_vep_da_rh_en",
                HeaderText = "LH DA +ve RH Energ."
            };
            resultTbl.Columns.Add(col7);

            var col8 = new DataGridViewTextBoxColumn()
            {
                Name = "lh_ven_pu_rh_en",
                HeaderText = "LH PU -ve RH Energ."
            };
            resultTbl.Columns.Add(col8);

            var col9 = new DataGridViewTextBoxColumn()
            {
                Name = "lh_ven_da_rh_en",
                HeaderText = "LH DA -ve RH Energ."
            };
            resultTbl.Columns.Add(col9);

            var col10 = new DataGridViewTextBoxColumn()
            {
                Name = "rh_coil_res",
                HeaderText = "RH CoilRes.(ohm)"
            };
            resultTbl.Columns.Add(col10);

            var col11 = new DataGridViewTextBoxColumn()
            {
                Name = "rh_pu_lh_de",
                HeaderText = "RH PU LH Denerg(V)"
            };
            resultTbl.Columns.Add(col11);

            var col12 = new DataGridViewTextBoxColumn()
            {
                Name = "rh_da_lh_de",
                HeaderText = "RH DA LH Denerg(V)"
            };
            resultTbl.Columns.Add(col12);

            var col13 = new DataGridViewTextBoxColumn()
            {
                Name = "rh_vep_pu_lh_en",
                HeaderText = "RH PU +ve LH Energ."
            };
            resultTbl.Columns.Add(col13);

            var col14 = new DataGridViewTextBoxColumn()
            {
                Name = "rh_vep_da_lh_en",
                HeaderText = "RH DA +ve LH Energ."
            };
            resultTbl.Columns.Add(col14);

            var col15 = new DataGridViewTextBoxColumn()
            {
                Name = "rh_ven_pu_lh_en",
                HeaderText = "RH PU -ve LH Energ."
            };
            resultTbl.Columns.Add(col15);

            var col16 = new DataGridViewTextBoxColumn()
            {
                Name = "rh_ven_da_lh_en",
                HeaderText = "RH DA -ve LH Energ."
            };
            resultTbl.Columns.Add(col16);

            var col17 = new DataGridViewTextBoxColumn()
            {
                Name = "con_res_front",
                HeaderText = "Con. Res. Front(mili ohm)"
            };
            resultTbl.Columns.Add(col17);

            var col18 = new DataGridViewTextBoxColumn()
            {
                Name = "con_res_back",
                HeaderText = "Con. Res. Back(mili ohm)"
            };
            resultTbl.Columns.Add(col18);

            var col19 = new DataGridViewTextBoxColumn()
            {
                Name = "result",
                HeaderText = "Result"
            };
            resultTbl.Columns.Add(col19);

        }
        /// <summary>
        /// Starts the coil test with the RH query. prevCommand is set after the write, but parsing
        /// only runs on the UI thread after this handler returns, so the first CR reply still sees
        /// "?CR3\r".
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            currentState = DeviceState.CommandSent;
            lastActivityTime = DateTime.Now;
            serialPort.Write("?CR3\r");
            prevCommand = "?CR3\r";

            timeoutTimer.Stop();
            timeoutTimer.Interval = 200;
            timeoutTimer.Tick -= TimeoutTick;
            timeoutTimer.Tick += TimeoutTick;
            timeoutTimer.Start();
            Debug.Write("Sent-->" + prevCommand);
        }

        /// <summary>
        /// Sends drop-out-free pick-up step 1. Steps 2 to 6 are sent by ManageQUTestResult as QU
        /// replies come in.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            currentState = DeviceState.CommandSent;
            lastActivityTime = DateTime.Now;
            if (relayConfig == RelayConfiguration.F4B4) serialPort.Write("$Q23033CC\r");
            else if (relayConfig == RelayConfiguration.F6B2) serialPort.Write("$Q23030FC\r");

            timeoutTimer.Stop();
            timeoutTimer.Interval = 200;
            timeoutTimer.Tick -= TimeoutTick;
            timeoutTimer.Tick += TimeoutTick;
            timeoutTimer.Start();
            Debug.Write("Sent-->" + prevCommand);

            TestResult.Text = "Pick Up : Running 1 of 6 (RH De-Energized)";
        }

        /// <summary>
        /// Does nothing until 5 s have passed since lastActivityTime.
        /// </summary>
        private void TimeoutTick(object sender, EventArgs e)
        {
            if (DateTime.Now - lastActivityTime < timeoutLimit)
                return;

            OnTimeout();
        }

        /// <summary>
        /// While the device is still working, this sends "?B" and restamps, so the status is polled
        /// about every 5 s. The BUSY or IDLE replies update currentState through HandleMessage. In
        /// any other state the timer stops, and a Completed state ends quietly while Idle or Error
        /// fails the test. For example, an IDLE reply with no result line fails about 5 s after the
        /// last stamp.
        /// </summary>
        private void OnTimeout()
        {
            if (currentState == DeviceState.Busy || currentState == DeviceState.CommandSent)
            {
                // Instrument still working → just re-poll
                SendStatusQuery();
                lastActivityTime = DateTime.Now; // prevent immediate re-trigger
            }
            else
            {
                // Instrument Idle but no completion → hard fail
                timeoutTimer.Stop();
                if (currentState != DeviceState.Completed)
                    FailCommand();
            }
        }

        private void SendStatusQuery()
        {
            serialPort.Write("?B\r");
        }

        /// <summary>
        /// Setting Error makes devState_Tick re-enable the control panel for a retry.
        /// </summary>
        void FailCommand()
        {
            currentState = DeviceState.Error;
            MessageBox.Show("Test Failed ! Try again Later!" );
            TestResult.Text = "Last Test Failed ! Try again !";
        }

        /// <summary>
        /// Sends drop-out step 1. Steps 2 to 6 are sent by ManageLUTestResult as EA replies come
        /// in.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            currentState = DeviceState.CommandSent;
            lastActivityTime = DateTime.Now;
            if (relayConfig == RelayConfiguration.F4B4) serialPort.Write("$E230CCCC\r");
            else if (relayConfig == RelayConfiguration.F6B2) serialPort.Write("$E230CFFC\r");

            timeoutTimer.Stop();
            timeoutTimer.Interval = 200;
            timeoutTimer.Tick -= TimeoutTick;
            timeoutTimer.Tick += TimeoutTick;
            timeoutTimer.Start();
            Debug.Write("Sent-->" + prevCommand);

            TestResult.Text = "Drop out : Running 1 of 6 (RH De-Energized)";
        }

        void ContactResistanceTest(string testVal)
        {
            // The reading has a decimal point whatever the culture; a non-numeric one throws.
            double result = double.Parse(testVal, CultureInfo.InvariantCulture);

            // The reading is paired with the queue entry at the current index. This relies on one
            // CN reply arriving per command sent by SendNextContactTest.
            var current = contactTestQueue[currentContactIndex];

            int contactNo = current.contactNo;
            RelayContactType type = current.type;

            contactResults.Add(new ContactResult
            {
                ContactNo =  contactNo,
                Type = type,
                Resistance =  result
            });
        }


        /// <summary>
        /// Advances to the next queued contact, or finishes the run once the index passes the end.
        /// Commands are "#CN211" for the type whose value is 0 and "#CN210" otherwise, each
        /// followed by the contact number as two digits. For example, contact 3 of that type gives
        /// "#CN21103". After the send, the state is Busy and the activity stamp is renewed, while
        /// the timer itself keeps running from button4.
        /// </summary>
        private void SendNextContactTest()
        {
            currentContactIndex++;

            if (currentContactIndex >= contactTestQueue.Count)
            {
                OnTestFinished();
                Debug.WriteLine("All contact tests completed");
                return;
            }

            var current = contactTestQueue[currentContactIndex];
            int contactNo = current.contactNo;
            RelayContactType type = current.type;
            lastContactType = type;

            // Runs at the first NO entry only, because NO entries follow all NC entries in the
            // queue. The extra command and the 9 s wait come before that contact's own command.
            if (isFirstNCTest == false && lastContactType == RelayContactType.NO)
            {
                isFirstNCTest = true;
                serialPort.Write("#CNT125\r");
                Thread.Sleep(9000);
            }

            string command;
            if ((int)type == 0)
            {
                command = string.Format("#CN211{0:D2}\r", contactNo);
            }
            else
            {
                command = string.Format("#CN210{0:D2}\r", contactNo);

            }


            Debug.WriteLine("CMD--> " + command);
            serialPort.Write(command);
            Thread.Sleep(100);

            currentState = DeviceState.Busy;

            RestartTimeout();
        }


        /// <summary>
        /// Sends "#CNT0", then reduces the readings to the highest NC and the highest NO value. If
        /// the run holds no NC or no NO readings, Max on the empty sequence throws.
        /// </summary>
        private void OnTestFinished()
        {
            isContactTestFinish = true;
            currentState = DeviceState.Completed;
            serialPort.Write("#CNT0\r");
            Debug.WriteLine("TEST FINISHED");
            TestResult.Text = "All tests completed";
            testGroupCMD.Enabled = true;

            // ==========  Highest Contact Resistance for NC and NO ==========

            var ncMax = contactResults
                        .Where(c => c.Type == RelayContactType.NC)
                        .Max(c => c.Resistance);

            var noMax = contactResults
                        .Where(c => c.Type == RelayContactType.NO)
                        .Max(c => c.Resistance);

            TestResult.Text = "NC:" + ncMax + " NO:" + noMax;


            // The NC maximum goes to the back column and the NO maximum to the front column. A
            // value of 250 or more is written as "Fail". For example, NC readings of 120 and 180
            // give "180", and a single NO reading of 260 gives "Fail". In EvaluateResult, "Fail"
            // cannot be converted, so the relay is judged FAILED.
            resultTbl.Rows[rowIndex].Cells["con_res_back"].Value = (ncMax >= 250)
                                                            ? "Fail"
                                                            : ncMax.ToString(CultureInfo.InvariantCulture);

            resultTbl.Rows[rowIndex].Cells["con_res_front"].Value = (noMax >= 250)
                                                             ? "Fail"
                                                             : noMax.ToString(CultureInfo.InvariantCulture);

            // The judgement covers the whole row, so coil, pick-up and drop-out results must
            // already be in it.
            bool evaluate = EvaluateResult(resultTbl.Rows[rowIndex]);
            resultTbl.Rows[rowIndex].Cells["result"].Value = evaluate ? "PASSED" : "FAILED";


            var sb = new StringBuilder();

            // Readings are listed by contact number, so NC and NO readings interleave again in the
            // debug box.
            foreach (var r in contactResults.OrderBy(c => c.ContactNo))
            {
                sb.AppendLine($"Contact {r.ContactNo:D2} [{r.Type}] → {r.Resistance} mΩ");
            }

            debug.Text = sb.ToString();
            
            // Saves the finished row to the CSV path chosen at load. That path is empty if the
            // dialog was cancelled.
            ContactResistanceReportManager.SaveContactResistanceRow(
                fileNameContactResitance,
                rowIndex,
                resultTbl,
                relayType,
                contactResults
            );
            currentState = DeviceState.Completed;
        }

        /// <summary>
        /// Only renews the activity stamp. Whether the timeout timer is running is left unchanged.
        /// </summary>
        private void RestartTimeout()
        {
            lastActivityTime = DateTime.Now;
        }
       
        /// <summary>
        /// Numbers contacts by their 1-based position in RelayContacts, and entries of any other
        /// type are skipped. For example, [NC, NO, NC] gives (1,NC), (3,NC), (2,NO).
        /// </summary>
        void BuildContactTestQueue()
        {
            if (contactTestQueue != null)
                contactTestQueue.Clear();

            contactTestQueue = new List<(int, RelayContactType)>();

            // First add NC contacts
            for (int i = 0; i < relayType.RelayContacts.Length; i++)
            {
                if (relayType.RelayContacts[i] == RelayContactType.NC)
                {
                    contactTestQueue.Add((i + 1, RelayContactType.NC));
                }
            }

            // Then add NO contacts
            for (int i = 0; i < relayType.RelayContacts.Length; i++)
            {
                if (relayType.RelayContacts[i] == RelayContactType.NO)
                {
                    contactTestQueue.Add((i + 1, RelayContactType.NO));
                }
            }
        }

        /// <summary>
        /// Closing this window ends the whole application.
        /// </summary>
        private void DualCoreTestWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Resets the run before the first send: results, index, queue and the NO flag.
        /// SendNextContactTest then sends the first contact command. The state is set to Busy
        /// afterwards, and the timer is started last so that polling begins from the stamp taken
        /// during that send.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            currentState = DeviceState.Idle;
            lastActivityTime = DateTime.Now;
            TestResult.Text = "";
            isContactTestFinish = false;

            contactResults.Clear();
            currentContactIndex = -1;
            BuildContactTestQueue();
            isFirstNCTest = false;
            currentState = DeviceState.CommandSent;

            SendNextContactTest();

            currentState = DeviceState.Busy;

            timeoutTimer.Stop();
            timeoutTimer.Interval = 200;
            timeoutTimer.Tick -= TimeoutTick;
            timeoutTimer.Tick += TimeoutTick;
            timeoutTimer.Start();
        }

        /// <summary>
        /// Writes the grid report to the chosen PDF, then converts the contact CSV to PDF whatever
        /// the user answers. If the answer is Yes, both files are opened through the shell. The
        /// second path is the CSV path with its extension changed, so "results.csv" opens
        /// "results.pdf".
        /// </summary>
        private void validAndPrintBtn_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.Title = "Save Report PDFs";
                saveFileDialog.Filter = "PDF files (*.pdf)|*.pdf";
                saveFileDialog.FileName = "test.pdf"; // Default name
                saveFileDialog.AddExtension = true;
                saveFileDialog.DefaultExt = "pdf";
                saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    string savePath = saveFileDialog.FileName;

                    ReportGenerator.GenerateRelayReport(resultTbl, savePath, relayType, totalQtyTxt.Text, dateTimePicker1.Value.ToString());
                    var userSelection = MessageBox.Show("Report Saved successfully! \n " + saveFileDialog.FileName + "\nDo You Want to Open it ?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Information);

                    // Convert CSV → PDF and save automatically
                    ContactResistanceReportManager.GeneratePdfFromCsv(fileNameContactResitance);
                    if (userSelection == DialogResult.Yes)
                    {
                        new System.Diagnostics.Process
                        {
                            StartInfo = new System.Diagnostics.ProcessStartInfo
                            {
                                FileName = savePath,
                                UseShellExecute = true
                            }
                        }.Start();

                        var pdfPath = new ProcessStartInfo();
                        pdfPath.FileName = System.IO.Path.ChangeExtension(fileNameContactResitance, ".pdf");
                        pdfPath.UseShellExecute = true;

                        Process.Start(pdfPath);
                    }

                }
            }
        }

        /// <summary>
        /// Any conversion or lookup exception makes the relay fail. Cell strings are converted with
        /// a decimal point, whatever the culture.
        /// </summary>
        private bool EvaluateResult(DataGridViewRow row)
        {
            try
            {
                Relay relay = relayType;
                // 1️⃣ Coil Resistance
                double lhCoil = Convert.ToDouble(row.Cells["lh_coil_res"].Value, CultureInfo.InvariantCulture);
                double rhCoil = Convert.ToDouble(row.Cells["rh_coil_res"].Value, CultureInfo.InvariantCulture);

                if (lhCoil < relay.Specs.CoilResistanceOhm.Min ||
                    lhCoil > relay.Specs.CoilResistanceOhm.Max)
                    return false;

                if (rhCoil < relay.Specs.CoilResistanceOhm.Min ||
                    rhCoil > relay.Specs.CoilResistanceOhm.Max)
                    return false;

                // 2️⃣ Pick-up & Drop-out values should be > 0
                string[] requiredFields =
                {
            "lh_pu_rh_de", "lh_da_rh_de",
            "lh_vep_pu_rh_en", "lh_vep_da_rh_en",
            "lh_ven_pu_rh_en", "lh_ven_da_rh_en",

            "rh_pu_lh_de", "rh_da_lh_de",
            "rh_vep_pu_lh_en", "rh_vep_da_lh_en",
            "rh_ven_pu_lh_en", "rh_ven_da_lh_en"
        };

                // All twelve pick-up and drop-out cells must hold a value above zero. A missing
                // step fails the relay.
                foreach (var field in requiredFields)
                {
                    if (row.Cells[field].Value == null)
                        return false;

                    double val = Convert.ToDouble(row.Cells[field].Value, CultureInfo.InvariantCulture);
                    if (val <= 0)
                        return false;
                }

                // 3️⃣ Contact Resistance
                double conFront = Convert.ToDouble(row.Cells["con_res_front"].Value, CultureInfo.InvariantCulture);
                double conBack = Convert.ToDouble(row.Cells["con_res_back"].Value, CultureInfo.InvariantCulture);

                if (conFront > relay.Specs.ContactResistanceFront_mOhm)
                    return false;

                if (conBack > relay.Specs.ContactResistanceBack_mOhm)
                    return false;

                // ✅ All checks passed
                return true;
            }
            catch
            {
                // Safety fallback
                return false;
            }
        }

        /// <summary>
        /// Adds the next row, and all later results go there. Earlier rows keep their values.
        /// </summary>
        private void newRelay_Click(object sender, EventArgs e)
        {
            NewRelayInit();
        }

        private void button5_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs after the constructor, so the relay details dialog has already appeared before this
        /// CSV path dialog.
        /// </summary>
        private void DualCoreTestWindow_Load(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Title = "Save Contact Resistance Results";
            sfd.Filter = "CSV files (*.csv)|*.csv";
            sfd.AddExtension = true;
            sfd.DefaultExt = "csv";

            if (sfd.ShowDialog() == DialogResult.OK)
            {
                fileNameContactResitance = sfd.FileName;
                Debug.WriteLine("Contact resistance results will be saved to: " + fileNameContactResitance);
            }
        }



        /// <summary>
        /// The components container owns the devState timer, which was created with it, so
        /// disposing the container disposes that timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The devState timer is enabled at creation with a 200 ms interval, the
        /// button5 and button6 controls are hidden, and the Load and FormClosing handlers are wired
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DualCoreTestWindow));
            testGroupCMD = new GroupBox();
            button6 = new Button();
            button5 = new Button();
            button4 = new Button();
            button3 = new Button();
            button2 = new Button();
            button1 = new Button();
            statusStrip1 = new StatusStrip();
            comStsLbl = new ToolStripStatusLabel();
            progreesBar = new ToolStripProgressBar();
            devSts = new ToolStripStatusLabel();
            relayConfigLbl = new ToolStripStatusLabel();
            groupBox2 = new GroupBox();
            debug = new TextBox();
            TestResult = new Label();
            RelayName = new Label();
            resultTbl = new DataGridView();
            devState = new System.Windows.Forms.Timer(components);
            validAndPrintBtn = new Button();
            totalQttyLbl = new Label();
            totalQtyTxt = new TextBox();
            newRelay = new Button();
            label1 = new Label();
            dateTimePicker1 = new DateTimePicker();
            testGroupCMD.SuspendLayout();
            statusStrip1.SuspendLayout();
            groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)resultTbl).BeginInit();
            SuspendLayout();
            // 
            // testGroupCMD
            // 
            testGroupCMD.Controls.Add(button6);
            testGroupCMD.Controls.Add(button5);
            testGroupCMD.Controls.Add(button4);
            testGroupCMD.Controls.Add(button3);
            testGroupCMD.Controls.Add(button2);
            testGroupCMD.Controls.Add(button1);
            testGroupCMD.Location = new Point(12, 68);
            testGroupCMD.Name = "testGroupCMD";
            testGroupCMD.Size = new Size(235, 445);
            testGroupCMD.TabIndex = 1;
            testGroupCMD.TabStop = false;
            testGroupCMD.Text = "Control Panel";
            // 
            // button6
            // 
            button6.Font = new Font("Microsoft YaHei", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button6.Location = new Point(28, 364);
            button6.Name = "button6";
            button6.Size = new Size(179, 60);
            button6.TabIndex = 5;
            button6.Text = "Conforming Test";
            button6.UseVisualStyleBackColor = true;
            button6.Visible = false;
            // 
            // button5
            // 
            button5.Font = new Font("Microsoft YaHei", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button5.Location = new Point(28, 298);
            button5.Name = "button5";
            button5.Size = new Size(179, 60);
            button5.TabIndex = 4;
            button5.Text = "Contact Delay Test";
            button5.UseVisualStyleBackColor = true;
            button5.Visible = false;
            button5.Click += button5_Click;
            // 
            // button4
            // 
            button4.Font = new Font("Microsoft YaHei", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button4.Location = new Point(28, 232);
            button4.Name = "button4";
            button4.Size = new Size(179, 60);
            button4.TabIndex = 3;
            button4.Text = "Contact Resistance Test";
            button4.UseVisualStyleBackColor = true;
            button4.Click += button4_Click;
            // 
            // button3
            // 
            button3.Font = new Font("Microsoft YaHei", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button3.Location = new Point(28, 166);
            button3.Name = "button3";
            button3.Size = new Size(179, 60);
            button3.TabIndex = 2;
            button3.Text = "Drop Away Test";
            button3.UseVisualStyleBackColor = true;
            button3.Click += button3_Click;
            // 
            // button2
            // 
            button2.Font = new Font("Microsoft YaHei", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button2.Location = new Point(28, 100);
            button2.Name = "button2";
            button2.Size = new Size(179, 60);
            button2.TabIndex = 1;
            button2.Text = "Pick-Up Test";
            button2.UseVisualStyleBackColor = true;
            button2.Click += button2_Click;
            // 
            // button1
            // 
            button1.Font = new Font("Microsoft YaHei", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button1.Location = new Point(28, 34);
            button1.Name = "button1";
            button1.Size = new Size(179, 60);
            button1.TabIndex = 0;
            button1.Text = "Coil Resistance Test";
            button1.UseVisualStyleBackColor = true;
            button1.Click += button1_Click;
            // 
            // statusStrip1
            // 
            statusStrip1.Items.AddRange(new ToolStripItem[] { comStsLbl, progreesBar, devSts, relayConfigLbl });
            statusStrip1.Location = new Point(0, 563);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new Size(1153, 22);
            statusStrip1.TabIndex = 3;
            statusStrip1.Text = "statusStrip1";
            // 
            // comStsLbl
            // 
            comStsLbl.Name = "comStsLbl";
            comStsLbl.Size = new Size(38, 17);
            comStsLbl.Text = "COM:";
            // 
            // progreesBar
            // 
            progreesBar.Name = "progreesBar";
            progreesBar.Size = new Size(100, 16);
            progreesBar.Style = ProgressBarStyle.Marquee;
            progreesBar.Value = 100;
            // 
            // devSts
            // 
            devSts.BackColor = Color.WhiteSmoke;
            devSts.Name = "devSts";
            devSts.Size = new Size(42, 17);
            devSts.Text = "Status:";
            // 
            // relayConfigLbl
            // 
            relayConfigLbl.Name = "relayConfigLbl";
            relayConfigLbl.Size = new Size(118, 17);
            relayConfigLbl.Text = "toolStripStatusLabel1";
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(debug);
            groupBox2.Controls.Add(TestResult);
            groupBox2.Location = new Point(253, 68);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new Size(888, 188);
            groupBox2.TabIndex = 4;
            groupBox2.TabStop = false;
            groupBox2.Text = "Current Status";
            // 
            // debug
            // 
            debug.Location = new Point(503, 19);
            debug.Multiline = true;
            debug.Name = "debug";
            debug.ScrollBars = ScrollBars.Vertical;
            debug.Size = new Size(379, 141);
            debug.TabIndex = 2;
            // 
            // TestResult
            // 
            TestResult.AutoSize = true;
            TestResult.Font = new Font("Microsoft Tai Le", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            TestResult.Location = new Point(16, 60);
            TestResult.Name = "TestResult";
            TestResult.Size = new Size(217, 23);
            TestResult.TabIndex = 0;
            TestResult.Text = "Result will Appear Here";
            // 
            // RelayName
            // 
            RelayName.AutoSize = true;
            RelayName.Font = new Font("Microsoft Tai Le", 15.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            RelayName.Location = new Point(58, 26);
            RelayName.Name = "RelayName";
            RelayName.Size = new Size(141, 27);
            RelayName.TabIndex = 5;
            RelayName.Text = "Relay Name :";
            // 
            // resultTbl
            // 
            resultTbl.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resultTbl.Location = new Point(253, 288);
            resultTbl.Name = "resultTbl";
            resultTbl.Size = new Size(888, 225);
            resultTbl.TabIndex = 6;
            // 
            // devState
            // 
            devState.Enabled = true;
            devState.Interval = 200;
            devState.Tick += devState_Tick;
            // 
            // validAndPrintBtn
            // 
            validAndPrintBtn.Location = new Point(1038, 259);
            validAndPrintBtn.Name = "validAndPrintBtn";
            validAndPrintBtn.Size = new Size(102, 26);
            validAndPrintBtn.TabIndex = 7;
            validAndPrintBtn.Text = "Validate and Print";
            validAndPrintBtn.UseVisualStyleBackColor = true;
            validAndPrintBtn.Click += validAndPrintBtn_Click;
            // 
            // totalQttyLbl
            // 
            totalQttyLbl.AutoSize = true;
            totalQttyLbl.Location = new Point(858, 265);
            totalQttyLbl.Name = "totalQttyLbl";
            totalQttyLbl.Size = new Size(87, 13);
            totalQttyLbl.TabIndex = 11;
            totalQttyLbl.Text = "Total Qty(Batch):";
            // 
            // totalQtyTxt
            // 
            totalQtyTxt.Location = new Point(951, 262);
            totalQtyTxt.Name = "totalQtyTxt";
            totalQtyTxt.Size = new Size(69, 20);
            totalQtyTxt.TabIndex = 10;
            totalQtyTxt.Text = "817";
            // 
            // newRelay
            // 
            newRelay.Location = new Point(253, 259);
            newRelay.Name = "newRelay";
            newRelay.Size = new Size(234, 25);
            newRelay.TabIndex = 9;
            newRelay.Text = "New Relay";
            newRelay.UseVisualStyleBackColor = true;
            newRelay.Click += newRelay_Click;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(964, 26);
            label1.Name = "label1";
            label1.Size = new Size(97, 13);
            label1.TabIndex = 13;
            label1.Text = "Choose Date/Time";
            // 
            // dateTimePicker1
            // 
            dateTimePicker1.Location = new Point(963, 47);
            dateTimePicker1.Name = "dateTimePicker1";
            dateTimePicker1.Size = new Size(176, 20);
            dateTimePicker1.TabIndex = 12;
            // 
            // DualCoreTestWindow
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1153, 585);
            Controls.Add(label1);
            Controls.Add(dateTimePicker1);
            Controls.Add(totalQttyLbl);
            Controls.Add(totalQtyTxt);
            Controls.Add(newRelay);
            Controls.Add(validAndPrintBtn);
            Controls.Add(resultTbl);
            Controls.Add(RelayName);
            Controls.Add(groupBox2);
            Controls.Add(statusStrip1);
            Controls.Add(testGroupCMD);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "DualCoreTestWindow";
            Text = "Test Window | Dual Cores";
            FormClosing += DualCoreTestWindow_FormClosing;
            Load += DualCoreTestWindow_Load;
            testGroupCMD.ResumeLayout(false);
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)resultTbl).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
