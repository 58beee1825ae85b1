using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace DebugService
{
	/// <summary>
	/// One code address: the source file, line and function it belongs to.
	/// </summary>
	internal class RomAddrItem
	{
		public uint Addr { get; set; }
		public string FilePath { get; set; }
		public int LineNum { get; set; }
		public string FunctionName { get; set; }
	}

	/// <summary>
	/// One source file and its lines that hold code.
	/// </summary>
	internal class FileItem
	{
		public string FilePath { get; set; }
		public Dictionary<int, LineItem> LinesDictionary { get; private set; }
		public FileItem()
		{
			LinesDictionary = new Dictionary<int, LineItem>();
		}
	}

	/// <summary>
	/// One source line and its code addresses in listing order, so RomAddrList[0] is its first.
	/// </summary>
	internal class LineItem
	{
		public int LineNum { get; set; }
		public List<uint> RomAddrList { get; private set; }
		public LineItem()
		{
			RomAddrList = new List<uint>();
		}
	}

	/// <summary>
	/// One function: its code addresses in listing order (the last is its closing return word)
	/// and its code lines in first-seen order (the first is where it starts).
	/// </summary>
	internal class FunctionItem
	{
		public string Name { get; set; }
		public string FilePath { get; set; }
		public List<uint> RomAddrList { get; private set; }
		public List<int> LineNumList { get; private set; }
		public FunctionItem()
		{
			RomAddrList = new List<uint>();
			LineNumList = new List<int>();
		}
		public override string ToString()
		{
			return string.Format("Function:{0} File:{1} Addrs:{2} Lines:{3}", Name, FilePath, RomAddrList.Count, LineNumList.Count);
		}
	}

	/// <summary>
	/// One global variable: RAM address and size in bytes.
	/// </summary>
	internal class VariableItem
	{
		public string Name { get; set; }
		public uint Addr { get; set; }
		public int Size { get; set; }
	}

	/// <summary>
	/// The address tables of a PICC debug session. The compiler's listing is turned into a ".d"
	/// file of "LINE ADDR LINE FUNC FILE" and "VAR ADDR SIZE NAME" records, and the tables are
	/// read from it.
	/// </summary>
	internal class DebugerPiccServer
	{
		public DebugerPicc Debuger { get; set; }
		public uint[] MachCodes { get; set; }
		public Dictionary<uint, RomAddrItem> RomAddrDictionary { get; private set; }
		public Dictionary<string, FileItem> CfileDictionary { get; private set; }
		public Dictionary<string, FunctionItem> FunctionsDictionary { get; private set; }
		public List<VariableItem> VariableList { get; private set; }

		public DebugerPiccServer()
		{
			RomAddrDictionary = new Dictionary<uint, RomAddrItem>();
			CfileDictionary = new Dictionary<string, FileItem>();
			FunctionsDictionary = new Dictionary<string, FunctionItem>();
			VariableList = new List<VariableItem>();
		}

		/// <summary>
		/// Writes "&lt;project&gt;.d" from "&lt;project&gt;.lst": a LINE record per code row that names its
		/// source line ("n I [ADDR] CODE FUNC MNEMONIC ;contain:FILE:LINE") and a VAR record per
		/// variable row ("n V [ADDR] SIZE NAME"), in listing order.
		/// </summary>
		public void GenerateDebugFile(string projectPath)
		{
			string lstFile = Path.ChangeExtension(projectPath, ".lst");
			string dFile = Path.ChangeExtension(projectPath, ".d");
			Regex codePat = new Regex(@"^\d+\s+I\s+\[([0-9a-fA-F]+)\]\s+[0-9a-fA-F]+\s+(\S+)\s.*;contain:(.+):(\d+)");
			Regex varPat = new Regex(@"^\d+\s+V\s+\[([0-9a-fA-F]+)\]\s+(\d+)\s+(\S+)");
			using (StreamReader sr = new StreamReader(lstFile, System.Text.Encoding.Default))
			using (StreamWriter sw = new StreamWriter(dFile, false))
			{
				string strTXT;
				while ((strTXT = sr.ReadLine()) != null)
				{
					strTXT = strTXT.Replace('\t', ' ');
					Match m = codePat.Match(strTXT);
					if (m.Success)
					{
						uint addr = Convert.ToUInt32(m.Groups[1].Value, 16);
						sw.WriteLine("LINE {0:X4} {1} {2} {3}", addr, m.Groups[4].Value, m.Groups[2].Value, m.Groups[3].Value);
						continue;
					}
					m = varPat.Match(strTXT);
					if (m.Success)
					{
						uint addr = Convert.ToUInt32(m.Groups[1].Value, 16);
						sw.WriteLine("VAR {0:X4} {1} {2}", addr, m.Groups[2].Value, m.Groups[3].Value);
					}
				}
			}
		}

		/// <summary>
		/// Fills RomAddrDictionary, CfileDictionary and FunctionsDictionary from the LINE records.
		/// </summary>
		public void GenerateCodeLineList(string dFile)
		{
			RomAddrDictionary.Clear();
			CfileDictionary.Clear();
			FunctionsDictionary.Clear();
			foreach (string strTXT in File.ReadAllLines(dFile))
			{
				string[] parts = strTXT.Split(new char[] { ' ' }, 5);
				if (parts.Length < 5 || parts[0] != "LINE")
				{
					continue;
				}
				uint addr = Convert.ToUInt32(parts[1], 16);
				int lineNum = int.Parse(parts[2]);
				string function = parts[3];
				string filePath = parts[4];

				RomAddrItem romAddrItem = new RomAddrItem();
				romAddrItem.Addr = addr;
				romAddrItem.LineNum = lineNum;
				romAddrItem.FunctionName = function;
				romAddrItem.FilePath = filePath;
				RomAddrDictionary[addr] = romAddrItem;

				FileItem fileItem;
				if (!CfileDictionary.TryGetValue(filePath, out fileItem))
				{
					fileItem = new FileItem();
					fileItem.FilePath = filePath;
					CfileDictionary.Add(filePath, fileItem);
				}
				LineItem lineItem;
				if (!fileItem.LinesDictionary.TryGetValue(lineNum, out lineItem))
				{
					lineItem = new LineItem();
					lineItem.LineNum = lineNum;
					fileItem.LinesDictionary.Add(lineNum, lineItem);
				}
				lineItem.RomAddrList.Add(addr);

				FunctionItem functionItem;
				if (!FunctionsDictionary.TryGetValue(function, out functionItem))
				{
					functionItem = new FunctionItem();
					functionItem.Name = function;
					functionItem.FilePath = filePath;
					FunctionsDictionary.Add(function, functionItem);
				}
				functionItem.RomAddrList.Add(addr);
				if (!functionItem.LineNumList.Contains(lineNum))
				{
					functionItem.LineNumList.Add(lineNum);
				}
			}
		}

		/// <summary>
		/// Fills VariableList from the VAR records.
		/// </summary>
		public void GenerateVariableList(string dFile)
		{
			VariableList.Clear();
			foreach (string strTXT in File.ReadAllLines(dFile))
			{
				string[] parts = strTXT.Split(new char[] { ' ' }, 4);
				if (parts.Length < 4 || parts[0] != "VAR")
				{
					continue;
				}
				VariableItem item = new VariableItem();
				item.Addr = Convert.ToUInt32(parts[1], 16);
				item.Size = int.Parse(parts[2]);
				item.Name = parts[3];
				VariableList.Add(item);
			}
		}
	}
}
