/*
 * Modal dialog that polls the chip's run state every 100 ms and closes itself once the chip
 * reports it has stopped. Pressing Stop pauses the chip and closes the dialog. Each well-formed
 * reply is acknowledged; if a poll throws, polling stops, the message is shown and the dialog
 * closes.
 */
using System;
using System.Windows.Forms;

namespace DebugService {
	internal class FormQueryMachineState : Form {
		private Timer queryTimer;
		private const int ProgressBarMaxValue = 10;
		private int count;
		private System.ComponentModel.IContainer components;
		private Label label1;
		private ProgressBar progressBar1;
		private Button buttonStop;

		public FormQueryMachineState() {
			InitializeComponent();
			count = 0;
			progressBar1.Minimum = 0;
			progressBar1.Maximum = ProgressBarMaxValue;
			progressBar1.Step = 1;
			queryTimer = new Timer();
			queryTimer.Interval = 100;
			queryTimer.Tick += QueryTimer_Tick;
			queryTimer.Start();
		}

		public UsbCommand CmdQueryState { get; set; }

		public UsbCommand CmdPause { get; set; }

		public UsbCommand CmdAckOK { get; set; }

		public UsbCommand CmdAckNG { get; set; }

		private void QueryTimer_Tick(object sender, EventArgs e) {
			try {
				// The bar cycles through 1 to 9 and then 0, because the count is taken modulo 10.
				progressBar1.Value = (++count) % ProgressBarMaxValue;
				CmdQueryState.SendForData();
				// Only a reply with both header bytes, a zero byte and the reply-data code is
				// acknowledged and read. Byte 5 holds the state: 1 stopped, 2 sleeping, 0 running.
				// Any other reply is ignored until the next tick.
				if (CmdQueryState.ReadBuf[1] == UsbCommand.HEADER1
					&& CmdQueryState.ReadBuf[2] == UsbCommand.HEADER2 && CmdQueryState.ReadBuf[3] == 0x00 && CmdQueryState.ReadBuf[4] == UsbCommand.REPLY_DATA) {
					CmdAckOK.Send(false);
					if (CmdQueryState.ReadBuf[5] == 0x01) {
						DebugServiceGlobal.InfoOutput("Query state:Machine is stoped");
						Close();
					} else if (CmdQueryState.ReadBuf[5] == 0x02) {
						DebugServiceGlobal.InfoOutput("Query state:Machine is sleeping");
						label1.Text = "Sleeping";
					} else if (CmdQueryState.ReadBuf[5] == 0x00) {
						DebugServiceGlobal.InfoOutput("Query state:Machine is running");
						label1.Text = "Running...";
					}
				}
			} catch (Exception ex) {
				queryTimer.Stop();
				MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Close();
			}
		}

		/// <summary>
		/// Stops polling and sends the pause. Setting DialogResult closes the modal dialog, and it
		/// is set even when the pause fails.
		/// </summary>
		private void buttonStop_Click(object sender, EventArgs e) {
			try {
				queryTimer.Stop();
				CmdPause.SendForAck();
				DebugServiceGlobal.DebugOutput("Machine stoped by user");
				this.DialogResult = DialogResult.OK;
			} catch (Exception ex) {
				MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				this.DialogResult = DialogResult.OK;
			}
		}

		private void FormQueryMachineState_FormClosed(object sender, FormClosedEventArgs e) {
			// Detaches the tick handler and releases the timer so no query runs after closing.
			queryTimer.Tick -= QueryTimer_Tick;
			queryTimer.Dispose();
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.label1 = new Label();
			this.progressBar1 = new ProgressBar();
			this.buttonStop = new Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(332, 33);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(83, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "Running......";
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(22, 62);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(716, 23);
			this.progressBar1.TabIndex = 1;
			// 
			// buttonStop
			// 
			this.buttonStop.Location = new System.Drawing.Point(325, 105);
			this.buttonStop.Name = "buttonStop";
			this.buttonStop.Size = new System.Drawing.Size(75, 23);
			this.buttonStop.TabIndex = 2;
			this.buttonStop.Text = "Stop";
			this.buttonStop.UseVisualStyleBackColor = true;
			this.buttonStop.Click += new EventHandler(this.buttonStop_Click);
			// 
			// FormQueryMachineState
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(759, 141);
			this.ControlBox = false;
			this.Controls.Add(this.buttonStop);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormQueryMachineState";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Query Machine State";
			this.FormClosed += new FormClosedEventHandler(this.FormQueryMachineState_FormClosed);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
