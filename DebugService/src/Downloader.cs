/*
 * Runs a code download through a modal progress form, handing it the download and data commands,
 * and reports whether it succeeded.
 */
using System;
using System.Collections.Generic;

namespace DebugService {
	public class Downloader {

		public UsbCommand CmdDownload { get; set; }
		public List<UsbDataCommand> DataCmdList { get; set; }
		public String Caption { get; set; }

		public Downloader() {

		}

		/// <summary>
		/// Blocks until the form closes; the result is read from the form after it is closed and
		/// disposed.
		/// </summary>
		public bool DownLoad() {
			FromDownLoadCode fromDownLoadCode = new FromDownLoadCode();
			fromDownLoadCode.Text = Caption;
			fromDownLoadCode.CmdDownload = CmdDownload;
			fromDownLoadCode.DataCmdList = DataCmdList;
			fromDownLoadCode.ShowDialog();
			fromDownLoadCode.Dispose();
			return fromDownLoadCode.DownSuccess;
		}
	}

}
