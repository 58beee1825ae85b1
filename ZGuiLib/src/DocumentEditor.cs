/*
 * A WinForms code editor: a borderless multiline TextBox fills the control, and a panel docked
 * left paints line numbers plus marks for breakpoints, errors, warnings and the debugger's current
 * line. The gutter keeps no per-line layout; each paint works out line positions from the text
 * box's top y and its line height. A 50 ms timer repaints the gutter when the text scrolls. Lines
 * are 1-based and found by counting '\n' in the text. Marks are plain line numbers, so editing the
 * text does not move them. F9 at the caret or a left click in the icon bar toggles a breakpoint,
 * and each toggle raises BreakpointChanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZGuiLib.Controls
{
    /// <summary>
    /// 代码编辑器：左侧图标栏（断点、错误、警告、当前行标记）和行号，右侧多行文本框。行号从1开始。
    /// </summary>
    public class DocumentEditor : UserControl
    {
        /// <summary>
        /// Width in pixels of the icon column at the gutter's left; line numbers are drawn to its
        /// right, and only clicks inside it toggle breakpoints.
        /// </summary>
        private const int IconBarWidth = 18;

        private readonly TextBox _textBox = new TextBox();
        private readonly Panel _gutter = new Panel();
        private readonly Timer _scrollTimer = new Timer();
        /// <summary>
        /// A SortedSet keeps each line at most once and lets GetAllBreakpoints return the lines in
        /// ascending order.
        /// </summary>
        private readonly SortedSet<int> _breakpoints = new SortedSet<int>();
        private readonly HashSet<int> _errorLines = new HashSet<int>();
        private readonly HashSet<int> _warningLines = new HashSet<int>();
        private int _currentLine; // 0: 没有当前行
        private bool _isIconBarVisible = true;
        private bool _showLineNumbers = true;
        /// <summary>
        /// Top y seen at the last timer tick; it starts at 0, which matches an unscrolled box.
        /// </summary>
        private int _lastTopY;

        /// <summary>
        /// 断点改变事件（每次切换断点时触发）
        /// </summary>
        public event EventHandler BreakpointChanged;

        /// <summary>
        /// 构造函数
        /// </summary>
        public DocumentEditor()
        {
            _textBox.Multiline = true;
            _textBox.WordWrap = false;
            _textBox.ScrollBars = ScrollBars.Both;
            _textBox.AcceptsTab = true;
            _textBox.AcceptsReturn = true;
            _textBox.HideSelection = false;
            _textBox.BorderStyle = BorderStyle.None;
            _textBox.Font = new Font(FontFamily.GenericMonospace, 10F);
            _textBox.Dock = DockStyle.Fill;
            _textBox.TextChanged += TextBox_TextChanged;
            _textBox.KeyDown += TextBox_KeyDown;

            _gutter.Dock = DockStyle.Left;
            _gutter.BackColor = SystemColors.Control;
            _gutter.Paint += Gutter_Paint;
            _gutter.MouseDown += Gutter_MouseDown;

            // The Fill control is added before the left-docked gutter, so the gutter takes its
            // strip first and the text box fills the rest instead of lying under it.
            Controls.Add(_textBox);
            Controls.Add(_gutter);
            BorderStyle = BorderStyle.Fixed3D;
            // Empty text counts as one line, and at least three digits are measured, so the
            // starting width is 18 plus the width of "999" plus 6.
            UpdateGutterWidth();

            // TextBox raises no scroll event, so the gutter follows the text by polling its scroll position.
            _scrollTimer.Interval = 50;
            _scrollTimer.Tick += ScrollTimer_Tick;
            _scrollTimer.Start();
        }

        /// <summary>
        /// 文档文本
        /// </summary>
        public override string Text
        {
            get { return _textBox.Text; }
            set
            {
                // Setting the text raises TextChanged, which resizes and repaints the gutter.
                _textBox.Text = value;
                // The caret starts at the top; otherwise the first focus selects all the text.
                _textBox.Select(0, 0);
            }
        }

        /// <summary>
        /// 是否显示图标栏
        /// </summary>
        public bool IsIconBarVisible
        {
            get { return _isIconBarVisible; }
            set { _isIconBarVisible = value; UpdateGutterWidth(); }
        }

        /// <summary>
        /// 是否显示行号
        /// </summary>
        public bool ShowLineNumbers
        {
            get { return _showLineNumbers; }
            set { _showLineNumbers = value; UpdateGutterWidth(); }
        }

        /// <summary>
        /// 光标所在行（从1开始）
        /// </summary>
        public int CaretLine
        {
            get { return LineOfIndex(_textBox.SelectionStart); }
        }

        private int LineCount
        {
            // A trailing newline counts as an empty last line: "a\n" gives 2 lines, and empty text
            // gives 1.
            get { return LineOfIndex(_textBox.TextLength); }
        }

        // The lines are counted here, because Mono's GetLineFromCharIndex counts from 1 where .NET counts from 0.
        private int LineOfIndex(int index)
        {
            string text = _textBox.Text;
            int line = 1;
            for (int i = 0; i < index && i < text.Length; i++)
            {
                if (text[i] == '\n')
                {
                    line++;
                }
            }
            return line;
        }

        // Index of the first character of the 1-based line.
        private int LineStart(int line)
        {
            string text = _textBox.Text;
            int index = 0;
            for (int l = 1; l < line; l++)
            {
                index = text.IndexOf('\n', index) + 1;
            }
            return index;
        }

        /// <summary>
        /// 所有断点行（升序）
        /// </summary>
        public IEnumerable<int> GetAllBreakpoints()
        {
            // The set is copied, so a toggle made later does not change a list the caller already
            // holds.
            return new List<int>(_breakpoints);
        }

        /// <summary>
        /// 切换该行的断点
        /// </summary>
        public void ToggleBreakpoint(int line)
        {
            // Remove returns false when the line has no breakpoint, so this one lookup decides
            // between removing and adding. Any int is accepted.
            if (!_breakpoints.Remove(line))
            {
                _breakpoints.Add(line);
            }
            _gutter.Invalidate();
            BreakpointChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// 标记错误行
        /// </summary>
        public void SetErrorMark(int line)
        {
            // Error and warning marks are kept apart, so a line can hold both; painting shows the
            // error.
            _errorLines.Add(line);
            _gutter.Invalidate();
        }

        /// <summary>
        /// 清除所有错误标记
        /// </summary>
        public void ClearErrorMark()
        {
            _errorLines.Clear();
            _gutter.Invalidate();
        }

        /// <summary>
        /// 标记警告行
        /// </summary>
        public void SetWarningMark(int line)
        {
            _warningLines.Add(line);
            _gutter.Invalidate();
        }

        /// <summary>
        /// 清除所有警告标记
        /// </summary>
        public void ClearWarningMark()
        {
            _warningLines.Clear();
            _gutter.Invalidate();
        }

        /// <summary>
        /// 标记调试器当前行并滚动到该行
        /// </summary>
        public void SetCurrentLine(int line)
        {
            // The stored line is not clamped, while GotoLine clamps the caret, so a line past the
            // end moves the caret but draws no marker.
            _currentLine = line;
            GotoLine(line);
            _gutter.Invalidate();
        }

        /// <summary>
        /// 清除调试器当前行标记
        /// </summary>
        public void ClearCurrentLine()
        {
            _currentLine = 0;
            _gutter.Invalidate();
        }

        /// <summary>
        /// 光标移到该行行首并滚动到可见
        /// </summary>
        public void GotoLine(int line)
        {
            // The line is clamped to the text: 0 becomes 1, and 50 in a 10-line text becomes 10.
            line = Math.Max(1, Math.Min(line, LineCount));
            _textBox.Select(LineStart(line), 0);
            _textBox.ScrollToCaret();
            // The repaint happens now instead of waiting for the next timer tick.
            _gutter.Invalidate();
        }

        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            // The line count can gain a digit (999 to 1000 lines), which widens the number column.
            UpdateGutterWidth();
            _gutter.Invalidate();
            // Raises the editor's own TextChanged, so its subscribers see edits made in the inner
            // box.
            OnTextChanged(e);
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Only F9 with no modifier counts; Handled keeps the text box from also acting on the
            // key.
            if (e.KeyCode == Keys.F9 && e.Modifiers == Keys.None)
            {
                ToggleBreakpoint(CaretLine);
                e.Handled = true;
            }
        }

        private void ScrollTimer_Tick(object sender, EventArgs e)
        {
            int top = TopY();
            // Repaints only when the text has scrolled, so an idle tick costs one position lookup.
            if (top != _lastTopY)
            {
                _lastTopY = top;
                _gutter.Invalidate();
            }
        }

        private int NumberWidth
        {
            get
            {
                if (!_showLineNumbers)
                {
                    return 0;
                }
                // Digits of the line count, at least three: 42 lines measures "999" and 12345
                // lines measures "99999", in the text box's font, plus 6 px of padding.
                string widest = new string('9', Math.Max(LineCount.ToString().Length, 3));
                return TextRenderer.MeasureText(widest, _textBox.Font).Width + 6;
            }
        }

        private void UpdateGutterWidth()
        {
            int width = (_isIconBarVisible ? IconBarWidth : 0) + NumberWidth;
            _gutter.Width = width;
            // With both the icon bar and the numbers off the width is 0, and the gutter is hidden.
            _gutter.Visible = width > 0;
        }

        /// <summary>
        /// The Mono.Runtime type exists only under Mono.
        /// </summary>
        private static readonly bool IsMono = Type.GetType("Mono.Runtime") != null;

        // Y of line 1 in the text box (negative once scrolled down).
        private int TopY()
        {
            if (_textBox.TextLength == 0)
            {
                // Empty text has no character 0 to locate, so the box is treated as unscrolled.
                return 0;
            }
            int y = _textBox.GetPositionFromCharIndex(0).Y;
            // Mono's GetPositionFromCharIndex adds the scroll offset instead of subtracting it
            // (unscrolled, line 1 of the borderless box is at y = 0).
            return IsMono ? -y : y;
        }

        private int LineHeight()
        {
            int second = LineStart(2);
            if (second > 0 && second < _textBox.TextLength)
            {
                int y0 = _textBox.GetPositionFromCharIndex(0).Y;
                int y1 = _textBox.GetPositionFromCharIndex(second).Y;
                if (y1 > y0)
                {
                    return y1 - y0;
                }
            }
            return _textBox.Font.Height;
        }

        // 1-based line at the gutter's y, or 0 below the last line.
        private int LineAt(int y)
        {
            // Integer division maps the y to a line. Example: top = -160 and line height 16 with y
            // = 40 gives (40 + 160) / 16 + 1 = 13.
            int line = (y - TopY()) / LineHeight() + 1;
            return line >= 1 && line <= LineCount ? line : 0;
        }

        private void Gutter_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a left click inside the icon column counts; clicks on the numbers do nothing.
            if (e.Button == MouseButtons.Left && _isIconBarVisible && e.X < IconBarWidth)
            {
                int line = LineAt(e.Y);
                if (line > 0)
                {
                    ToggleBreakpoint(line);
                }
            }
        }

        private void Gutter_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            int lineHeight = LineHeight();
            int top = TopY();
            int numberLeft = _isIconBarVisible ? IconBarWidth : 0;
            if (_isIconBarVisible)
            {
                g.FillRectangle(SystemBrushes.ControlLight, 0, 0, IconBarWidth, _gutter.Height);
            }

            // Nothing beside the text box's horizontal scroll bar.
            g.SetClip(new Rectangle(0, 0, _gutter.Width, _gutter.Height - SystemInformation.HorizontalScrollBarHeight));
            int count = LineCount;
            int first = Math.Max(1, -top / lineHeight + 1);
            for (int line = first; line <= count; line++)
            {
                int y = top + (line - 1) * lineHeight;
                // Drawing stops at the first line that starts below the gutter.
                if (y > _gutter.Height)
                {
                    break;
                }

                // 行号区域背景：当前行黄色，错误红色，警告橙色
                Rectangle numberRect = new Rectangle(numberLeft, y, _gutter.Width - numberLeft, lineHeight);
                Brush back = null;
                // Background precedence is current line, then error, then warning.
                if (line == _currentLine)
                {
                    back = Brushes.Yellow;
                }
                else if (_errorLines.Contains(line))
                {
                    back = Brushes.LightCoral;
                }
                else if (_warningLines.Contains(line))
                {
                    back = Brushes.Orange;
                }
                if (back != null)
                {
                    g.FillRectangle(back, numberRect);
                }
                if (_showLineNumbers)
                {
                    TextRenderer.DrawText(g, line.ToString(), _textBox.Font, numberRect, SystemColors.GrayText,
                        TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
                }

                if (_isIconBarVisible)
                {
                    // The icon square is 4 px smaller than the smaller of the column width and the
                    // line height (a 16 px line gives 12 px) and is centred in the row.
                    int size = Math.Min(IconBarWidth, lineHeight) - 4;
                    Rectangle icon = new Rectangle((IconBarWidth - size) / 2, y + (lineHeight - size) / 2, size, size);
                    if (_errorLines.Contains(line))
                    {
                        g.DrawLine(Pens.Red, icon.Left, icon.Top, icon.Right, icon.Bottom);
                        g.DrawLine(Pens.Red, icon.Left, icon.Bottom, icon.Right, icon.Top);
                    }
                    else if (_warningLines.Contains(line))
                    {
                        g.FillPolygon(Brushes.Orange, new[] { new Point(icon.Left + size / 2, icon.Top),
                            new Point(icon.Right, icon.Bottom), new Point(icon.Left, icon.Bottom) });
                    }
                    // The breakpoint disc is drawn after the error or warning mark and covers it.
                    // The current-line arrow is drawn last, on top of both.
                    if (_breakpoints.Contains(line))
                    {
                        g.FillEllipse(Brushes.Red, icon);
                    }
                    if (line == _currentLine)
                    {
                        int mid = icon.Top + size / 2;
                        g.FillPolygon(Brushes.Yellow, new[] { new Point(icon.Left, icon.Top + 2), new Point(icon.Right, mid),
                            new Point(icon.Left, icon.Bottom - 2) });
                        g.DrawPolygon(Pens.Black, new[] { new Point(icon.Left, icon.Top + 2), new Point(icon.Right, mid),
                            new Point(icon.Left, icon.Bottom - 2) });
                    }
                }
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer is not in Controls, so it is disposed here, which ends its ticks.
                _scrollTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
