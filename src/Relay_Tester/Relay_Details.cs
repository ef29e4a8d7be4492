/*
 * Shows a fixed-size dialog that asks for a relay's serial number and relay number. OK or Enter
 * closes it with DialogResult.OK, and Cancel or Escape closes it with DialogResult.Cancel. The
 * caller then reads the two typed strings through newRelaySRNO and newRelayID, which are not
 * checked and may be empty.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Relay_Tester
{
    /// <summary>
    /// Asks for the serial no. and the relay no. of the next relay put on the bench.
    /// </summary>
    public class Relay_Details : Form
    {
        private Label srNoLbl;
        private TextBox srNoTxt;
        private Label relayNoLbl;
        private TextBox relayNoTxt;
        private Button okBtn;
        private Button cancelBtn;
        private System.ComponentModel.IContainer components = null;

        public Relay_Details()
        {
            InitializeComponent();
        }

        public string newRelaySRNO
        {
            get { return srNoTxt.Text; }
        }

        public string newRelayID
        {
            get { return relayNoTxt.Text; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            srNoLbl = new Label();
            srNoTxt = new TextBox();
            relayNoLbl = new Label();
            relayNoTxt = new TextBox();
            okBtn = new Button();
            cancelBtn = new Button();
            SuspendLayout();
            // 
            // srNoLbl
            // 
            srNoLbl.AutoSize = true;
            srNoLbl.Location = new Point(12, 15);
            srNoLbl.Name = "srNoLbl";
            srNoLbl.Size = new Size(80, 13);
            srNoLbl.TabIndex = 0;
            srNoLbl.Text = "Relay Serial No. :";
            // 
            // srNoTxt
            // 
            srNoTxt.Location = new Point(120, 12);
            srNoTxt.Name = "srNoTxt";
            srNoTxt.Size = new Size(160, 20);
            srNoTxt.TabIndex = 1;
            // 
            // relayNoLbl
            // 
            relayNoLbl.AutoSize = true;
            relayNoLbl.Location = new Point(12, 45);
            relayNoLbl.Name = "relayNoLbl";
            relayNoLbl.Size = new Size(60, 13);
            relayNoLbl.TabIndex = 2;
            relayNoLbl.Text = "Relay No. :";
            // 
            // relayNoTxt
            // 
            relayNoTxt.Location = new Point(120, 42);
            relayNoTxt.Name = "relayNoTxt";
            relayNoTxt.Size = new Size(160, 20);
            relayNoTxt.TabIndex = 3;
            // 
            // okBtn
            // 
            okBtn.DialogResult = DialogResult.OK;
            okBtn.Location = new Point(124, 76);
            okBtn.Name = "okBtn";
            okBtn.Size = new Size(75, 25);
            okBtn.TabIndex = 4;
            okBtn.Text = "OK";
            okBtn.UseVisualStyleBackColor = true;
            // 
            // cancelBtn
            // 
            cancelBtn.DialogResult = DialogResult.Cancel;
            cancelBtn.Location = new Point(205, 76);
            cancelBtn.Name = "cancelBtn";
            cancelBtn.Size = new Size(75, 25);
            cancelBtn.TabIndex = 5;
            cancelBtn.Text = "Cancel";
            cancelBtn.UseVisualStyleBackColor = true;
            // 
            // Relay_Details
            // 
            AcceptButton = okBtn;
            CancelButton = cancelBtn;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(294, 113);
            Controls.Add(srNoLbl);
            Controls.Add(srNoTxt);
            Controls.Add(relayNoLbl);
            Controls.Add(relayNoTxt);
            Controls.Add(okBtn);
            Controls.Add(cancelBtn);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Relay_Details";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Relay Details";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
