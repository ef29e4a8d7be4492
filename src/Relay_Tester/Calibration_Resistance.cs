/*
 * Opens a chosen serial port at 57600 baud, sends short carriage-return-terminated commands when
 * buttons are clicked, and shows the value from each reply. Bytes arrive on the serial port's
 * worker thread in DataRec and are appended to a shared buffer under a lock. ProcessRxBuffer is
 * then queued onto the UI thread, where it cuts complete lines from that buffer and passes each to
 * HandleMessage, which puts the text after '=' into the resistance label. Load disables the
 * command controls until the start button opens the port.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Relay_Tester {
    public class Calibration_Resistance : Form {
        private Button button7;
        private Label resistance;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel comSts;
        private Button exitBtn;
        private Button srtBtn;
        private ComboBox comPorts;
        private GroupBox currWindow;
        private Button button4;
        private Button button5;
        private Button button6;
        private GroupBox volWindow;
        private Button button3;
        private Button button2;
        private Button button1;
        /// <summary>
        /// Shared by the serial thread and the UI thread, so it is only touched inside a lock on
        /// itself; it keeps a partial line between reads.
        /// </summary>
        private readonly StringBuilder _rxBuffer = new StringBuilder();
        private System.IO.Ports.SerialPort SerialPort = new System.IO.Ports.SerialPort();
        private System.ComponentModel.IContainer components = null;

        public Calibration_Resistance() {
            InitializeComponent();
        }

        /// <summary>
        /// With no port listed, SelectedItem is null and ToString throws. That exception, like one
        /// from Open, skips the enabling steps and is shown in a message box.
        /// </summary>
        private void srtBtn_Click(object sender, EventArgs e) {
            try {
                string portName = comPorts.SelectedItem.ToString();
                SerialPort.PortName = portName;
                SerialPort.BaudRate = 57600;
                SerialPort.Open();
                comSts.Text  = "Connected to " + portName;
                volWindow.Enabled  = true;
                currWindow.Enabled  = false;
                button7.Enabled = true;
                SerialPort.DataReceived += DataRec;
                System.Threading.Thread.Sleep(200);
                System.Threading.Thread.Sleep(200);

            } catch (Exception ex) {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        private void button1_Click(object sender, EventArgs e) {
            // Each command ends with '\r'.
            SerialPort.Write("%C+\r");
        }

        private void button2_Click(object sender, EventArgs e) {
            SerialPort.Write("%C-\r");
        }

        private void button3_Click(object sender, EventArgs e) {
            SerialPort.Write("%CS\r");
        }

        private void button7_Click(object sender, EventArgs e) {
            // A reply is expected as a key=value line ending in '\r', which HandleMessage puts on
            // screen.
            SerialPort.Write("?CR1\r");
        }

        /// <summary>
        /// A failure to close the port is reported, but the form still closes.
        /// </summary>
        private void exitBtn_Click(object sender, EventArgs e) {
            try {
                if (SerialPort.IsOpen) SerialPort.Close();
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            Close();
            GC.Collect();
        }

        private void setAll_Click(object sender, EventArgs e) {
        }
        private void DataRec(object sender, System.IO.Ports.SerialDataReceivedEventArgs e) {
            try {
                string chunk = SerialPort.ReadExisting();   // whatever is already in the OS buffer
                Debug.Write("RAW-->" + chunk);

                // Only appends here; line splitting waits for the UI thread.
                lock (_rxBuffer) _rxBuffer.Append(chunk);

                // marshal the processing to the UI thread
                BeginInvoke(new Action(ProcessRxBuffer));
            }
            catch (Exception ex) {
                Debug.WriteLine(ex);
            }
        }
        /// <summary>
        /// For the buffer "R1=12.5\rR1=", the first pass handles "R1=12.5" and leaves "R1=". The
        /// second pass finds no '\r' and returns. HandleMessage runs outside the lock, so the
        /// serial thread can keep appending during the label update.
        /// </summary>
        private void ProcessRxBuffer() {
            while (true) {
                string line;
                lock (_rxBuffer) {
                    int crIndex = _rxBuffer.ToString().IndexOf('\r');      // end of message
                    if (crIndex < 0) return;                               // need more data
                    line = _rxBuffer.ToString(0, crIndex).Trim('\r', '\n');
                    _rxBuffer.Remove(0, crIndex + 1);                       // delete the line
                }

                HandleMessage(line);                                       // decode
            }
        }
        /// <summary>
        /// For "R1=12.5", val is "12.5". Lines without '=' are ignored, and any text after a second
        /// '=' is dropped because only parts[1] is shown.
        /// </summary>
        private void HandleMessage(string msg) {
            msg = msg.Trim(); // just in case
            if (!msg.Contains('=')) return; // not our type of packet

            string[] parts = msg.Split('=');
            string key = parts[0].Trim();
            string val = parts[1].Trim();

            resistance.Text = val;

        }


        private void Calibration_Resistance_Load(object sender, EventArgs e) {
            volWindow.Enabled = false;
            currWindow.Enabled = false;
            button7.Enabled = false;
            comPorts.Items.AddRange(System.IO.Ports.SerialPort.GetPortNames());
            // Selects the first port, if one exists, so the start button has a selection.
            if (comPorts.Items.Count > 0) comPorts.SelectedIndex = 0;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) components.Dispose();
            // Releases the serial port when the form is disposed.
            if (disposing) SerialPort.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires click handlers for start, exit, check and the three
        /// resistance-group buttons.
        /// </summary>
        private void InitializeComponent() {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(Calibration_Resistance));
            button7 = new Button();
            resistance = new Label();
            statusStrip1 = new StatusStrip();
            comSts = new ToolStripStatusLabel();
            exitBtn = new Button();
            srtBtn = new Button();
            comPorts = new ComboBox();
            currWindow = new GroupBox();
            button4 = new Button();
            button5 = new Button();
            button6 = new Button();
            volWindow = new GroupBox();
            button3 = new Button();
            button2 = new Button();
            button1 = new Button();
            statusStrip1.SuspendLayout();
            currWindow.SuspendLayout();
            volWindow.SuspendLayout();
            SuspendLayout();

            button7.Location = new Point(266, 363);
            button7.Name = "button7";
            button7.Size = new Size(126, 23);
            button7.TabIndex = 30;
            button7.Text = "Check Resistance";
            button7.UseVisualStyleBackColor = true;
            button7.Click += button7_Click;

            resistance.AutoSize = true;
            resistance.Font = new Font("Microsoft YaHei", 18F, FontStyle.Regular, GraphicsUnit.Point, 0);
            resistance.Location = new Point(293, 399);
            resistance.Name = "resistance";
            resistance.Size = new Size(62, 31);
            resistance.TabIndex = 29;
            resistance.Text = "0.00";

            statusStrip1.Items.AddRange(new ToolStripItem[] { comSts });
            statusStrip1.Location = new Point(0, 510);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new Size(661, 22);
            statusStrip1.TabIndex = 27;
            statusStrip1.Text = "statusStrip1";

            comSts.Name = "comSts";
            comSts.Size = new Size(42, 17);
            comSts.Text = "Status:";

            exitBtn.BackColor = Color.IndianRed;
            exitBtn.ForeColor = SystemColors.ButtonHighlight;
            exitBtn.Location = new Point(259, 433);
            exitBtn.Name = "exitBtn";
            exitBtn.Size = new Size(136, 34);
            exitBtn.TabIndex = 26;
            exitBtn.Text = "Exit Calibration";
            exitBtn.UseVisualStyleBackColor = false;
            exitBtn.Click += exitBtn_Click;

            srtBtn.Location = new Point(116, 15);
            srtBtn.Name = "srtBtn";
            srtBtn.Size = new Size(95, 34);
            srtBtn.TabIndex = 25;
            srtBtn.Text = "Start Calibration";
            srtBtn.UseVisualStyleBackColor = true;
            srtBtn.Click += srtBtn_Click;

            comPorts.DropDownStyle = ComboBoxStyle.DropDownList;
            comPorts.Font = new Font("Microsoft YaHei", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            comPorts.FormattingEnabled = true;
            comPorts.Location = new Point(11, 17);
            comPorts.Name = "comPorts";
            comPorts.Size = new Size(99, 29);
            comPorts.TabIndex = 24;

            currWindow.Controls.Add(button4);
            currWindow.Controls.Add(button5);
            currWindow.Controls.Add(button6);
            currWindow.Font = new Font("Microsoft YaHei", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            currWindow.Location = new Point(11, 169);
            currWindow.Name = "currWindow";
            currWindow.Size = new Size(637, 113);
            currWindow.TabIndex = 22;
            currWindow.TabStop = false;
            currWindow.Text = "Current Window";

            button4.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button4.Location = new Point(501, 34);
            button4.Name = "button4";
            button4.Size = new Size(107, 54);
            button4.TabIndex = 2;
            button4.Text = "Span Set";
            button4.UseVisualStyleBackColor = true;

            button5.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button5.Location = new Point(153, 34);
            button5.Name = "button5";
            button5.Size = new Size(107, 54);
            button5.TabIndex = 1;
            button5.Text = "Span --";
            button5.UseVisualStyleBackColor = true;

            button6.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button6.Location = new Point(19, 34);
            button6.Name = "button6";
            button6.Size = new Size(107, 54);
            button6.TabIndex = 0;
            button6.Text = "Span ++";
            button6.UseVisualStyleBackColor = true;

            volWindow.Controls.Add(button3);
            volWindow.Controls.Add(button2);
            volWindow.Controls.Add(button1);
            volWindow.Font = new Font("Microsoft YaHei", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            volWindow.Location = new Point(11, 50);
            volWindow.Name = "volWindow";
            volWindow.Size = new Size(637, 113);
            volWindow.TabIndex = 21;
            volWindow.TabStop = false;
            volWindow.Text = "Resistance Window";

            button3.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button3.Location = new Point(501, 34);
            button3.Name = "button3";
            button3.Size = new Size(107, 54);
            button3.TabIndex = 2;
            button3.Text = "Span Set";
            button3.UseVisualStyleBackColor = true;
            button3.Click += button3_Click;

            button2.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button2.Location = new Point(153, 34);
            button2.Name = "button2";
            button2.Size = new Size(107, 54);
            button2.TabIndex = 1;
            button2.Text = "Span --";
            button2.UseVisualStyleBackColor = true;
            button2.Click += button2_Click;

            button1.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button1.Location = new Point(19, 34);
            button1.Name = "button1";
            button1.Size = new Size(107, 54);
            button1.TabIndex = 0;
            button1.Text = "Span++";
            button1.UseVisualStyleBackColor = true;
            button1.Click += button1_Click;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(661, 532);
            Controls.Add(button7);
            Controls.Add(resistance);
            Controls.Add(statusStrip1);
            Controls.Add(exitBtn);
            Controls.Add(srtBtn);
            Controls.Add(comPorts);
            Controls.Add(currWindow);
            Controls.Add(volWindow);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "Calibration_Resistance";
            Text = "Calibration_Resistance";
            Load += Calibration_Resistance_Load;
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            currWindow.ResumeLayout(false);
            volWindow.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
