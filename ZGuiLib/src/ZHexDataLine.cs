/*
 * Lays out and paints one row of the hex view: an address column, a run of data cells and an
 * optional column of printable text. The view creates the row and sets Addr and the three bounds,
 * then calls OnSizeChanged to build the cells. OnPaint draws the address, has each cell draw
 * itself, and then renders the text column from the same Data array. UpdateAddr renumbers the
 * existing cells after Addr changes without rebuilding them.
 */
using System;
using System.Text;

using System.Drawing;
using System.Windows.Forms;

namespace ZGuiLib
{
    /// <summary>
    /// 数据视图的数据行
    /// </summary>
    public class ZHexDataLine
    {
        /// <summary>
        /// 数据视图对象
        /// </summary>
        public ZHexDataView HexView { get; set; }
        /// <summary>
        /// 数据行有效区域
        /// </summary>
        public Rectangle Bounds { get; set; }
        /// <summary>
        /// 地址区域
        /// </summary>
        public Rectangle AddrBounds { get; set; }
        /// <summary>
        /// 数据区域
        /// </summary>
        public Rectangle DataBounds { get; set; }
        /// <summary>
        /// 文本区域
        /// </summary>
        public Rectangle TextBounds { get; set; }
        /// <summary>
        /// 数据单元格
        /// </summary>
        public ZHexDataCell[] Cells { get; private set; }
        /// <summary>
        /// 数据偏移
        /// </summary>
        public int DataOffset { get; set; }
        /// <summary>
        /// 地址
        /// </summary>
        public int Addr { get; set; }
        private Brush _backBrush = Brushes.White;
         
        /// <summary>
        /// 尺寸改变响应函数
        /// </summary>
        public void OnSizeChanged()
        {
            // Cells are rebuilt from scratch on each call, so any IsMouseDown flag held by the old
            // cells is dropped.
            Cells = new ZHexDataCell[HexView.DatNumPerLine];
            // A cell is DataChar hex digits plus SpaceChar blanks wide. For byte data (2 + 1) and
            // a character width of 9.6 px, that is round(28.8) = 29 px.
            int cellwidth = (int)Math.Round((HexView.DataChar + HexView.SpaceChar) * HexView.CharSize.Width);
            Rectangle rcCell = new Rectangle(DataBounds.Location, new System.Drawing.Size(cellwidth, DataBounds.Height));
            for (int j = 0; j < HexView.DatNumPerLine; j++)
            {
                Cells[j] = new ZHexDataCell();
                Cells[j].DataLine = this;
                Cells[j].Bounds = rcCell;
                // Cell j shows index Addr + j, so a row at Addr 32 with 16 cells covers indexes 32
                // through 47.
                Cells[j].Addr = j + Addr;
                rcCell.Offset(cellwidth, 0);
            }
        }
        /// <summary>
        /// 更新地址
        /// </summary>
        public void UpdateAddr()
        {
            for (int j = 0; j < Cells.Length; j++)
            {
                Cells[j].Addr = j + Addr;
            }
        }

        /// <summary>
        /// 绘图响应函数
        /// </summary>
        /// <param name="g"></param>
        public void OnPaint(Graphics g)
        {
            g.FillRectangle(_backBrush, Bounds);

            // 表达式格式化
            StringFormat sf = System.Drawing.StringFormat.GenericTypographic; //清除基本空白，不然字符的左右都有空余
            sf.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces; //需要精确测定字符串的长度，包含尾部的空格
            sf.FormatFlags |= StringFormatFlags.NoWrap;//不换行
            sf.LineAlignment = StringAlignment.Near;

           
            g.FillRectangle(Brushes.White, AddrBounds);
            // The address is printed as five hex digits and a colon; Addr 300 gives "0012C:".
            g.DrawString(string.Format("{0:X5}:", Addr), HexView.Font, Brushes.Black, AddrBounds, sf);

            for (int j = 0; j < HexView.DatNumPerLine; j++)
            {
                // This loop runs to DatNumPerLine, so it relies on Cells having been built by
                // OnSizeChanged with the same count.
                Cells[j].OnPaint(g);
            }

            // 文本区域
            if (HexView.DataType == DataType.DTByte && HexView.TextAreaVisible)
            {
                String szText = "";
                Byte[] chBuffer = new Byte[1];
                for (int j = 0; j < HexView.DatNumPerLine; j++)
                {
                    int addr = Addr + j;
                    // The loop stops at the end of Data, so the last row's text is shorter than
                    // the others.
                    if (addr > HexView.Data.Length - 1)
                    {
                        break;
                    }

                    // The cast keeps only the low 8 bits of each stored value.
                    byte val = (byte)(HexView.Data[addr]);
                    // Bytes 33 through 126 are decoded with Encoding.Default; a space and every
                    // other byte show as a dot. So 0x41 gives "A", while 0x20 and 0x0A both give
                    // ".".
                    if (val == ' ')
                    {
                        szText += ".";
                    }
                    else if (val >= 32 && val <= 126)
                    {
                        chBuffer[0] = val;
                        szText += System.Text.Encoding.Default.GetString(chBuffer);
                    }
                    else
                    {
                        szText += ".";
                    }
                }
                g.DrawString(szText, HexView.Font, Brushes.Black, TextBounds, sf);
            }
        }
    }
}
