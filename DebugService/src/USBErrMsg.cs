/*
 * Pairs a numeric message ID with its message text.
 */
using System;

namespace DebugService
{
	public class USBErrMsg
	{
		public int MsgID{get;set;}
		public string MsgText{get;set;}

		public USBErrMsg()
		{
		}
		public USBErrMsg(int id,String text)
		{
			MsgID=id;
			MsgText=text;
		}
	}
}
