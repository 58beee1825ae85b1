/*
 * A ListView in details mode that behaves as a tree. Each ZListTreeViewItem row carries child
 * items, a parent link and an expanded flag. Expanding inserts the children into Items right after
 * the parent; collapsing removes them again. Every header and cell is owner drawn: column 0 gets a
 * plus/minus box, dotted connector lines and text, while the other columns get text and an
 * optional grid rectangle. NextItem links, set by AddItem and ExpandItem, decide whether vertical
 * lines continue downward, and the column 0 header bounds saved during header painting clip column
 * 0's drawing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


namespace ZGuiLib
{    
    /// <summary>
    /// 列表树视图双击传参
    /// </summary>
    public class ListTreeViewDoubleClickEventArgs : EventArgs
    {
        /// <summary>
        /// The subitem under the pointer when the double click happened.
        /// </summary>
        public ListViewItem.ListViewSubItem SubItem { get; set; }

        /// <summary>
        /// 构造函数，传递子项目
        /// </summary>
        /// <param name="item"></param>
        public ListTreeViewDoubleClickEventArgs(ListViewItem.ListViewSubItem item)
        {
            SubItem = item;
        }
    }


    /// <summary>
    /// 列表树视图
    /// </summary>
    public class ZListTreeView : ListView
    {
        #region Property

        // 是否显示树关系连接线 
        public bool ShowLevelLine { get; set; }
        // 是否显示项目隔离线 
        public bool ShowIntervalLine { get; set; }

        #endregion

        /// <summary>
        /// Raised from OnMouseDoubleClick only when the click lands in a subitem other than the
        /// first.
        /// </summary>
        public event EventHandler<ListTreeViewDoubleClickEventArgs> OnListTreeViewDoubleClick;

        List<ZListTreeViewItem> _items = new List<ZListTreeViewItem>();

        /// <summary>
        /// 构造函数
        /// </summary>
        public ZListTreeView()
        {
            SetStyle(ControlStyles.ResizeRedraw |
              ControlStyles.UserMouse |
              ControlStyles.AllPaintingInWmPaint |
              ControlStyles.DoubleBuffer | // 双缓冲
              ControlStyles.OptimizedDoubleBuffer,
              true
              );
            UpdateStyles();
            View = View.Details; // 列表树使用详细视图方式，可以实现按子目录排布
            OwnerDraw = true; // 自绘子项目，可以实现父目录中能够显示子目录
            FullRowSelect = false;

            ShowLevelLine = true;
            HotTracking = false;
            ShowIntervalLine = true;
            // This one dotted pen draws both the connector lines and the interval grid lines.
            _linePen.DashStyle = DashStyle.Dot;
            
        }

        /// <summary>
        /// 窗口程序响应函数
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            // Returning without calling base means the background is never erased; each
            // owner-drawn cell fills its own white background instead.
            if (m.Msg == 0x0014)// 禁止擦除背景.
            {
                return;
            }

            // On the scroll messages, the control is invalidated before base handling, so all rows
            // repaint at their new positions.
            if (m.Msg == 0x0114 || m.Msg == 0x0115)// 刷新滚动条
            {
                Invalidate();
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Saved while the headers draw and used to clip column 0's box, lines and text. It keeps
        /// the last header paint's value and is empty until the header has been drawn once.
        /// </summary>
        Rectangle _header0Bounds;
        /// <summary>
        /// 列绘制响应函数
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            StringFormat sf = new StringFormat();
            sf.LineAlignment = StringAlignment.Center;


            if (e.ColumnIndex == 0)
            {
                _header0Bounds = e.Bounds;
            }

            Rectangle rect = e.Bounds;
            Graphics g = e.Graphics;
            g.FillRectangle(System.Drawing.SystemBrushes.ButtonFace, rect);
            ColumnHeader ch = Columns[e.ColumnIndex];
                // A selected header looks pressed and its text moves down and right by 1 px;
                // otherwise the header looks raised.
                if (e.State == ListViewItemStates.Selected)
                {
                    ZDrawHelper.DrawRectSunk2(g, rect);
                    rect.Offset(1, 1);
                }
                else
                {
                    ZDrawHelper.DrawRectRaised2(g, rect);
                }
                g.DrawString(ch.Text, Font, Brushes.Black, rect, sf);
                sf.Dispose();
        }

        /// <summary>
        /// Both margins are added at the plus box's edges when connector lines are drawn. With this
        /// one at 0, vertical stubs stop right at the box, and horizontal lines keep 2 px from the
        /// box and from the text.
        /// </summary>
        int _dirPlusVLineMargin = 0;  // 最后一个加减号的水平放置线条长度
        const int _dirPlusHLineMargin = 2;  // 最后一个加减号左侧放置线条长度
        
        /// <summary>
        /// 子项目响应函数
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            // 取出一个子项目
            ZListTreeViewItem item = e.Item as ZListTreeViewItem;

            // 获取绘图对象
            Graphics g = e.Graphics;

            // 绘制子项目前景色（背景色）
            g.FillRectangle(Brushes.White, e.Bounds);
            //绘制附加部分样式
            if (e.ColumnIndex == 0)
            {
                // 获取子项目基本属性
                ListViewItem.ListViewSubItem subItem = item.SubItems[0];

                Rectangle bounds = item.SubItem0Bounds;
                Rectangle plusBounds = item.PlusBounds;
                Rectangle textBounds = item.TextBounds;

                // 检查是否右侧超出了区域
                if (bounds.Right > _header0Bounds.Right)
                {
                    bounds = new Rectangle(bounds.Location, new Size(_header0Bounds.Right - bounds.Left, bounds.Height));
                }
                if (plusBounds.Right > _header0Bounds.Right)
                {
                    plusBounds = new Rectangle(plusBounds.Location, new Size(_header0Bounds.Right - plusBounds.Left, plusBounds.Height));
                }
                if (textBounds.Right > _header0Bounds.Right)
                {
                    textBounds = new Rectangle(textBounds.Location, new Size(_header0Bounds.Right - textBounds.Left, textBounds.Height));
                }


                // 绘制子节点
                plusBounds.Inflate(-4, -4);// 四周缩进4个像素，不然绘制的时候符号太大了
                
                // 绘图预制工作
                Rectangle rcPlusSign = plusBounds;
                rcPlusSign.Inflate(-2, -2);// 绘制线条的缩进,不然绘制的线条上下有肚	
                Point P1 = new Point(rcPlusSign.Left + rcPlusSign.Width / 2, rcPlusSign.Top); // 竖线
                Point P2 = new Point(rcPlusSign.Left + rcPlusSign.Width / 2, rcPlusSign.Bottom); // 竖线
                Point P3 = new Point(rcPlusSign.Left, rcPlusSign.Top + rcPlusSign.Height / 2); // 横线
                Point P4 = new Point(rcPlusSign.Right, rcPlusSign.Top + rcPlusSign.Height / 2); // 横线

                // An expanded parent shows a boxed minus and a collapsed one a boxed plus; leaves
                // get no box.
                if (item.Items.Count > 0)//有子节点
                {
                    if (item.Expanded)// 如果该节点已经被展开
                    {
                        g.DrawRectangle(Pens.Black, plusBounds);//绘制方框
                        g.DrawLine(Pens.Black, P3, P4);
                    }
                    else//没展开
                    {
                        g.DrawRectangle(Pens.Black, plusBounds);//绘制方框
                        g.DrawLine(Pens.Black, P1, P2);
                        g.DrawLine(Pens.Black, P3, P4);
                    }
                }

                // 绘制树关系连接线
                if (ShowLevelLine == true)
                {
                    // Uses the clipped but not shrunk box, so vertical lines run from the row's
                    // top to its bottom through the box centre.
                    Rectangle curPlusBounds = item.PlusBounds; // 获取当前项加减号框边界
                    if (curPlusBounds.Right > _header0Bounds.Right)
                    {
                        curPlusBounds = new Rectangle(curPlusBounds.Location, new Size(_header0Bounds.Right - curPlusBounds.Left, curPlusBounds.Height));
                    }

                    int c_xOffsetCenter = curPlusBounds.Left + curPlusBounds.Width / 2; // 获取水平中心点坐标
                    int c_yOffsetCenter = curPlusBounds.Top + curPlusBounds.Height / 2;
                    
                    // 当前加减号绘制点
                    Point P6 = new Point(c_xOffsetCenter, curPlusBounds.Top); // 上垂线
                    Point P7 = new Point(c_xOffsetCenter, curPlusBounds.Bottom); // 下垂线

                    ZListTreeViewItem ancestor;
                    // A parent gets a horizontal line from the box to the text and a stub from the
                    // row top to the box. A stub below the box is drawn only when a later sibling
                    // follows.
                    if (item.Items.Count > 0) // 有子节点的接点
                    {
                        //　绘制水平线
                        g.DrawLine(_linePen, new Point(plusBounds.Right + _dirPlusHLineMargin + _dirPlusVLineMargin, P3.Y), new Point(textBounds.Left - _dirPlusHLineMargin, P3.Y));
                       
                        Point P8 = new Point(c_xOffsetCenter, plusBounds.Top - _dirPlusVLineMargin); // 上垂线(向上绘制比较常规一点span)
                        Point P9 = new Point(c_xOffsetCenter, plusBounds.Bottom + _dirPlusVLineMargin); // 下垂线
                        
                        // 绘制竖线
                        g.DrawLine(_linePen, P6, P8);//向上回溯的垂线

                        // The line only continues below when a later sibling exists; NextItem is
                        // set by AddItem for top items and by ExpandItem for children.
                        if (item.NextItem != null)
                        {
                            e.Graphics.DrawLine(_linePen, P7, P9);
                        }
                    }
                    else //没子节点
                    {
                        // 绘制水平线
                        g.DrawLine(_linePen, new Point(plusBounds.Left + plusBounds.Width / 2, P3.Y), new Point(textBounds.Left - _dirPlusHLineMargin, P3.Y));
                        // 绘制垂直线
                        Point P21 = new Point(c_xOffsetCenter, c_yOffsetCenter);
                        // A leaf gets an elbow: a vertical line from the row top to its centre,
                        // then a horizontal line to the text. The vertical line continues to the
                        // row bottom only when a later sibling follows.
                        g.DrawLine(_linePen, P6, P21);


                        if (item.NextItem != null)
                        {
                            g.DrawLine(_linePen, P21, P7);
                        }
                    }


                    // 逆向节点回溯
                    for (ancestor = item.ParentItem; ancestor != null ; ancestor = ancestor.ParentItem)
                    {
                        // For each ancestor with a later sibling, a full-height vertical line
                        // crosses this row at that ancestor's box centre, so the ancestor's line
                        // runs past all its descendants down to the sibling.
                        Rectangle plusBounds2 = ancestor.PlusBounds; // 获取加减号矩形框

                        Rectangle rowBounds = item.Bounds;//获取当前行的矩形框
                        if (plusBounds2.Right > _header0Bounds.Right)
                        {
                            plusBounds2 = new Rectangle(
                               new Point(plusBounds2.Location.X, rowBounds.Y),
                               new Size(_header0Bounds.Right - plusBounds2.Left, rowBounds.Height)
                               );
                        }
                        int c_xOffsetCenter2 = plusBounds2.Left + plusBounds2.Width / 2; // 获取水平中心点坐标
                        // The vertical centre is taken from the current row's top, since the line
                        // is drawn within this row, not the ancestor's.
                        int c_yOffsetCenter2 = curPlusBounds.Top + plusBounds2.Height / 2;

                        // 当前加减号绘制点
                        Point P10 = new Point(c_xOffsetCenter2, curPlusBounds.Top); // 上垂线
                        Point P11 = new Point(c_xOffsetCenter2, curPlusBounds.Bottom); // 下垂线
                        Point P12 = new Point(c_xOffsetCenter2, c_yOffsetCenter2);    // 垂直线
                        if (ancestor.NextItem != null)
                        {
                            g.DrawLine(_linePen, P10, P12);
                            g.DrawLine(_linePen, P12, P11);
                        }
                    } // for (ancestor = item.ParentItem; ancestor != null ; ancestor = ancestor.ParentItem)
                } // if ( ShowLevelLine == true)
               
                //绘制文本
                StringFormat sf = new StringFormat();
                sf.LineAlignment = StringAlignment.Center;
                textBounds.Inflate(0, -1);// 缩进两个像素不然看着挤挤挨挨的
                // Selected rows draw white text on black inside the text box; all other rows draw
                // black on white.
                if ((e.ItemState & ListViewItemStates.Selected) != 0)
                {
                    g.FillRectangle(Brushes.Black, textBounds);
                    g.DrawString(subItem.Text, Font, Brushes.White, textBounds, sf);
                }
                else
                {
                    g.FillRectangle(Brushes.White, textBounds);
                    g.DrawString(subItem.Text, Font, Brushes.Black, textBounds, sf);
                }
                sf.Dispose();

                if (ShowIntervalLine == true)
                {
                    // The grid rectangle runs from x = 0 to the clipped right edge, covering the
                    // whole column 0 cell including the indent.
                    g.DrawRectangle(_linePen, new Rectangle(0, bounds.Top, bounds.Right, bounds.Height));
                }
            }
            else // 非0列
            {
                // Other columns use the subitem's own bounds with no clipping against the header.
                ListViewItem.ListViewSubItem subItem = item.SubItems[e.ColumnIndex];

                //绘制文本
                Rectangle subItemBounds = subItem.Bounds;
                Rectangle textBounds =subItemBounds;
                StringFormat sf = new StringFormat();
                sf.LineAlignment = StringAlignment.Center;
                textBounds.Inflate(0, -1);// 缩进两个像素不然看着挤挤挨挨的
                if ((e.ItemState & ListViewItemStates.Selected) != 0)
                {
                    g.FillRectangle(Brushes.Black, textBounds);
                    g.DrawString(subItem.Text, Font, Brushes.White, textBounds, sf);
                }
                else
                {
                    g.FillRectangle(Brushes.White, textBounds);
                    g.DrawString(subItem.Text, Font, Brushes.Black, textBounds, sf);
                }
                sf.Dispose();

                if (ShowIntervalLine == true)
                {
                    g.DrawRectangle(_linePen, subItemBounds);
                }
            } // else  非0列

        } // OnDrawSubItem

        // 鼠标已经点击响应函数
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            // Only a click inside the row's PlusBounds toggles the node. Refresh repaints at once
            // because Items has just changed.
            ZListTreeViewItem ltvi = GetItemAt(e.X, e.Y) as ZListTreeViewItem;
            if (ltvi != null)
            {
                if (ltvi.PlusBounds.Contains(e.Location))
                {
                    if (ltvi.Expanded)
                    {
                        CollapseItem(ltvi);
                    }
                    else
                    {
                        ExpandItem(ltvi);
                    }
                    Refresh();// 刷新
                }
            }
        } // OnMouseClick

        // 鼠标移动响应函数
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Every mouse move repaints the whole control.
            Invalidate();
        } // OnMouseMove

        // 鼠标响应响应函数
        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);

            Invalidate();

        } // OnMouseHover

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);

            // Subitems from the last one down to index 1 are checked first; a hit there raises the
            // event and returns. The node toggles only when the point is in the first subitem's
            // bounds and in no later subitem's. Console.WriteLine writes to standard output.
            ZListTreeViewItem ltvi = GetItemAt(e.X, e.Y) as ZListTreeViewItem;
            if (ltvi != null)
            {
                Rectangle bounds = ltvi.SubItems[0].Bounds;
                if (ltvi.SubItems.Count > 1)
                {
                    for (int i = ltvi.SubItems.Count - 1; i > 0; i--)
                    {
                        ListViewItem.ListViewSubItem sli = ltvi.SubItems[i];
                        if (sli.Bounds.Contains(e.Location))
                        {
                            Console.WriteLine("sub item {0} double clicked", i);
                            if (OnListTreeViewDoubleClick != null)
                            {
                                OnListTreeViewDoubleClick(this, new ListTreeViewDoubleClickEventArgs(sli));
                            }
                            return;
                        }
                    }
                }

                if (bounds.Contains(e.Location))
                {
                    if (ltvi.Expanded)
                    {
                        CollapseItem(ltvi);
                    }
                    else
                    {
                        ExpandItem(ltvi);
                    }
                    Refresh();
                }
            }
        }

        // 树节点展开
        protected void ExpandItem(ZListTreeViewItem parent)
        {
            // For example, with a parent at index 2 whose children are A (expanded, two children)
            // and B: A goes to 3, A's children to 4 and 5, ltvIndex grows by 2 to 6, and B goes to
            // 6.
            if (parent.Items.Count > 0)
            {
                // Children go straight after the parent. An expanded child is in the list before its
                // own children are inserted below it, and the next child goes after them.
                int ltvIndex = parent.Index + 1;
                for (int i = 0; i < parent.Items.Count; i++)
                {
                    ZListTreeViewItem item = parent.Items[i];
                    // A child links to its next sibling, so its connector line continues down.
                    item.NextItem = i + 1 < parent.Items.Count ? parent.Items[i + 1] : null;

                    // 当创建了子项目却没有初始化EENTY相关的集合的时候这个函数会提示NULL异常
                    Items.Insert(ltvIndex, parent.Items[i]);// 在指定位置插入子项目
                    ltvIndex++;
                    // A child already flagged as expanded gets its subtree inserted right below
                    // it, and the row-count difference tells how far to advance.
                    if (item.Expanded)
                    {
                        int count = Items.Count;
                        ExpandItem(item);
                        ltvIndex += Items.Count - count;
                    }
                }
            }
            // Set even when there are no children, so a leaf can also read as expanded.
            parent.Expanded = true;
        }

        // 树节点收缩 
        protected void CollapseItem(ZListTreeViewItem parent)
        {
            if (parent.Items.Count > 0)
            {
                // Removal happens at a fixed index, because each RemoveAt shifts the next child up
                // into that slot.
                int ltvIndex = parent.Index + 1;
                for (int i = 0; i < parent.Items.Count; i++)
                {
                    ZListTreeViewItem item = parent.Items[i];
                    // The child's subtree is removed before the child itself. The recursion also
                    // clears the child's Expanded flag, so expanding the parent later shows the
                    // children collapsed.
                    if (item.Expanded)
                    {
                        CollapseItem(item);
                    }

                    Items.RemoveAt(ltvIndex);// 拿出指定子项目
                }
            }
            parent.Expanded = false;
        }

        // 创建参数
        protected override CreateParams CreateParams
        {
            get
            {
                return base.CreateParams;
            }
        }

        // 窗口尺寸响应函数
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Stretches the last column to fill the width: last width + (Width − right edge of the
            // first row's first subitem) − 6. For example, 100 + (500 − 450) − 6 = 144.
            if (Columns.Count > 0 && Visible == true)
            {
                int lastColumnID = Columns.Count - 1;
                int lastColumnWidth = Columns[lastColumnID].Width;

                // Any row gives the row bounds, so the first one is taken; with no items no
                // resizing happens.
                if (Items.Count > 0)
                {
                    if (Items[0].SubItems.Count > 0)
                    {
                        lastColumnWidth = lastColumnWidth + (Width - Items[0].SubItems[0].Bounds.Right);
                    }

                    Columns[lastColumnID].Width = lastColumnWidth - 6; // 补偿不完全
                }
            }
        }
        
        Pen _linePen = new Pen(Color.Black);

        /// <summary>
        /// Items added with AddItem are linked in add order to the last one of their level; the
        /// link is used only to decide whether vertical connector lines continue down.
        /// </summary>
        ZListTreeViewItem _prevItem = null; // 上一个添加的项目

        // 串列添加子项目
        // 添加子项目
        public void AddItem(ZListTreeViewItem item)
        {
            // Appends the row, then walks up from the last added item's ancestors to the first one
            // sharing the new item's parent, and links it forward. For example, adding A (top
            // level), A1 (under A) and then B (top level): the walk goes from A1 to A, and sets
            // A.NextItem = B. If no match is found, nothing is linked.
            Items.Add(item);

            ZListTreeViewItem prevItem = _prevItem;
            while (prevItem != null && prevItem.ParentItem != item.ParentItem)
            {
                prevItem = prevItem.ParentItem;
            }
            if (prevItem != null)
            {
                prevItem.NextItem = item;
            }

            // The new item becomes the starting point for the next AddItem's search.
            _prevItem = item;
        }

    }// End of ZListTreeView
} // End of Namespace
