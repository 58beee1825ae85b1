/*
 * A scrollable panel that shows an array of uint values as rows of hex, each row with an address,
 * data and text column. ReLayout is the center. It measures the client area, picks the number of
 * values per row from Mode, counts the rows, sizes both scroll bars and rebuilds a ZHexDataLine
 * for each visible row, and each line then builds its cells. Resizing, moving either scroll bar
 * and Goto all call ReLayout and then invalidate. OnPaint only fills the background and lets each
 * line draw. Callers supply Data, OldData, DataMask and AddrMap, which the cells read through the
 * view, and a left click marks at most one cell as selected.
 */
using System.Windows.Forms;
using System.Drawing;
using System;

namespace ZGuiLib
{
    /// <summary>
    /// 格式化模式
    ///     指定Hex面板数据到底是以什么形式显示
    /// </summary>
    public enum FormatMode
    {
        /// <summary>
        /// AUTO fits as many values per row as the width allows, while HEX8 and HEX16 fix the count
        /// regardless of width.
        /// </summary>
        AUTO,//自动格式化
        HEX8,//8个hex值一行
        HEX16//16个hex值一行
    }

    /// <summary>
    /// 数据类型
    /// </summary>
    public enum DataType
    {
        /// <summary>
        /// The DataType setter maps each of these to a digit count: 2, 4 or 8 hex characters.
        /// </summary>
        DTByte,
        DTWord,
        DTDowrd
    }

    /// <summary>
    /// 数值窗口对象
    /// </summary>
    public class ZHexDataView : Panel
    {
        /// <summary>
        /// Both bars are docked children whose Value is measured in pixels. Their ValueChanged
        /// handlers lay the view out again, so scrolling rebuilds the rows.
        /// </summary>
        private VScrollBar _vScrollBar = new VScrollBar(); // 垂直滚动条
        private HScrollBar _hScrollBar = new HScrollBar(); // 水平滚动条

        /// <summary>
        /// This is measured once in the constructor from the letter 'M'; nothing in this class
        /// measures it again if Font changes later.
        /// </summary>
        private System.Drawing.SizeF _charSize; //单字符尺寸
        /// <summary>
        /// Recomputed by ReLayout as the client area minus the vertical bar, shifted left by the
        /// horizontal scroll value and inset by 2 px; OnPaint clears it.
        /// </summary>
        private Rectangle _rcClient; // 类客户区
        private int _datNumPerLine; // 一个数据行显示的数据个数

        private DataType _dataType = DataType.DTByte; // 数据类型
        /// <summary>
        /// Starts empty so that painting and mouse clicks before the first ReLayout find no lines.
        /// </summary>
        private ZHexDataLine[] _dataLines = new ZHexDataLine[0]; // 数据行

        /// <summary>
        /// 地址列有效宽度
        /// </summary>
        private int AddrWidth { get; set; }

        /// <summary>
        /// 数据区域的地址偏移
        /// </summary>
        public int AddrOffset { get; set; }

        /// <summary>
        /// 数据区域的地址长度
        /// </summary>
        public int AddrLength { get; set; }
        
        /// <summary>
        /// 文本区域是否可见
        /// </summary>
        public bool TextAreaVisible { get; set; }
         
        /// <summary>
        /// 行高度
        /// </summary>
        public float LineHeight { get; private set; }
        
        /// <summary>
        /// 行数
        /// </summary>
        public int LineCount { get;private set; }
        
        /// <summary>
        /// 空格个数
        /// </summary>
        public int SpaceChar { get; private set; }
        
        /// <summary>
        /// 数据的字符数
        /// </summary>
        public int DataChar { get; private set; }

        /// <summary>
        /// 格式化模式
        /// </summary>
        public FormatMode Mode { get; set; }

        /// <summary>
        /// 数据
        /// </summary>
        public uint[] Data { get; set; }
        /// <summary>
        /// 原始数据
        /// </summary>
        public uint[] OldData { get; set; }
        /// <summary>
        /// 数据掩码
        ///     1表示显示，0表示隐藏
        /// </summary>
        public uint[] DataMask { get; set; }
        /// <summary>
        /// 地址映射
        ///     根据数据阅读实际的起始地址和复用性需求
        /// </summary>
        public uint[] AddrMap { get; set; }

        /// <summary>
        /// 字符尺寸
        /// </summary>
        public System.Drawing.SizeF CharSize
        {
            get { return _charSize; }
            private set { _charSize = value; }
        }

        /// <summary>
        /// 数据行的数据个数
        /// </summary>
        public int DatNumPerLine
        {
            get { return _datNumPerLine; }
            private set { _datNumPerLine = value; }
        }

        /// <summary>
        /// 客户区尺寸改变事件
        /// </summary>
        public event EventHandler HexViewClientSizeChanged;

        /// <summary>
        /// 数据对象类型
        /// </summary>
        public DataType DataType
        {
            get { return _dataType; }
            // Setting the type only updates DataChar; cell widths change on the next ReLayout.
            set
            {
                _dataType = value;
                switch (_dataType)
                {
                    case DataType.DTByte:
                        {
                            DataChar = 2;
                        } break;
                    case DataType.DTWord:
                        {
                            DataChar = 4;
                        } break;
                    case DataType.DTDowrd:
                        {
                            DataChar = 8;
                        } break;
                    default:
                        {
                            DataChar = 2;
                        } break;
                }
            }
        }

        public ZHexDataView()
        {
            // 设置绘制风格
            ControlStyles cs = ControlStyles.UserPaint |
               ControlStyles.ResizeRedraw |
               ControlStyles.AllPaintingInWmPaint |
               ControlStyles.DoubleBuffer | // 双缓冲
               ControlStyles.OptimizedDoubleBuffer;
            // With user painting and double buffering on, OnPaint draws the whole surface, and
            // ResizeRedraw repaints after each resize.
            this.SetStyle(cs, true);// 应用显示风格

            AddrOffset = 0;
            AddrWidth = 5;
            // Going through the property here sets DataChar to 2 as well.
            DataType = DataType.DTByte;
            SpaceChar = 1;
            TextAreaVisible = true;
            // 设置字体
            Font = new Font("Courier New", 12, FontStyle.Regular);
            // The font is set first because GetCharSize measures with this.Font. LineHeight equals
            // one character's height, so each row is one text line tall.
            _charSize = GetCharSize('M');
            LineHeight = _charSize.Height;

            // 垂直方向滚动条
            //----------------------------------
             _vScrollBar.Parent = this;
             _vScrollBar.Visible = true;
             _vScrollBar.Minimum = 0;
             // These starting ranges are overwritten each time ReLayout runs.
             _vScrollBar.Maximum = (int)(LineHeight * 10);
             _vScrollBar.SmallChange = (int)LineHeight;
             _vScrollBar.LargeChange = (int)LineHeight*10;
             _vScrollBar.ValueChanged += new EventHandler(_vScrollBar_ValueChanged);
             _vScrollBar.Dock = DockStyle.Right;
             
             // 水平方向滚动条
             //----------------------------------
             _hScrollBar.Parent = this;
             _hScrollBar.Visible = true;
             _hScrollBar.Minimum = 0;
             _hScrollBar.Maximum = (int)(LineHeight * 10);
             _hScrollBar.SmallChange = (int)_charSize.Width;
             _hScrollBar.LargeChange = (int)_charSize.Width * 10;
             _hScrollBar.ValueChanged += new EventHandler(_hScrollBar_ValueChanged);
             _hScrollBar.Dock = DockStyle.Bottom;
  
             Mode = FormatMode.AUTO;
             // Data and OldData start as 255 zeros, but DataMask and AddrMap start unset. Callers
             // need to assign both before any line is painted or clicked.
             Data = new uint[255];
             OldData = new uint[255];
        }

        /// <summary>
        /// Both scroll handlers do exactly what a resize does: lay out again, raise
        /// HexViewClientSizeChanged and repaint. Listeners therefore hear about scrolling too.
        /// </summary>
        private void _hScrollBar_ValueChanged(Object sender, EventArgs e)
        {
            ReLayout();
            
            if (HexViewClientSizeChanged != null)
            {
                HexViewClientSizeChanged(this, e);//尺寸改变事件
            }
           
            this.Invalidate();
        }

        private void _vScrollBar_ValueChanged(Object sender, EventArgs e)
        {
            ReLayout();
            
            if (HexViewClientSizeChanged != null)
            {
                HexViewClientSizeChanged(this, e);//尺寸改变事件
            }
            
            this.Invalidate();
        }

        /// <summary>
        /// 绘图响应函数
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = e.Graphics;

            Rectangle rc = this.ClientRectangle;


            g.FillRectangle(Brushes.White, rc);// 绘制背景
            ZDrawHelper.DrawRectSunk2(g, rc);// 绘制附加效果
            
            g.FillRectangle(Brushes.White,_rcClient);// 清除客户区

            // 绘制数据行
            for (int i = 0; i < _dataLines.Length; i++)
            {
                _dataLines[i].OnPaint(g);
            }
        }

        /// <summary>
        /// 获取字符尺寸
        /// </summary>
        /// <param name="objTestChar"></param>
        /// <returns></returns>
        private System.Drawing.SizeF GetCharSize(char objTestChar)
        {
            char[] chTest = new char[1] { objTestChar };//测试字符
            //表达式格式化
            StringFormat stringFormat = StringFormat.GenericTypographic;//清除基本空白，不然字符的左右都有空余
            stringFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
            // A temporary Graphics in pixel units is created and disposed only for measuring, so
            // the size can be taken outside a paint event, as in the constructor.
            Graphics g = this.CreateGraphics();
            g.PageUnit = GraphicsUnit.Pixel;
            string sTestString = new string(chTest);
            SizeF sizeText = g.MeasureString(sTestString, this.Font, Point.Empty, stringFormat);
            g.Dispose();
            return sizeText;
        }

        /// <summary>
        /// 尺寸改变响应函数
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // Each resize recomputes the values per row in AUTO mode and the number of visible
            // rows.
            ReLayout();
            
            if (HexViewClientSizeChanged != null)
            {
                HexViewClientSizeChanged(this, e);//尺寸改变事件
            }
           
            this.Invalidate();
        }

        /// <summary>
        /// 初始化清理
        /// </summary>
        public void Init()
        {
            // Only lays out; no repaint is requested.
            ReLayout();
        }

        /// <summary>
        /// 定位到指定地址
        /// </summary>
        /// <param name="addr"></param>
        public void Goto(int addr)
        {
            // An index past the end of Data is ignored. A valid one becomes AddrOffset, so with
            // the vertical bar at 0, Goto(100) puts index 100 at the start of the top row.
            if (addr > Data.Length - 1)
            {
                return;
            }
            AddrOffset = addr;

            ReLayout();
           
            Invalidate();
        }

        /// <summary>
        /// 重新布局
        /// </summary>
        public void ReLayout()
        {
            Rectangle rcFirstAddrRect = new Rectangle(); // 第一个地址矩形区域
            Rectangle rcFirstDataRect = new Rectangle(); // 第一个数据矩形区域
            Rectangle rcFirstTextRect = new Rectangle(); // 第一个文本矩形区域

            float textLength = 0;// 文本区域实际宽度
            int textDisplay = 0; // 文本区域是否显示
       
            // Starts from the full client rectangle. The next step shifts it left by the
            // horizontal scroll value and removes the vertical bar's width, so every rectangle
            // built below is already scrolled.
            _rcClient = this.ClientRectangle;

         
            // 减去滚动条的宽
            _rcClient = new Rectangle(_rcClient.Location - new Size(_hScrollBar.Value,0), new Size(_rcClient.Width - _vScrollBar.Width, _rcClient.Height));
            // 给客户区留下边距
            _rcClient.Inflate(-2, -2);
            // If the 2 px margins push the size below zero, it is clamped to an empty size at the
            // same location.
            if (_rcClient.Width < 0 || _rcClient.Height < 0)
                _rcClient = new Rectangle(_rcClient.Location, Size.Empty);

            
            // The text area reserves a gap of four character widths. textDisplay adds one
            // character per value to the AUTO width calculation, because each value also takes one
            // text character.
            if (TextAreaVisible == true)
            {
                textLength = CharSize.Width * 4;  // 左右边留空
                textDisplay = 1;
            }
            
            // Six characters: five address digits plus the colon.
            float addrLength = (AddrWidth + 1) * _charSize.Width;//地址宽度,保留两个空格
            float dataLength = _rcClient.Width - addrLength - textLength;
            int dataBlockLength = DataChar + SpaceChar; // 数据单元格字符串数目

            if (Mode == FormatMode.AUTO)
            {
                // 计算行内数据的个数
                DatNumPerLine = (int)(dataLength / (_charSize.Width * (dataBlockLength + textDisplay)));

                // At least one value per row, so the division and modulo below never divide by
                // zero.
                if( DatNumPerLine <= 0)
                {
                    DatNumPerLine = 1;
                }
            }
            else if (Mode == FormatMode.HEX8)
            {
                DatNumPerLine = 8;
            }
            else if (Mode == FormatMode.HEX16)
            {
                DatNumPerLine = 16;
            }

            // 感兴趣的数据字节数 
            int validLength = Data.Length - AddrOffset;
            // 数据行数
            int quotient = validLength / DatNumPerLine;
            // 余数
            int remainder = validLength % DatNumPerLine;

            LineCount = quotient;

            // 还有剩余数据，需要再加一行
            if (remainder > 0)
            {
                LineCount++;
            }

            // These are the first row's rectangles; each later row reuses them shifted down by one
            // character height.
            rcFirstAddrRect.Location = _rcClient.Location;
            rcFirstAddrRect.Size = new System.Drawing.Size((int)Math.Round(addrLength), (int)Math.Round(_charSize.Height));

            rcFirstDataRect.Location = new Point(rcFirstAddrRect.Right, _rcClient.Top);
            // The width is DatNumPerLine × character width × (DataChar + SpaceChar); for example
            // 16 × 9.6 × 3 = 460.8, rounded to 461 px.
            rcFirstDataRect.Size = new System.Drawing.Size((int)(Math.Round((DatNumPerLine * _charSize.Width * dataBlockLength))), (int)Math.Round(_charSize.Height));

            rcFirstTextRect = Rectangle.Empty;
            if (TextAreaVisible == true)
            {
                // The text column starts textLength to the right of the data area and is one
                // character wide per value.
                rcFirstTextRect.Location = new Point((int)(rcFirstDataRect.Right + textLength), _rcClient.Top);
                rcFirstTextRect.Size = new System.Drawing.Size((int)(DatNumPerLine * _charSize.Width), (int)Math.Round(_charSize.Height));//文本区域
            }

            // 显示的行数,四舍五入
            int visableItemCount = (int)Math.Round((_rcClient.Height / LineHeight));
            // 起始行数
            int visableItemStart = (int)Math.Round( _vScrollBar.Value / LineHeight);
            // 起始数据地址
            int visableAddrStart = visableItemStart * DatNumPerLine + AddrOffset;

            // 用行高初始化滚动条
            _vScrollBar.LargeChange = (int)Math.Round(visableItemCount * LineHeight);
            // The range in pixels covers LineCount rows plus one page of rows, so scrolling can
            // bring the last rows up to the top.
            _vScrollBar.Maximum = (int)Math.Round((LineCount + visableItemCount) * LineHeight);

            // 显示水平滚动条
            if (rcFirstAddrRect.Width + rcFirstDataRect.Width + (int)textLength + rcFirstTextRect.Width > _rcClient.Width)
            {
                _hScrollBar.Visible = true;
                _hScrollBar.LargeChange = (_rcClient.Width);
                _hScrollBar.Maximum = rcFirstAddrRect.Width + rcFirstDataRect.Width + (int)textLength + rcFirstTextRect.Width;
            }
            else
            {
                _hScrollBar.Visible = false;
            }

            // In AUTO mode the per-row count already comes from the width, so the bar is hidden
            // whatever the test above decided.
            if (Mode == FormatMode.AUTO)
            {
                _hScrollBar.Visible = false;
            }

            // Trims the count to rows that actually exist. A start row past LineCount makes this
            // negative, and the next check clamps it to zero lines.
            if (visableItemCount + visableItemStart >= LineCount)
            {
                visableItemCount = LineCount - visableItemStart;
            }
            
            if (visableItemCount < 0)
            {
                visableItemCount = 0;
            }

            // Lines are rebuilt on every layout, which also drops any selected cell.
            _dataLines = new ZHexDataLine[visableItemCount];

            Rectangle curRowRect = new Rectangle(_rcClient.Location, new System.Drawing.Size(_rcClient.Width, (int)Math.Round(_charSize.Height)));

            for (int i = 0; i < visableItemCount; i++)
            {
                _dataLines[i] = new ZHexDataLine();
                _dataLines[i].HexView = this;
                // Line i starts at index visableAddrStart + i × DatNumPerLine.
                _dataLines[i].Addr = i * DatNumPerLine + visableAddrStart;

                // 指定数据线有效区域
                _dataLines[i].Bounds = curRowRect;

                _dataLines[i].AddrBounds = rcFirstAddrRect;
                _dataLines[i].DataBounds = rcFirstDataRect;
                _dataLines[i].TextBounds = rcFirstTextRect;
           
                _dataLines[i].DataOffset = -_hScrollBar.Value;// 应用偏移

                rcFirstAddrRect.Offset(0, (int)Math.Round(_charSize.Height));
                curRowRect.Offset(0, (int)Math.Round(_charSize.Height));
                rcFirstDataRect.Offset(0, (int)Math.Round(_charSize.Height));
                rcFirstTextRect.Offset(0, (int)Math.Round(_charSize.Height));

                // Called after Addr and DataBounds are set, because the line builds its cells from
                // both.
                _dataLines[i].OnSizeChanged();
            }
        }

        /// <summary>
        /// 鼠标滚轮响应函数
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // A negative Delta scrolls down three rows' worth of pixels, stopping at Maximum minus
            // the client height. A positive Delta scrolls up, stopping at Minimum. Setting Value
            // fires ValueChanged, which lays out and repaints.
            if (e.Delta < 0)
            {
                if (_vScrollBar.Value + (int)(3 * LineHeight) < _vScrollBar.Maximum - _rcClient.Height)
                {
                    _vScrollBar.Value += (int)( 3 * LineHeight);
                } else {
                    // The clamp target is never allowed below zero, even when the content is
                    // shorter than the client area.
                    int pos = _vScrollBar.Maximum - _rcClient.Height;
                    _vScrollBar.Value = pos > 0 ? pos : 0;
                }
            }
            else {
                if (_vScrollBar.Value - (int)(3 * LineHeight) > _vScrollBar.Minimum)
                {
                    _vScrollBar.Value -= (int)(3 * LineHeight);
                } else{
                    _vScrollBar.Value = _vScrollBar.Minimum;
                }
            }
        }

        /// <summary>
        /// 获取可视地址范围
        /// </summary>
        /// <returns></returns>
        public Tuple<int,int> GetVisableAddr()
        {
            // 起始行数
            int visableItemStart = (int)Math.Round(_vScrollBar.Value / LineHeight);
            // 起始数据地址
            int visableAddrStart = AddrOffset + _datNumPerLine * visableItemStart;
            // 可视数据长度
            int visableLength = (int)(this.ClientRectangle.Height / LineHeight * _datNumPerLine);
            // The length uses the full ClientRectangle height, truncated. With 300 px, an 18.4 px
            // line and 16 per row: 16.3 × 16 = 260.9, giving 260. It is then cut at the end of
            // Data, and a start past the end gives a negative length.
            if (visableLength + visableAddrStart > Data.Length)
            {
                visableLength = Data.Length - visableAddrStart;
            }

            // Item1 is the first visible index and Item2 is the count of values from there.
            return new Tuple<int,int>(visableAddrStart,visableLength);
        }

        /// <summary>
        /// 鼠标按下响应事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Taking focus lets the panel receive mouse wheel input after a click.
            this.Focus();
            if (e.Button == MouseButtons.Left)
            {
                // All selections are cleared first, then at most one cell under the pointer is
                // marked. A cell is marked only if its Addr lies within DataMask and its mask
                // value is nonzero, so clicking a hidden "--" cell clears the selection without
                // selecting anything.
                bool findIt = false;
                for (int i = 0; i < _dataLines.Length; i++)
                {
                    for (int j = 0; j < _dataLines[i].Cells.Length; j++)
                    {
                        _dataLines[i].Cells[j].IsMouseDown = false;
                    }
                }
                
                for (int i = 0; i < _dataLines.Length; i++)
                {
                    for (int j= 0;j < _dataLines[i].Cells.Length;j++)
                    {
                        if (_dataLines[i].Cells[j].Bounds.Contains(e.Location))
                        {
                            if (_dataLines[i].Cells[j].Addr < DataMask.Length && DataMask[_dataLines[i].Cells[j].Addr] > 0)
                            {
                                _dataLines[i].Cells[j].IsMouseDown = true;
                            }
                            findIt = true;
                            break;
                        }
                    }
                    if (findIt)
                    {
                        break;
                    }
                }
                // Repaints even when nothing was hit, so a click outside the cells removes the old
                // highlight.
                this.Invalidate();
            }
        }

        /// <summary>
        /// 鼠标弹出响应函数
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
        }
    }//end of ZHexDataView
}//end of namespace
