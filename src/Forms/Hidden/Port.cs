/*
 * Lets an operator drive device hardware from one form. The LED, buzzer and analog-input buttons
 * send commands through the shared SerialCommand instance, and the GPIO button reads one bit
 * through Gpio. The GS2100 controls pass free text to a second serial line on COM2. The
 * constructor opens and reconfigures that port, the GS2100 button writes to it, and its
 * DataReceived event appends replies to the response box. The Exit button closes the port before
 * the form.
 */
using System;
using System.Windows.Forms;
using MaskFit.Common;
using MaskFit.Models;
using MaskFit.Models.Device;

namespace MaskFit.Forms.Hidden {
    public partial class Port : Form {

        public Port() {

            InitializeComponent();

           // The handler is attached before Open so no incoming data is missed; it runs on a
           // serial-port worker thread, not the UI thread.
           gs2100Port.DataReceived += gs2100Port_DataReceived;
           // WriteLine ends each command with LF only, and the receive handler also treats LF as
           // the line break.
           gs2100Port.NewLine = "\n";
           gs2100Port.Open();
          // The designer sets no baud rate, so this command goes out at the SerialPort default of
          // 9600. The loop waits until the output buffer is empty so the whole command leaves at
          // that rate. Only then is the local rate switched to 115200 to match.
          gs2100Port.WriteLine("ATB=115200");
            while (gs2100Port.BytesToWrite > 0) {
                System.Threading.Thread.Sleep(1);
            }
            gs2100Port.BaseStream.Flush();
            gs2100Port.BaudRate = 115200;

        }

        private void exitButton_Click(object sender, EventArgs e) {

            gs2100Port.Close();
            this.Close();

        }

        private void buzzerButton_Click(object sender, EventArgs e) {
            SerialCommand.Instance.Buzzer();
        }

        private void ledRButton_Click(object sender, EventArgs e) {
            SerialCommand.Instance.SetLedRed();
        }

        private void ledGButton_Click(object sender, EventArgs e) {
            SerialCommand.Instance.SetLedGreen();
        }

        private void ledYButton_Click(object sender, EventArgs e) {
            SerialCommand.Instance.SetLedYellow();
        }

        private void ledOffButton_Click(object sender, EventArgs e) {
            SerialCommand.Instance.SetLedOff();
        }

        private void buzzerDurationButton_Click(object sender, EventArgs e) {
            // The spinner runs from 10 to 990 in steps of 10, and integer division by 10 sends 1
            // to 99; for example, 210 sends 21.
            SerialCommand.Instance.Buzzer((int)buzzerDurationUpDown.Value / 10);
        }

        private void adcInputButton_Click(object sender, EventArgs e) {
            // Builds "AI1" to "AI8" from the channel spinner (range 1 to 8) and shows only the
            // first element of the reply.
            var data = SerialCommand.Instance.SendAndReceive("AI" + (int)adcChannelUpDown.Value, 1);
            this.adcValueTextBox.Text = data[0];
        }

        private void gpioButton_Click(object sender, EventArgs e) {
            this.resultTextBox.Text = "Gpio.PowSW=" + Gpio.Instance.GetBit((int)GpioPort.PowSW);
        }

        private void gs2100Button_Click(object sender, EventArgs e) {
            // Sends the box text followed by LF; the reply arrives asynchronously in
            // gs2100Port_DataReceived.
            gs2100Port.WriteLine(this.gs2100CommandTextBox.Text);
        }

        private void gs2100Port_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e) {
            switch (e.EventType) {
                case System.IO.Ports.SerialData.Chars:
                    // ReadExisting takes whatever is buffered, and looping picks up bytes that
                    // arrive during the read.
                    while (gs2100Port.BytesToRead > 0) {
                        string buffer = gs2100Port.ReadExisting();
                        // BeginInvoke queues the append on the UI thread without blocking the
                        // serial thread. Because buffer is declared inside the loop, each queued
                        // lambda keeps its own chunk.
                        this.gs2100ResponseTextBox.BeginInvoke(
                            new Action(
                                () => {
                                    buffer = buffer.Replace("\r", "");
                                    // CR is stripped first and every LF becomes CRLF, so both CRLF
                                    // and bare LF show as one line break in the multiline TextBox.
                                    buffer = buffer.Replace("\n", "\r\n");
                                    this.gs2100ResponseTextBox.Text += buffer;
                                }));
                    }
                    break;
                case System.IO.Ports.SerialData.Eof:
                    // NOP
                    break;
            }
        }
    }
}
