/*
 * Downloads code from a dialog: once shown, a background task sends the download command and then
 * each data packet in list order, waiting for an acknowledgement on each. Every acknowledged
 * packet advances the progress bar by one. The dialog closes itself on success or failure, with
 * DownSuccess telling the caller which.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DebugService
{
	internal class FromDownLoadCode:Form
	{
		public UsbHID Usb{get;set;}
		/// <summary>
		/// True only after every packet was acknowledged; any exception leaves it false.
		/// </summary>
		public bool DownSuccess{get;set;}
		public UsbCommand CmdDownload{get;set;}
		public List<UsbDataCommand> DataCmdList {get;set;}
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ProgressBar progressBar1;
		delegate void UpdateUI_(int value);
		delegate void ShowMessageBox_(string str);
		public FromDownLoadCode()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			
			// These defaults are replaced in DoShown, where the maximum becomes the packet count.
			progressBar1.Step=1;
			progressBar1.Minimum=0;
			progressBar1.Maximum=100;
		}
		private int count=0;
		/// <summary>
		/// Called from the worker; 1 advances the bar one packet and 2 closes the dialog, other
		/// values do nothing.
		/// </summary>
		public void UpdateUI(int value)
		{
			if(this.InvokeRequired)
			{
				UpdateUI_ u=new UpdateUI_(UpdateUI);
				this.Invoke(u,new object[]{value});
			}
			else
			{
				if(value==1)
				{
					count++;
					this.progressBar1.Value=count;
				}
				else if(value==2)
					this.Close();
			}
		}
		/// <summary>
		/// Marshals the error box onto the UI thread.
		/// </summary>
		public void ShowMessageBox(string str)
		{
			if(this.InvokeRequired)
			{
				ShowMessageBox_ u=new ShowMessageBox_(ShowMessageBox);
				this.Invoke(u,new object[]{str});
				return;
			}
			else
			{
				MessageBox.Show(str,"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		
		void FromDownLoadCode_Shown(object sender, EventArgs e)
		{
			DoShown();
		}
		
		private void DoShown()
		{
			progressBar1.Minimum=0;
			// With an empty list the maximum is 0 and the loop sends no packets.
			progressBar1.Maximum=DataCmdList.Count;
			Task task=new Task(new Action(DoDownload));
			task.Start();
		}
		
		private void DoDownload()
		{
			try
			{
				this.DownSuccess=false;
				// The download command must be acknowledged first; if it fails, no packet is sent.
				this.CmdDownload.SendForAck();
				DebugServiceGlobal.InfoOutput(string.Format("Download Data Start:Packages Count:{0}",DataCmdList.Count));
				for(int i=0;i<DataCmdList.Count;i++)
				{
					DebugServiceGlobal.InfoOutput(string.Format("Download Data:Package:{0}",i));
					DataCmdList[i].SendForAck();
					UpdateUI(1);
				}
				this.DownSuccess=true;
			}
			catch(Exception e)
			{
				ShowMessageBox(e.Message);
			}
			finally
			{
				// Runs on every path, so the dialog always closes.
				UpdateUI(2);
			}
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
			this.progressBar1=new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// progressBar1
			// 
			this.progressBar1.Location=new System.Drawing.Point(12,12);
			this.progressBar1.Name="progressBar1";
			this.progressBar1.Size=new System.Drawing.Size(652,23);
			this.progressBar1.TabIndex=2;
			// 
			// FromDownLoadCode
			// 
			this.AutoScaleDimensions=new System.Drawing.SizeF(96F,96F);
			this.AutoScaleMode=System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize=new System.Drawing.Size(676,46);
			this.ControlBox=false;
			this.Controls.Add(this.progressBar1);
			this.FormBorderStyle=System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox=false;
			this.MinimizeBox=false;
			this.Name="FromDownLoadCode";
			this.ShowInTaskbar=false;
			this.StartPosition=System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text="DownLoad Code";
			this.Shown+=new System.EventHandler(this.FromDownLoadCode_Shown);
			this.ResumeLayout(false);
		}
	}
}
