/*
 * Parses an assembler listing into rows of address, machine code, source file and source line,
 * then builds two lookups over those rows. AddrMap maps each address to its row, and FileMap
 * groups rows by file and then by source line. GenerateDebugLineList has to run before GetAddrItem
 * or GetLineItem can find anything. The tables are only added to and are never cleared, so a
 * second parse merges into the first. DebugAsmServerSn8c reads a different listing layout, in
 * which every row belongs to the listing file itself and is numbered by its own line in that file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace DebugService
{
	/// <summary>
	/// One parsed listing row, in file order; ListFileLineList keeps these as the source for both
	/// lookup tables.
	/// </summary>
	internal class AsmListFileLineItem
	{
		public uint Addr { get; set; }
		public uint MachCode { get; set; }
		public string FilePath { get; set; }
		public int LineNum { get; set; }
	}
	internal class AsmFileItem
	{
		public string FilePath { get; set; }
		public List<AsmLineItem> LineList { get; set; }
		public AsmFileItem()
		{
			LineList = new List<AsmLineItem>();
		}
	}
	internal class AsmLineItem
	{
		public int LineNum { get; set; }
		public string FilePath { get; set; }
		/// <summary>
		/// Addr and MachCode :Item1 for addr,Item2 for mach code
		/// </summary>
		public List<Tuple<uint, uint>> CodeList { get; set; }
		public AsmLineItem()
		{
			CodeList = new List<Tuple<uint, uint>>();
		}
	}

	internal class AsmAddrItem
	{
		public uint Addr { get; set; }
		public uint MachCode { get; set; }
		public string FilePath { get; set; }
		public int LineNum { get; set; }
	}

	/// <summary>
	/// GetAddrItem serves PC-to-source lookups and GetLineItem serves source-to-address lookups.
	/// </summary>
	internal class DebugAsmServer
	{
		public List<AsmListFileLineItem> ListFileLineList { get; set; }
		public Dictionary<uint, AsmAddrItem> AddrMap { get; set; }
		public Dictionary<string, AsmFileItem> FileMap { get; set; }
		internal DebugAsmServer()
		{
			AddrMap = new Dictionary<uint, AsmAddrItem>();
			FileMap = new Dictionary<string, AsmFileItem>();
			ListFileLineList = new List<AsmListFileLineItem>();
		}

		public virtual void GenerateDebugLineList(string inputFile)
		{
			FileStream fs = new FileStream(inputFile, FileMode.Open, FileAccess.Read);
			StreamReader sr = new StreamReader(fs, System.Text.Encoding.Default);

			///读取文件内容
			String strTXT = null;
			///子模式匹配

			string pat = @"^\d+\s+I\s+\[([0-9a-fA-F]+)\]\s+([0-9a-fA-F]+).+;contain:(.+):(\d+)";
			// A row matches when it has leading digits, then "I", then a bracketed hex address, a
			// hex code word, and a ";contain:path:line" tail. For example, "12 I [001A] 4110 x
			// ;contain:main.asm:7" yields Addr 0x1A, MachCode 0x4110, FilePath "main.asm" and
			// LineNum 7. Because the path group is greedy, it backtracks only to the last colon,
			// so a path such as "C:\a.asm" is kept whole. Lines that don't match are skipped.
			while ((strTXT = sr.ReadLine()) != null)
			{
				strTXT = strTXT.Replace('\t', ' ');
				Match m = Regex.Match(strTXT, pat);
				if (m.Success == true)
				{
					uint value = 0;
					AsmListFileLineItem item = new AsmListFileLineItem();
					// TryParse leaves the value at 0 when the hex text overflows uint (more than
					// eight digits), so that row is stored at address 0.
					uint.TryParse(m.Groups[1].Value, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out value);
					item.Addr = value;

					uint.TryParse(m.Groups[2].Value, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out value);
					item.MachCode = value;

					item.FilePath = m.Groups[3].Value;

					int lineNum = 0;
					int.TryParse(m.Groups[4].Value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.CurrentCulture, out lineNum);
					item.LineNum = lineNum;

					ListFileLineList.Add(item);
				}
			}
			sr.Close();
			fs.Close();

			//AddrMap
			for (int i = 0; i < ListFileLineList.Count; i++)
			{
				AsmListFileLineItem listItem = ListFileLineList[i];
				// When an address appears in more than one row, the later row overwrites the
				// earlier one's fields, so the last row in the listing wins.
				if (!AddrMap.ContainsKey(listItem.Addr))
				{
					AsmAddrItem item = new AsmAddrItem();
					item.Addr = listItem.Addr;
					item.FilePath = listItem.FilePath;
					item.LineNum = listItem.LineNum;
					item.MachCode = listItem.MachCode;
					AddrMap.Add(listItem.Addr, item);
				}
				else
				{
					AsmAddrItem item = AddrMap[listItem.Addr];
					item.Addr = listItem.Addr;
					item.FilePath = listItem.FilePath;
					item.LineNum = listItem.LineNum;
					item.MachCode = listItem.MachCode;
				}
			}

			//FileMap
		#region  generate file map

			for (int i = 0; i < ListFileLineList.Count; i++)
			{
				AsmListFileLineItem listItem = ListFileLineList[i];
				// Rows are visited in listing order, so each file's lines and each line's code
				// words keep the order in which they first appeared.
				if (FileMap.ContainsKey(listItem.FilePath))
				{
					AsmFileItem fileItem = FileMap[listItem.FilePath];
					GenerateFileLineList(fileItem, listItem);
				}
				else
				{
					AsmFileItem fileItem = new AsmFileItem();
					fileItem.FilePath = listItem.FilePath;
					GenerateFileLineList(fileItem, listItem);
					FileMap.Add(listItem.FilePath, fileItem);
				}
			}
		#endregion
		}
		
		/// <summary>
		/// Searches the file's lines linearly for the row's line number. It appends the (address,
		/// code) pair to that line if the line exists, or creates the line otherwise. As a result,
		/// CodeList[0] is always the first address the listing gave for that line.
		/// </summary>
		protected virtual void GenerateFileLineList(AsmFileItem fileItem, AsmListFileLineItem listItem)
		{
			List<AsmLineItem> lineList = fileItem.LineList;
			AsmLineItem asmItem = null;
			for (int order = 0; order < lineList.Count; order++)
			{
				if (lineList[order].LineNum == listItem.LineNum)
				{
					asmItem = lineList[order];
					break;
				}
			}
			if (asmItem != null)
			{
				asmItem.CodeList.Add(new Tuple<uint, uint>(listItem.Addr, listItem.MachCode));
				return;
			}

			AsmLineItem lineItem = new AsmLineItem();
			lineItem.LineNum = listItem.LineNum;
			lineItem.FilePath = listItem.FilePath;
			lineItem.CodeList.Add(new Tuple<uint, uint>(listItem.Addr, listItem.MachCode));
			lineList.Add(lineItem);
		}


		/// <summary>
		/// Returns null when the path is not in FileMap or the line has no code. The path must
		/// match exactly the string stored from the listing.
		/// </summary>
		public virtual AsmLineItem GetLineItem(string filePath, int lineNum)
		{
			if (FileMap.ContainsKey(filePath))
			{
				AsmFileItem fileTemp = FileMap[filePath];
				for (int i = 0; i < fileTemp.LineList.Count; i++)
				{
					if (fileTemp.LineList[i].LineNum == lineNum)
					{
						return fileTemp.LineList[i];
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Returns null for any address that no listing row produced.
		/// </summary>
		public virtual AsmAddrItem GetAddrItem(uint addr)
		{
			if (AddrMap.ContainsKey(addr))
			{
				return AddrMap[addr];
			}
			return null;
		}
		public virtual void PrintInfo()
		{
			for (int i = 0; i < ListFileLineList.Count; i++)
			{
				// Prints the line number as four decimal digits and the address and code as four
				// uppercase hex digits; wider values print in full.
				DebugServiceGlobal.DebugOutput(string.Format("{0:d4}\t{1:X4}\t{2:X4}", ListFileLineList[i].LineNum, ListFileLineList[i].Addr, ListFileLineList[i].MachCode));
			}

		}
	}

	/// <summary>
	/// Works for listings with no per-row source reference, mapping each instruction back to its
	/// own line in the listing file.
	/// </summary>
	internal class DebugAsmServerSn8c : DebugAsmServer
	{
		internal DebugAsmServerSn8c() : base() {
			
		}

		public override void GenerateDebugLineList(string inputFile)
		{
			FileStream fs = new FileStream(inputFile, FileMode.Open, FileAccess.Read);
			StreamReader sr = new StreamReader(fs, System.Text.Encoding.Default);

			///读取文件内容
			String strTXT = null;
			///子模式匹配

			//begin disassembly code 强力定位
			//000f:	4110    	A,#10	;Load Immediate Value
			string pat = @"^\s+([0-9a-fA-F]+):\s+([0-9a-fA-F]+)\s+.+";
			// Counts every line read, including the marker line and non-matching lines, so each
			// row's LineNum is its 1-based line in the listing.
			int lineNum = 0;
			while ((strTXT = sr.ReadLine()) != null)
			{
				lineNum++;
				// The marker is recognised only when it appears after at least one character. The
				// inner loop reads to end of file, so the outer loop ends once the marker has been
				// handled.
				if (strTXT.IndexOf("begin disassembly code") > 0)
				{
					while ((strTXT = sr.ReadLine()) != null)
					{
						// Counted for every line, matched or not, so LineNum is the row's line in
						// the listing file.
						lineNum++;
						strTXT = strTXT.Replace('\t', ' ');
						// A row needs leading whitespace, then a hex address, a colon, a hex code
						// word and further text. For example, "  000f: 4110  A,#10" gives Addr
						// 0x0F and MachCode 0x4110.
						Match m = Regex.Match(strTXT, pat);
						if (m.Success == true)
						{
							uint value = 0;
							AsmListFileLineItem item = new AsmListFileLineItem();
							uint.TryParse(m.Groups[1].Value, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out value);
							item.Addr = value;

							uint.TryParse(m.Groups[2].Value, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out value);
							item.MachCode = value;

							// Every row carries the input path, so FileMap ends up with a single
							// key, and callers must look it up with the same string that was
							// passed in.
							item.FilePath = inputFile;

							item.LineNum = lineNum;

							ListFileLineList.Add(item);
						}
					}
				}
			}
			sr.Close();
			fs.Close();

			//AddrMap
			for (int i = 0; i < ListFileLineList.Count; i++)
			{
				AsmListFileLineItem listItem = ListFileLineList[i];
				if (!AddrMap.ContainsKey(listItem.Addr))
				{
					AsmAddrItem item = new AsmAddrItem();
					item.Addr = listItem.Addr;
					item.FilePath = listItem.FilePath;
					item.LineNum = listItem.LineNum;
					item.MachCode = listItem.MachCode;
					AddrMap.Add(listItem.Addr, item);
				}
				else
				{
					AsmAddrItem item = AddrMap[listItem.Addr];
					item.Addr = listItem.Addr;
					item.FilePath = listItem.FilePath;
					item.LineNum = listItem.LineNum;
					item.MachCode = listItem.MachCode;
				}
			}

			//FileMap
		#region  generate file map

			for (int i = 0; i < ListFileLineList.Count; i++)
			{
				AsmListFileLineItem listItem = ListFileLineList[i];
				if (FileMap.ContainsKey(listItem.FilePath))
				{
					AsmFileItem fileItem = FileMap[listItem.FilePath];
					GenerateFileLineList(fileItem, listItem);
				}
				else
				{
					AsmFileItem fileItem = new AsmFileItem();
					fileItem.FilePath = listItem.FilePath;
					GenerateFileLineList(fileItem, listItem);
					FileMap.Add(listItem.FilePath, fileItem);
				}
			}
		#endregion
		}
	}
}
