/*
 * Steps the target out of the current routine from a dialog. Once shown, a background task reads
 * the instruction at the current PC and acts on it: a call is run past to the next address while
 * the machine is polled until it stops, a return is single-stepped and ends the loop, and anything
 * else is single-stepped. After each move the PC is read back with the RAM reader paused. The loop
 * gives up at the reset address, the Stop button sets a flag the loops check, and the dialog
 * closes itself when done.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Threading.Tasks;

namespace DebugService
{
	/// <summary>
	/// The step-out dialog: it steps the target until a return has run, and its Stop button ends the wait.
	/// </summary>
	public class FormDebugerAsmStepOut:Form
	{
		/// <summary>
		/// Must be set before the dialog is shown, since the step-out task reads every command and
		/// address from it.
		/// </summary>
		public IDebuger Debuger{get;set;}
		/// <summary>
		/// Must be set before showing; GetPC pauses it before each PC read.
		/// </summary>
		public DataReader ramReader;
		/// <summary>
		/// Written by the Stop click on the UI thread and read by the worker loops, so volatile
		/// keeps each check seeing the latest value.
		/// </summary>
		private volatile bool closeWindow;
		private int cnt;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Button buttonStop;
		public FormDebugerAsmStepOut()
		{
			InitializeComponent();
		}
		delegate void UpdateUI_(int value);
		/// <summary>
		/// Used as an activity indicator: the bar shows cnt modulo 50, so it climbs 0 to 49 and
		/// wraps rather than showing real progress.
		/// </summary>
		private void UpdateUI(int value)
		{
			cnt++;
			if(this.InvokeRequired)
			{
				UpdateUI_ u=new UpdateUI_(UpdateUI);
				this.Invoke(u,new object[]{value});
				return;
			}
			this.progressBar1.Value=cnt%50;
		}
		/// <summary>
		/// The bar maximum of 50 matches the modulo in UpdateUI, and the flag is cleared so an
		/// earlier Stop does not end this run.
		/// </summary>
		private void DoOnStepOut()
		{
			progressBar1.Step=1;
			progressBar1.Minimum=0;
			progressBar1.Maximum=50;
			this.closeWindow=false;
			// The step-out runs off the UI thread so the dialog stays responsive and Stop can be
			// clicked; a command that fails there is shown here and closes the dialog.
			Task task=new Task(OnStepOut);
			// The scheduler is captured here, on the UI thread, because this runs from the Shown
			// handler; that lets the error box and Close run there.
			task.ContinueWith(t=>{MessageBox.Show(t.Exception.InnerException.Message,"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);this.Close();},
				CancellationToken.None,TaskContinuationOptions.OnlyOnFaulted,TaskScheduler.FromCurrentSynchronizationContext());
			task.Start();
		}
		private void OnStepOut()
		{
			while(!closeWindow)
			{
				// The current PC indexes the machine code table, so the match below is against the
				// instruction about to execute.
				UInt32 inst=Debuger.MachCodes[Debuger.CurrentPC];
				DebugServiceGlobal.DebugOutput(string.Format("CurInst[{0:X4}] RetInstValue:[{1:X4}] RetInstMaskValue:[{2:X4}] CallInstValue:[{3:X4}] CallInstMaskValue:[{4:X4}]"
				                                             ,inst,Debuger.RetInst.Value,Debuger.RetInst.MaskValue,Debuger.CallInst.Value,Debuger.CallInst.MaskValue));
				if((inst&Debuger.CallInst.MaskValue)==Debuger.CallInst.Value)
				{
					DebugServiceGlobal.DebugOutput("Find call inst in OnStepOut,this inst will be executed like stepover");
					// A call is run past instead of stepped into; for example, PC 0x0010 gives a
					// target of 0x0011, and a target at or past MaxRomSize wraps to 0.
					UInt32 pc=Debuger.CurrentPC+1;
					if(pc>=Debuger.MaxRomSize)
					{
						DebugServiceGlobal.WarningOutput("PC Value Overflow,will set to 0");
						pc=0;
					}
					DebugServiceGlobal.DebugOutput(string.Format("Find Call Inst,Will run to addr:[{0:X4}]",pc));
					// Only the low two bytes of the address are sent, low byte first.
					Debuger.CmdRunToAddr.Dat[0]=(byte)(pc&0xFF);
					Debuger.CmdRunToAddr.Dat[1]=(byte)((pc>>8)&0xFF);
					Debuger.CmdRunToAddr.SendForAck();
					
					// The state is polled until it reports 1, stopped; Stop also leaves this loop.
					while(!closeWindow)
					{
						try
						{
							Debuger.CmdQueryState.SendForData();
							// A reply counts only with both header bytes, a zero at index 3 and
							// the data reply code; byte 5 holds the state, and other replies are
							// ignored.
							if(Debuger.CmdQueryState.ReadBuf[1]==UsbCommand.HEADER1&&Debuger.CmdQueryState.ReadBuf[2]==UsbCommand.HEADER2&&Debuger.CmdQueryState.ReadBuf[3]==0x00&&Debuger.CmdQueryState.ReadBuf[4]==UsbCommand.REPLY_DATA)
							{
								// Each valid state reply is acknowledged before the next query.
								Debuger.CmdAckOK.Send(false);
								if(Debuger.CmdQueryState.ReadBuf[5]==1)
								{
									//stoped
									DebugServiceGlobal.InfoOutput("Query state:Machine is stoped");
									break;
								}
								else if(Debuger.CmdQueryState.ReadBuf[5]==2)
								{
									DebugServiceGlobal.InfoOutput("Query state:Machine is sleeping");
									this.Invoke(new MethodInvoker(()=>this.label1.Text="Sleeping"));
								}
								else if(Debuger.CmdQueryState.ReadBuf[5]==0)
								{
									//running
									DebugServiceGlobal.InfoOutput("Query state:Machine is running");
								}
							}
							UpdateUI(0);
						}
						catch(Exception e)
						{
							MessageBox.Show(e.Message,"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
							this.Invoke(new MethodInvoker(this.Close));
							return;
						}
					}
					Debuger.CurrentPC=GetPC();
				}
				else if((inst&Debuger.RetInst.MaskValue)==Debuger.RetInst.Value)
				{
					DebugServiceGlobal.DebugOutput("Find Ret Inst");
					// Stepping once executes the return, so the PC read next is in the caller and
					// the step-out is complete.
					Debuger.CmdStep.SendForAck();
					Debuger.CurrentPC=GetPC();
					break;
				}
				else if((inst&Debuger.CallInst.MaskValue)==Debuger.CallInst.Value)
				{
					UInt32 toAddr=Debuger.CurrentPC+1;
					DebugServiceGlobal.DebugOutput(string.Format("Find Call Inst:FindInst[{0:X4}] ,Will run to addr:[{1:X4}]",inst,toAddr));
					Debuger.CmdRunToAddr.Dat[0]=(byte)(toAddr&0xFF);
					Debuger.CmdRunToAddr.Dat[1]=(byte)((toAddr>>8)&0xFF);
					Debuger.CmdRunToAddr.SendForAck();
					WaitStop();
				}
				else
				{
					// Ordinary instructions are single-stepped and the PC re-read.
					Debuger.CmdStep.SendForAck();
					Debuger.CurrentPC=GetPC();
				}
				// Landing on the reset address means the routine never returned normally, so the
				// loop stops instead of stepping on.
				if(Debuger.CurrentPC==Debuger.ResetAddr)
				{
					DebugServiceGlobal.ErrorOutput("OnStepOut Run To Reset Addr,Stepout failed");
					break;
				}
				UpdateUI(0);
			}
			// Close is marshalled to the UI thread because this runs on the worker task.
			this.Invoke(new MethodInvoker(this.Close));
		}
		/// <summary>
		/// Shows the machine-state dialog modally with the debugger's own commands, then re-reads
		/// the PC once it closes.
		/// </summary>
		private void WaitStop()
		{
			FormQueryMachineState formQueryMachineState=new FormQueryMachineState();
			formQueryMachineState.CmdAckNG=Debuger.CmdAckNG;
			formQueryMachineState.CmdAckOK=Debuger.CmdAckOK;
			formQueryMachineState.CmdPause=Debuger.CmdPause;
			formQueryMachineState.CmdQueryState=Debuger.CmdQueryState;
			formQueryMachineState.ShowDialog();
			Debuger.CurrentPC=GetPC();
		}
		/// <summary>
		/// Reads the PC by sending its two register addresses and assembling the reply, then
		/// acknowledging it.
		/// </summary>
		private UInt32 GetPC()
		{
			UInt32 pc=0;
			DebugServiceGlobal.DebugOutput(string.Format("GetCurrentPC:OLD PC AT:[{0:X4}]",Debuger.CurrentPC));
			// The RAM reader is told to stop and given up to 200 ms to confirm, so its traffic
			// does not interleave with this command.
			ramReader.stopReadNext=true;//disable data reader
			ramReader.stopReadData.Wait(200);
			DebugServiceGlobal.DebugOutput("stopReadData");
			// Both addresses are packed little-endian, low address in bytes 0 to 3 and high
			// address in bytes 4 to 7.
			Debuger.CmdReadPC.Dat[0]=(byte)(Debuger.PCAddrL&0xFF);
			Debuger.CmdReadPC.Dat[1]=(byte)((Debuger.PCAddrL>>8)&0xFF);
			Debuger.CmdReadPC.Dat[2]=(byte)((Debuger.PCAddrL>>16)&0xFF);
			Debuger.CmdReadPC.Dat[3]=(byte)((Debuger.PCAddrL>>24)&0xFF);
			
			Debuger.CmdReadPC.Dat[4]=(byte)(Debuger.PCAddrH&0xFF);
			Debuger.CmdReadPC.Dat[5]=(byte)((Debuger.PCAddrH>>8)&0xFF);
			Debuger.CmdReadPC.Dat[6]=(byte)((Debuger.PCAddrH>>16)&0xFF);
			Debuger.CmdReadPC.Dat[7]=(byte)((Debuger.PCAddrH>>24)&0xFF);
			Debuger.CmdReadPC.SendForData();
			// Bytes 5 and 6 are the PC's low and high bytes; for example 0x34 and 0x12 give
			// 0x1234.
			pc=(UInt32)((Debuger.CmdReadPC.ReadBuf[6]<<8)|Debuger.CmdReadPC.ReadBuf[5]);
			DebugServiceGlobal.DebugOutput(string.Format("NEW PC at:[{0:X4}]",pc));
			Debuger.CmdAckOK.Send(false);
			return pc;
		}
		void FormDebugerAsmStepOut_Shown(object sender, EventArgs e)
		{
			DoOnStepOut();
		}
		
		/// <summary>
		/// Only sets the flag; the loops end at their next check, and the dialog then closes.
		/// </summary>
		void buttonStop_Click(object sender, EventArgs e)
		{
			DebugServiceGlobal.WarningOutput("StepOut command is stoped by user");
			this.closeWindow=true;
		}
		protected override void Dispose(bool disposing)
		{
			if(disposing&&components!=null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.label1=new System.Windows.Forms.Label();
			this.progressBar1=new System.Windows.Forms.ProgressBar();
			this.buttonStop=new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize=true;
			this.label1.Location=new System.Drawing.Point(161,32);
			this.label1.Name="label1";
			this.label1.Size=new System.Drawing.Size(203,12);
			this.label1.TabIndex=0;
			this.label1.Text="Command is Executing,Please wait.";
			// 
			// progressBar1
			// 
			this.progressBar1.Location=new System.Drawing.Point(12,69);
			this.progressBar1.Name="progressBar1";
			this.progressBar1.Size=new System.Drawing.Size(484,23);
			this.progressBar1.TabIndex=1;
			// 
			// buttonStop
			// 
			this.buttonStop.Location=new System.Drawing.Point(217,108);
			this.buttonStop.Name="buttonStop";
			this.buttonStop.Size=new System.Drawing.Size(75,23);
			this.buttonStop.TabIndex=2;
			this.buttonStop.Text="Stop";
			this.buttonStop.UseVisualStyleBackColor=true;
			this.buttonStop.Click+=new System.EventHandler(this.buttonStop_Click);
			// 
			// FormDebugerAsmStepOut
			// 
			this.AutoScaleDimensions=new System.Drawing.SizeF(96F,96F);
			this.AutoScaleMode=System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize=new System.Drawing.Size(508,152);
			this.ControlBox=false;
			this.Controls.Add(this.buttonStop);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.label1);
			this.FormBorderStyle=System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox=false;
			this.MinimizeBox=false;
			this.Name="FormDebugerAsmStepOut";
			this.StartPosition=System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text="StepOut";
			this.Shown+=new System.EventHandler(this.FormDebugerAsmStepOut_Shown);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
