/*
 * Draws one value of the hex view as a filled box holding hex text. Its colours depend on three
 * things: whether the value differs from its original, whether the cell is selected, and whether
 * the mask hides it. The owning line creates the cell, sets its bounds and index, and calls
 * OnPaint. The cell reads all data, the font and the data type through DataLine.HexView.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZGuiLib
{
    /// <summary>
    /// 数据单元格
    /// </summary>
    public class ZHexDataCell
    {
        /// <summary>
        /// 数据行对象
        /// </summary>
        public ZHexDataLine DataLine { get; set; }
        /// <summary>
        /// 数据单元格有效区域
        /// </summary>
        public Rectangle Bounds { get; set; }

        /// <summary>
        /// 字节数组索引
        /// </summary>
        public int Addr { get; set; }
        /// <summary>
        /// 鼠标是否按下，表示选中
        /// </summary>
        public bool IsMouseDown { get; set; }

        /// <summary>
        /// 绘图响应函数
        /// </summary>
        /// <param name="g"></param>
        public void OnPaint(Graphics g)
        {
            // 表达式格式化
            StringFormat sf = System.Drawing.StringFormat.GenericTypographic; //清除基本空白，不然字符的左右都有空余
            sf.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces; //需要精确测定字符串的长度，包含尾部的空格
            sf.FormatFlags |= StringFormatFlags.NoWrap;//不换行
            sf.LineAlignment = StringAlignment.Near;

            Brush backBrush = Brushes.White;
            Brush foreBrush = Brushes.Black;
            // Cells past the end of Data draw nothing, so the line's white background stays in
            // place on a short last row.
            if (Addr > DataLine.HexView.Data.Length - 1)
                return;
          
            // Both values are read through AddrMap, so AddrMap[Addr] has to be a valid index into
            // OldData and into Data.
            uint oval = DataLine.HexView.OldData[DataLine.HexView.AddrMap[Addr]];
            uint val = DataLine.HexView.Data[DataLine.HexView.AddrMap[Addr]];
            // 如果修改过
            if (val != oval)
            {
                backBrush = Brushes.Red;
                foreBrush = Brushes.White;
            }
             
            // This test runs after the change test, so a selected value that was also changed
            // shows dark blue, not red.
            if (IsMouseDown == true)
            {
                backBrush = Brushes.DarkBlue;
                foreBrush = Brushes.White;
            }

            string str = "";
            // The digit count follows the data type. For example, 0x1F shows as "1F" for bytes,
            // "001F" for words and "0000001F" for dwords.
            if (DataLine.HexView.DataType == DataType.DTByte)
            {
                str = string.Format("{0:X2}", val);
            }
            else if (DataLine.HexView.DataType == DataType.DTWord)
            {
                str = string.Format("{0:X4}", val);
            }
            else if (DataLine.HexView.DataType == DataType.DTDowrd)
            {
                str = string.Format("{0:X8}", val);
            }

            // The mask is checked last and is indexed by Addr directly, not through AddrMap. A
            // hidden value therefore shows "--" in black on white, whatever its change or
            // selection state.
            if (DataLine.HexView.DataMask[Addr] == 0) // 通过掩码可以设置显示和隐藏字段值
            {
                backBrush = Brushes.White;
                foreBrush = Brushes.Black;
                str = "--";
            }

            g.FillRectangle(backBrush, Bounds);
            g.DrawString(str, DataLine.HexView.Font, foreBrush, Bounds, sf);
        }
    }
}
