// cc1: a stand-in for the chip C compiler (cc1.exe) that DRATELOR's CompilerPicc runs from the folder
// of DRATELOR.exe. It takes CompilerPicc's command line, reports #error/#warning lines and unbalanced
// braces in the error format CompilerPicc.GetMessageLocation reads, and otherwise lays out one code
// word per statement line with the chip family's words (picc or sn8, from -core), gives the globals RAM
// addresses, and writes <prj-name>.lst and <prj-name>.ccs (or .lib) into -work-dir. It does not
// compile C: the words only have the shape the debugger needs (start, call, return, plain).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Cc1
{
    /// <summary>
    /// One statement line of a function body, later one code word.
    /// </summary>
    internal class Statement
    {
        public string File;
        public int Line;
        public string Func;
        public string Code;
        public bool Closing;
        public int Addr;
        public uint Word;
        public string Mnemonic;
    }

    /// <summary>
    /// One global variable.
    /// </summary>
    internal class Variable
    {
        public string Name;
        public int Size;
        public int Addr;
    }

    internal static class Program
    {
        /// <summary>
        /// The options CompilerPicc passes with a value after them.
        /// </summary>
        private static readonly string[] ValueOptions = { "-chip", "-rom-size", "-banks", "-ram-bank", "-common",
            "-debug", "-core", "-prj-name", "-work-dir", "-output-dir", "-picc-path", "-config", "-out-type" };

        private static readonly List<Statement> statements = new List<Statement>();
        private static readonly List<string> functions = new List<string>();
        private static readonly List<Variable> variables = new List<Variable>();
        private static int errors;
        private static int warnings;

        private static int Main(string[] args)
        {
            var opts = new Dictionary<string, string>();
            var files = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                string a = args[i];
                if (Array.IndexOf(ValueOptions, a) >= 0)
                {
                    // An empty value ("") may be dropped by the process layer; then the next word is an option.
                    bool hasValue = i + 1 < args.Length && Array.IndexOf(ValueOptions, args[i + 1]) < 0;
                    opts[a] = hasValue ? args[++i] : "";
                }
                else if (a.StartsWith("--OPT="))
                {
                    opts["--OPT"] = a.Substring(6);
                }
                else if (!a.StartsWith("-") && a.Length > 0)
                {
                    files.Add(a);
                }
                // -I folders and other flags are accepted and not used: cc1 reads no headers.
            }
            if (!opts.ContainsKey("-prj-name") || !opts.ContainsKey("-work-dir") || files.Count == 0)
            {
                Console.WriteLine("usage: cc1 -chip NAME -core picc|sn8 -prj-name NAME -work-dir DIR [-out-type ccs|lib] [other CompilerPicc options] [\"-IDIR\" ...] file.c ...");
                return 1;
            }
            bool sn8 = opts.ContainsKey("-core") && opts["-core"] == "sn8";
            bool lib = opts.ContainsKey("-out-type") && opts["-out-type"] == "lib";

            foreach (string file in files)
            {
                if (!File.Exists(file))
                {
                    Console.WriteLine("error: cannot open {0}", file);
                    errors++;
                    continue;
                }
                Scan(file, File.ReadAllLines(file));
            }
            if (errors > 0)
            {
                Console.WriteLine("cc1: {0} error(s), {1} warning(s), no output", errors, warnings);
                return 1;
            }

            Layout(sn8);

            string baseName = Path.Combine(opts["-work-dir"], opts["-prj-name"]);
            string lstPath = baseName + ".lst";
            string imagePath = baseName + (lib ? ".lib" : ".ccs");
            WriteListing(lstPath);
            File.WriteAllLines(imagePath, statements.Select(s => s.Word).Prepend(startWord).Select(w => w.ToString("X4")));

            Console.WriteLine("cc1: chip {0}, {1} file(s), {2} function(s), {3} code word(s), {4} variable(s), {5} warning(s)",
                opts.ContainsKey("-chip") ? opts["-chip"] : "", files.Count, functions.Count, statements.Count + 1, variables.Count, warnings);
            Console.WriteLine("cc1: wrote {0} and {1}", lstPath, imagePath);
            return 0;
        }

        private static uint startWord;
        private static string startMnemonic;

        /// <summary>
        /// Reads one source: directives, braces, function bodies and globals.
        /// </summary>
        private static void Scan(string file, string[] lines)
        {
            bool inComment = false;
            int depth = 0;
            var open = new Stack<int[]>();
            string pending = null;
            string func = null;
            for (int i = 0; i < lines.Length; i++)
            {
                int line = i + 1;
                string code = Strip(lines[i], ref inComment);
                string t = code.Trim();
                if (t.StartsWith("#"))
                {
                    Match d = Regex.Match(lines[i], @"^\s*#\s*(error|warning)\b\s*(.*)$");
                    if (d.Success)
                    {
                        bool isError = d.Groups[1].Value == "error";
                        Report(isError, file, line, lines[i].IndexOf('#') + 1, d.Groups[2].Value.Trim());
                    }
                    continue;
                }

                int depth0 = depth;
                string lineFunc = func;
                if (depth0 == 0 && !t.EndsWith(";"))
                {
                    Match h = Regex.Match(t, @"^[\w\s\*]*?\b([A-Za-z_]\w*)\s*\(");
                    if (h.Success)
                    {
                        pending = h.Groups[1].Value;
                    }
                }
                for (int c = 0; c < code.Length; c++)
                {
                    if (code[c] == '{')
                    {
                        open.Push(new[] { line, c + 1 });
                        if (depth == 0)
                        {
                            func = pending;
                            lineFunc = func;
                            pending = null;
                            if (func != null)
                            {
                                functions.Add(func);
                            }
                        }
                        depth++;
                    }
                    else if (code[c] == '}')
                    {
                        if (depth == 0)
                        {
                            Report(true, file, line, c + 1, "unbalanced '}'");
                            continue;
                        }
                        open.Pop();
                        depth--;
                    }
                }

                if (lineFunc != null && depth == 0)
                {
                    // The function's closing brace: its return word.
                    statements.Add(new Statement { File = file, Line = line, Func = lineFunc, Code = t, Closing = true });
                    func = null;
                }
                else if (lineFunc != null && depth0 > 0 && t.Trim('{', '}', ';', ' ', '\t').Length > 0)
                {
                    statements.Add(new Statement { File = file, Line = line, Func = lineFunc, Code = t });
                }
                else if (depth0 == 0 && depth == 0 && t.EndsWith(";"))
                {
                    pending = null;
                    if (!t.Contains("(") && !Regex.IsMatch(t, @"^(typedef|extern)\b"))
                    {
                        AddGlobals(t);
                    }
                }
            }
            foreach (int[] b in open.Reverse())
            {
                Report(true, file, b[0], b[1], "unbalanced '{'");
            }
        }

        private static void Report(bool isError, string file, int line, int col, string text)
        {
            // "warnning" is the spelling CompilerPicc.GetMessageLocation matches.
            Console.WriteLine("{0}:{1}({2}):({3}) {4}", isError ? "error" : "warnning", file, line, col, text);
            if (isError)
            {
                errors++;
            }
            else
            {
                warnings++;
            }
        }

        /// <summary>
        /// Blanks comments and the insides of string and char literals, keeping the columns.
        /// </summary>
        private static string Strip(string s, ref bool inComment)
        {
            var sb = new StringBuilder(s);
            char quote = '\0';
            for (int i = 0; i < s.Length; i++)
            {
                if (inComment)
                {
                    if (s[i] == '*' && i + 1 < s.Length && s[i + 1] == '/')
                    {
                        inComment = false;
                        sb[i + 1] = ' ';
                    }
                    sb[i] = ' ';
                    i += inComment ? 0 : 1;
                }
                else if (quote != '\0')
                {
                    if (s[i] == '\\' && i + 1 < s.Length)
                    {
                        sb[i] = ' ';
                        sb[++i] = ' ';
                    }
                    else if (s[i] == quote)
                    {
                        quote = '\0';
                    }
                    else
                    {
                        sb[i] = ' ';
                    }
                }
                else if (s[i] == '/' && i + 1 < s.Length && s[i + 1] == '/')
                {
                    for (int j = i; j < s.Length; j++)
                    {
                        sb[j] = ' ';
                    }
                    break;
                }
                else if (s[i] == '/' && i + 1 < s.Length && s[i + 1] == '*')
                {
                    inComment = true;
                    sb[i] = ' ';
                    sb[++i] = ' ';
                }
                else if (s[i] == '"' || s[i] == '\'')
                {
                    quote = s[i];
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// One top-level declaration line, e.g. "unsigned char a, b[4] = {1,2,3,4};".
        /// </summary>
        private static void AddGlobals(string t)
        {
            t = Regex.Replace(t, @"=\s*\{[^}]*\}", "");
            t = Regex.Replace(t, @"=[^,;]*", "").TrimEnd(';');
            string[] parts = t.Split(',');
            Match first = Regex.Match(parts[0], @"^(.*?)([\*\s]*)([A-Za-z_]\w*)\s*(\[.*)?$");
            if (!first.Success)
            {
                return;
            }
            string type = first.Groups[1].Value;
            int baseSize = Regex.IsMatch(type, @"\b(long|float|double)\b") ? 4
                : Regex.IsMatch(type, @"\b(int|short)\b") ? 2 : 1;
            foreach (string part in parts)
            {
                Match m = Regex.Match(part, @"(\*?)\s*([A-Za-z_]\w*)\s*((\[\s*\w*\s*\]\s*)*)$");
                if (!m.Success)
                {
                    continue;
                }
                int size = m.Groups[1].Value == "*" || first.Groups[2].Value.Contains("*") && part == parts[0] ? 2 : baseSize;
                foreach (Match dim in Regex.Matches(m.Groups[3].Value, @"\[\s*(\w+)\s*\]"))
                {
                    string n = dim.Groups[1].Value;
                    size *= n.StartsWith("0x") ? Convert.ToInt32(n.Substring(2), 16) : int.Parse(n);
                }
                variables.Add(new Variable { Name = m.Groups[2].Value, Size = size });
            }
        }

        /// <summary>
        /// Addresses and words: the start word at 0, then the functions in file order.
        /// </summary>
        private static void Layout(bool sn8)
        {
            var funcAddr = new Dictionary<string, int>();
            for (int i = 0; i < statements.Count; i++)
            {
                statements[i].Addr = i + 1;
                if (!funcAddr.ContainsKey(statements[i].Func))
                {
                    funcAddr[statements[i].Func] = i + 1;
                }
            }
            foreach (Statement s in statements)
            {
                string callee = Regex.Matches(s.Code, @"\b([A-Za-z_]\w*)\s*\(").Cast<Match>()
                    .Select(m => m.Groups[1].Value).FirstOrDefault(n => funcAddr.ContainsKey(n));
                if (!s.Closing && callee != null)
                {
                    int a = funcAddr[callee];
                    s.Word = sn8 ? 0xC000u | (uint)(a & 0x3FFF) : 0x2000u | (uint)(a & 0x7FF);
                    s.Mnemonic = string.Format("CALL 0x{0:X4}", a);
                }
                else if (s.Closing || Regex.IsMatch(s.Code, @"\breturn\b"))
                {
                    s.Word = sn8 ? 0x0E00u : 0x0008u;
                    s.Mnemonic = sn8 ? "RET" : "RETURN";
                }
                else
                {
                    uint n = (uint)(s.Line & 0xFF);
                    s.Word = sn8 ? 0x2D00u | n : 0x3000u | n;
                    s.Mnemonic = string.Format(sn8 ? "MOV A,#0x{0:X2}" : "MOVLW 0x{0:X2}", n);
                }
            }
            int main = funcAddr.ContainsKey("main") ? funcAddr["main"] : 1;
            startWord = sn8 ? 0x8000u | (uint)(main & 0x3FFF) : 0x2800u | (uint)(main & 0x7FF);
            startMnemonic = string.Format(sn8 ? "JMP 0x{0:X4}" : "GOTO 0x{0:X4}", main);

            int ram = 0x20;
            foreach (Variable v in variables)
            {
                v.Addr = ram;
                ram += v.Size;
            }
        }

        /// <summary>
        /// The listing: code rows, variable rows, then the disassembly of every word.
        /// </summary>
        private static void WriteListing(string path)
        {
            var lst = new List<string>();
            lst.Add(string.Format("{0} I [{1:X4}] {2:X4} _start {3}", lst.Count + 1, 0, startWord, startMnemonic));
            foreach (Statement s in statements)
            {
                lst.Add(string.Format("{0} I [{1:X4}] {2:X4} {3} {4} ;contain:{5}:{6}",
                    lst.Count + 1, s.Addr, s.Word, s.Func, s.Mnemonic, s.File, s.Line));
            }
            foreach (Variable v in variables)
            {
                lst.Add(string.Format("{0} V [{1:X4}] {2} {3}", lst.Count + 1, v.Addr, v.Size, v.Name));
            }
            lst.Add("; begin disassembly code");
            lst.Add(string.Format("\t{0:X4}:\t{1:X4}\t{2}", 0, startWord, startMnemonic));
            foreach (Statement s in statements)
            {
                lst.Add(string.Format("\t{0:X4}:\t{1:X4}\t{2}", s.Addr, s.Word, s.Mnemonic));
            }
            File.WriteAllLines(path, lst);
        }
    }
}
