/*
 * A Windows Forms control that hosts forms as pages below a strip of tabs it paints itself.
 * AddPage turns each form into a hidden, borderless child of an inner panel, and ShowPage makes
 * one visible and hides the rest. OnLayout keeps that panel under the strip. OnPaint and
 * OnMouseDown both call LayoutTabs, which rebuilds the tab rectangles from the text widths on
 * every call, so the tabs clicked are the tabs drawn. When the tabs are wider than the control,
 * four navigation buttons at the right end move _firstTab between 0 and LastFirstTab.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZGuiLib
{
    /// <summary>
    /// 平面标签视图：上方一条标签栏，下方是页面区域，每个页面是一个窗体
    /// </summary>
    public class ZFlatTabView : Control
    {
        private const int ButtonWidth = 18; // 导航按钮宽度
        /// <summary>
        /// For example, a title measured at 40 pixels gives a tab 56 pixels wide.
        /// </summary>
        private const int TabPadding = 16;  // 标签文字左右留空之和

        private readonly List<Form> _pages = new List<Form>();
        private readonly Panel _pageArea = new Panel();
        private Form _curPage;
        /// <summary>
        /// Index into _pages of the leftmost drawn tab. LayoutTabs resets it to 0 whenever every
        /// tab fits.
        /// </summary>
        private int _firstTab; // 标签栏里第一个显示的标签

        /// <summary>
        /// 第一页按钮图片（0 可用，1 不可用）
        /// </summary>
        public ImageList ButtonFirstImages { get; set; }
        /// <summary>
        /// 上一页按钮图片（0 可用，1 不可用）
        /// </summary>
        public ImageList ButtonPrevImages { get; set; }
        /// <summary>
        /// 下一页按钮图片（0 可用，1 不可用）
        /// </summary>
        public ImageList ButtonNextImages { get; set; }
        /// <summary>
        /// 最后一页按钮图片（0 可用，1 不可用）
        /// </summary>
        public ImageList ButtonLastImages { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ZFlatTabView()
        {
            // ResizeRedraw is needed because tab clipping and button positions depend on Width.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            // The panel is the control's only child; pages are added inside it, not to the control
            // itself.
            Controls.Add(_pageArea);
        }

        private int StripHeight
        {
            // For example, a font height of 13 gives a 21-pixel strip.
            get { return Font.Height + 8; }
        }

        /// <summary>
        /// Hosts the form as a page: not top level, borderless, docked in the page area, titled by its Text.
        /// The first page added is shown.
        /// </summary>
        public void AddPage(Form page)
        {
            // A form must stop being top level before it can be added to another control's
            // Controls; adding a top-level form as a child throws.
            page.TopLevel = false;
            page.FormBorderStyle = FormBorderStyle.None;
            page.Dock = DockStyle.Fill;
            // A page stays hidden until ShowPage picks it.
            page.Visible = false;
            _pageArea.Controls.Add(page);
            _pages.Add(page);
            // Tab widths come from the page text, so a title change must repaint the strip.
            page.TextChanged += Page_TextChanged;
            // Only the first page added becomes current; later pages stay hidden until shown.
            if (_curPage == null)
            {
                ShowPage(page);
            }
            Invalidate();
        }

        /// <summary>
        /// Shows the page in front of the others and marks its tab.
        /// </summary>
        public void ShowPage(Form page)
        {
            _curPage = page;
            page.Visible = true;
            page.BringToFront();
            // Every other page is hidden, so only one page is visible at a time.
            foreach (Form other in _pages)
            {
                if (other != page)
                {
                    other.Visible = false;
                }
            }
            Invalidate();
        }

        private void Page_TextChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// 页面区域占据标签栏下方的全部空间
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            // Math.Max keeps the height from going negative when the control is shorter than the
            // strip.
            _pageArea.Bounds = new Rectangle(0, StripHeight, Width, Math.Max(Height - StripHeight, 0));
        }

        private int TabWidth(Graphics g, Form page)
        {
            return TextRenderer.MeasureText(g, page.Text, Font).Width + TabPadding;
        }

        /// <summary>
        /// Lays out the strip: the bounds of every visible tab (from _firstTab on) and whether the
        /// four navigation buttons are shown (they are when the tabs don't all fit).
        /// </summary>
        private Dictionary<Form, Rectangle> LayoutTabs(Graphics g, out bool overflow)
        {
            int total = 0;
            foreach (Form page in _pages)
            {
                total += TabWidth(g, page);
            }
            // This compares with the full Width, so buttons appear only when the tabs would not
            // fit even without them. After that, the tabs get only Width minus the 72 pixels of
            // buttons.
            overflow = total > Width;
            int right = overflow ? Width - 4 * ButtonWidth : Width;
            if (!overflow)
            {
                _firstTab = 0;
            }

            Dictionary<Form, Rectangle> tabs = new Dictionary<Form, Rectangle>();
            int x = 0;
            // The loop stops once x reaches right, and Math.Min clips the last tab. For example,
            // with Width 300 and tabs 100, 100 and 110 wide: the total of 310 overflows, so right
            // is 228. The tabs get x 0, 100 and 200, and the third is cut to 28 pixels.
            for (int i = _firstTab; i < _pages.Count && x < right; i++)
            {
                int w = TabWidth(g, _pages[i]);
                tabs[_pages[i]] = new Rectangle(x, 0, Math.Min(w, right - x), StripHeight);
                x += w;
            }
            return tabs;
        }

        private Rectangle ButtonBounds(int index)
        {
            // Indexes 0 to 3 run from left to right: first, previous, next, last. With Width 300,
            // button 0 starts at 228 and button 3 at 282.
            return new Rectangle(Width - (4 - index) * ButtonWidth, 0, ButtonWidth, StripHeight);
        }

        // 最后一个标签完全可见时的最小首标签
        private int LastFirstTab(Graphics g)
        {
            // Starting from the last tab, the loop adds earlier tabs while they still fit in the
            // room left by the buttons. For example, with room 228 and widths 100, 100 and 110:
            // 110 + 100 = 210 fits and 310 does not, so it returns 1. A last tab wider than the
            // room alone gives Count - 1. No pages gives 0 through Math.Max.
            int room = Width - 4 * ButtonWidth;
            int first = _pages.Count - 1;
            int used = _pages.Count > 0 ? TabWidth(g, _pages[first]) : 0;
            while (first > 0 && used + TabWidth(g, _pages[first - 1]) <= room)
            {
                first--;
                used += TabWidth(g, _pages[first]);
            }
            return Math.Max(first, 0);
        }

        /// <summary>
        /// 绘制标签栏
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            Rectangle strip = new Rectangle(0, 0, Width, StripHeight);
            g.FillRectangle(SystemBrushes.Control, strip);
            g.DrawLine(SystemPens.ControlDark, 0, StripHeight - 1, Width, StripHeight - 1);

            bool overflow;
            foreach (KeyValuePair<Form, Rectangle> tab in LayoutTabs(g, out overflow))
            {
                Rectangle r = tab.Value;
                if (tab.Key == _curPage)
                {
                    // The current tab is filled and outlined starting 2 pixels down; other tabs
                    // get only a right-hand separator line.
                    g.FillRectangle(SystemBrushes.Window, r.X, r.Y + 2, r.Width, r.Height - 2);
                    g.DrawRectangle(SystemPens.ControlDark, r.X, r.Y + 2, r.Width - 1, r.Height - 3);
                }
                else
                {
                    g.DrawLine(SystemPens.ControlDark, r.Right - 1, r.Y + 5, r.Right - 1, r.Bottom - 5);
                }
                // EndEllipsis shortens the text of a tab that LayoutTabs clipped.
                TextRenderer.DrawText(g, tab.Key.Text, Font, r, SystemColors.ControlText,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }

            if (overflow)
            {
                bool canBack = _firstTab > 0;
                // Forward is enabled only while the last tab is not yet fully in view.
                bool canForward = _firstTab < LastFirstTab(g);
                ImageList[] lists = { ButtonFirstImages, ButtonPrevImages, ButtonNextImages, ButtonLastImages };
                bool[] enabled = { canBack, canBack, canForward, canForward };
                for (int i = 0; i < 4; i++)
                {
                    Rectangle r = ButtonBounds(i);
                    g.FillRectangle(SystemBrushes.Control, r);
                    // Index 0 is the enabled image and 1 the disabled one. A list with fewer than
                    // two images leaves the button as plain background.
                    if (lists[i] != null && lists[i].Images.Count > 1)
                    {
                        Image img = lists[i].Images[enabled[i] ? 0 : 1];
                        g.DrawImage(img, r.X + (r.Width - img.Width) / 2, r.Y + (r.Height - img.Height) / 2, img.Width, img.Height);
                    }
                }
            }
        }

        /// <summary>
        /// 点击标签显示页面，点击导航按钮滚动标签栏
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left || e.Y >= StripHeight)
            {
                return;
            }
            // Measuring with a Graphics of this control gives the same rectangles that OnPaint
            // drew.
            using (Graphics g = CreateGraphics())
            {
                bool overflow;
                Dictionary<Form, Rectangle> tabs = LayoutTabs(g, out overflow);
                if (overflow && e.X >= Width - 4 * ButtonWidth)
                {
                    // For example, with Width 300 a click at x 260 gives (260 - 228) / 18 = 1, the
                    // previous button. x 299 gives 3.
                    int button = (e.X - (Width - 4 * ButtonWidth)) / ButtonWidth;
                    int last = LastFirstTab(g);
                    switch (button)
                    {
                        case 0: _firstTab = 0; break;
                        case 1: _firstTab = Math.Max(_firstTab - 1, 0); break;
                        // Next stops at LastFirstTab, so scrolling never goes past the point where
                        // the last tab is fully visible.
                        case 2: _firstTab = Math.Min(_firstTab + 1, last); break;
                        default: _firstTab = last; break;
                    }
                    Invalidate();
                    return;
                }
                // The tab rectangles end before the button area, so a click lands on either a tab
                // or a button, never both.
                foreach (KeyValuePair<Form, Rectangle> tab in tabs)
                {
                    if (tab.Value.Contains(e.Location))
                    {
                        ShowPage(tab.Key);
                        return;
                    }
                }
            }
        }
    }
}
