/*
 * Tests ZGuiLib controls by hosting each one in a shown Form and calling its protected mouse and
 * key handlers directly, either through small subclasses or through reflection. Each test then
 * checks what the control exposes afterwards. The tree view is checked for row order after
 * plus-box clicks, and the hex view for line layout, Goto and click selection under a data mask.
 * The tab view is checked for page hosting, strip clicks and scroll buttons, and the document
 * editor for breakpoints and gutter marks painted to a bitmap. Every test calls Host before its
 * assertions, so handles exist and layout has run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZGuiLib;
using ZGuiLib.Controls;

namespace DRATELOR.Tests
{
    public class ZGuiLibTests
    {
        /// <summary>
        /// Exposes the protected OnMouseClick, OnMouseMove and OnMouseHover so tests can send
        /// synthetic events without a real mouse.
        /// </summary>
        class TestTreeView : ZListTreeView
        {
            public void ClickAt(Point p) { OnMouseClick(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0)); }
            /// <summary>
            /// One call raises a move and then a hover, which is why the tree test counts exactly 2
            /// events.
            /// </summary>
            public void MoveAt(Point p) { OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0)); OnMouseHover(EventArgs.Empty); }
        }

        /// <summary>
        /// Exposes the protected OnMouseDown, so tab-strip clicks are sent as mouse-down events at
        /// strip coordinates.
        /// </summary>
        class TestTabView : ZFlatTabView
        {
            public void ClickAt(int x, int y) { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)); }
        }

        /// <summary>
        /// The item gets two cells, the name and an empty string, to match the two columns the
        /// tests add; children are appended in argument order.
        /// </summary>
        static ZListTreeViewItem Node(string name, params ZListTreeViewItem[] children)
        {
            ZListTreeViewItem item = new ZListTreeViewItem(new[] { name, "" });
            foreach (ZListTreeViewItem child in children)
            {
                item.Items.Add(child);
            }
            return item;
        }

        /// <summary>
        /// Shows a 600x400 form with the control docked to fill it and pumps messages, so bounds
        /// such as PlusBounds and cell rectangles are laid out before a test reads them.
        /// </summary>
        static Form Host(Control c)
        {
            Form form = new Form { Size = new Size(600, 400) };
            c.Dock = DockStyle.Fill;
            form.Controls.Add(c);
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Only items currently present as rows appear, so the rows of collapsed children are
        /// absent; for example, the string is "root,a,b" after root alone is expanded.
        /// </summary>
        static string Order(ListView view)
        {
            return string.Join(",", view.Items.Cast<ListViewItem>().Select(i => i.Text));
        }

        /// <summary>
        /// Clicks the centre of the plus box; bounds (4,2,9,9) would give the point (8,6). The item
        /// must already be shown in a hosted view for its bounds to be meaningful.
        /// </summary>
        static void ClickPlus(TestTreeView view, ZListTreeViewItem item)
        {
            Rectangle plus = item.PlusBounds;
            view.ClickAt(new Point(plus.X + plus.Width / 2, plus.Y + plus.Height / 2));
        }

        [Fact]
        public void ListTreeView_PlusClicksExpandAndCollapseNestedItemsInOrder()
        {
            ZListTreeViewItem a = Node("a", Node("a1"), Node("a2"));
            ZListTreeViewItem root = Node("root", a, Node("b"));
            TestTreeView view = new TestTreeView();
            view.Columns.Add("Name", 200);
            view.Columns.Add("Value", 100);
            using (Form form = Host(view))
            {
                view.AddItem(root);
                ClickPlus(view, root);
                Assert.Equal("root,a,b", Order(view));
                // Each nested level puts its plus box further right than its parent's box.
                Assert.True(a.PlusBounds.X > root.PlusBounds.X);

                ClickPlus(view, a);
                Assert.Equal("root,a,a1,a2,b", Order(view));
                Assert.True(a.Expanded);

                ClickPlus(view, root);
                Assert.Equal("root", Order(view));
                Assert.False(root.Expanded);
                // Collapsing root also resets the expanded state of its expanded child a.
                Assert.False(a.Expanded);

                // A child marked expanded before its parent opens shows its own children below it.
                a.Expanded = true;
                ClickPlus(view, root);
                Assert.Equal("root,a,a1,a2,b", Order(view));
                ClickPlus(view, root);
                Assert.Equal("root", Order(view));

                // Mouse moves and hovers reach the view's subscribers.
                int events = 0;
                view.MouseMove += (s, e) => events++;
                view.MouseHover += (s, e) => events++;
                view.MoveAt(Point.Empty);
                Assert.Equal(2, events);
            }
        }

        /// <summary>
        /// Sets HEX8 mode with zeroed current and old data and maps each index to its own address.
        /// A mask of 1 everywhere lets every cell take a click; the theory below shows a mask of 0
        /// does not.
        /// </summary>
        static ZHexDataView HexView(int length)
        {
            ZHexDataView view = new ZHexDataView();
            view.Mode = FormatMode.HEX8;
            view.Data = new uint[length];
            view.OldData = new uint[length];
            view.AddrMap = Enumerable.Range(0, length).Select(i => (uint)i).ToArray();
            view.DataMask = Enumerable.Repeat(1u, length).ToArray();
            return view;
        }

        static ZHexDataLine[] Lines(ZHexDataView view)
        {
            // Reads the private _dataLines field by name, so renaming that field breaks these
            // tests.
            return (ZHexDataLine[])typeof(ZHexDataView).GetField("_dataLines", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
        }

        /// <summary>
        /// Calls Control.OnMouseDown through reflection with a single left click, for controls that
        /// have no test subclass here.
        /// </summary>
        static void MouseDown(Control c, Point p)
        {
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0) });
        }

        [Fact]
        public void HexDataView_LaysOutLinesAndGotoMovesTheFirstAddress()
        {
            ZHexDataView view = HexView(20);
            // Under Mono a layout that shows or hides a scroll bar paints at once, before the view has lines.
            using (Bitmap bitmap = new Bitmap(10, 10))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                // Paints with an empty clip rectangle before Init; any exception thrown here fails
                // the test.
                typeof(ZHexDataView).GetMethod("OnPaint", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(view, new object[] { new PaintEventArgs(g, Rectangle.Empty) });
            }
            using (Form form = Host(view))
            {
                view.Init();
                // With 8 values per line, 20 values need ceil(20/8) = 3 lines, starting at
                // addresses 0, 8 and 16.
                Assert.Equal(8, view.DatNumPerLine);
                Assert.Equal(3, view.LineCount);
                Assert.Equal(new[] { 0, 8, 16 }, Lines(view).Select(l => l.Addr));
                // The last line still carries eight cell addresses, 16 to 23, even though the data
                // ends at 19.
                Assert.Equal(new[] { 16, 17, 18, 19, 20, 21, 22, 23 }, Lines(view)[2].Cells.Select(c => c.Addr));

                view.Goto(12);
                Assert.Equal(12, view.AddrOffset);
                // From offset 12, only the eight values 12 to 19 remain, and they fit on a single
                // line.
                Assert.Equal(1, view.LineCount);
                Assert.Equal(new[] { 12 }, Lines(view).Select(l => l.Addr));

                view.Goto(20);
                // Goto(20) points past the last address (length 20), so the offset stays at 12.
                Assert.Equal(12, view.AddrOffset);
            }
        }

        [Theory]
        [InlineData(1u, 3)]
        [InlineData(0u, -1)]
        public void HexDataView_ClickSelectsOneCellUnlessMasked(uint mask, int selected)
        {
            ZHexDataView view = HexView(16);
            using (Form form = Host(view))
            {
                view.Init();
                // The mask is changed after Init, so it is read when the click happens, not during
                // layout.
                view.DataMask[3] = mask;
                ZHexDataCell[] cells = Lines(view)[0].Cells;
                // Offsetting by (2,2) from the cell's corner keeps the click inside the cell.
                MouseDown(view, Point.Add(cells[1].Bounds.Location, new Size(2, 2)));
                Assert.True(cells[1].IsMouseDown);

                MouseDown(view, Point.Add(cells[3].Bounds.Location, new Size(2, 2)));
                int[] marked = Lines(view).SelectMany(l => l.Cells).Where(c => c.IsMouseDown).Select(c => c.Addr).ToArray();
                // With mask 1, the selection moves from cell 1 to cell 3. With mask 0, the click
                // on cell 3 leaves no cell marked at all, so cell 1 is deselected as well.
                Assert.Equal(selected < 0 ? new int[0] : new[] { selected }, marked);
            }
        }

        static Form Page(string title)
        {
            return new Form { Text = title };
        }

        [Fact]
        public void FlatTabView_AddPageHostsFormsAndShowPageSwitches()
        {
            ZFlatTabView tabs = new ZFlatTabView();
            Form[] pages = { Page("Output"), Page("Find"), Page("Debug") };
            using (Form form = Host(tabs))
            {
                foreach (Form p in pages)
                {
                    tabs.AddPage(p);
                }
                Assert.All(pages, p => Assert.False(p.TopLevel));
                Assert.All(pages, p => Assert.Equal(FormBorderStyle.None, p.FormBorderStyle));
                Assert.All(pages, p => Assert.Equal(DockStyle.Fill, p.Dock));
                // AddPage makes each form a borderless, non-top-level child that fills its area;
                // only the first page added is visible.
                Assert.Equal(new[] { true, false, false }, pages.Select(p => p.Visible));

                tabs.ShowPage(pages[2]);
                Assert.Equal(new[] { false, false, true }, pages.Select(p => p.Visible));
                // The page's container starts at least one font height down, so it does not cover
                // the tab strip.
                Assert.True(pages[2].Parent.Top >= tabs.Font.Height); // the strip stays free
            }
        }

        // Clicks along the strip from left to right and lists the pages shown, in order.
        static List<Form> ClickAlong(TestTabView tabs, int right)
        {
            // Steps 3 pixels at a time along y = 5. The pages are expected inside
            // tabs.Controls[0], and Single fails unless exactly one page is visible. Consecutive
            // repeats are dropped, so the result lists the tabs in left-to-right order as long as
            // no tab is met twice.
            List<Form> shown = new List<Form>();
            for (int x = 1; x < right; x += 3)
            {
                tabs.ClickAt(x, 5);
                Form page = tabs.Controls[0].Controls.Cast<Form>().Single(p => p.Visible);
                if (shown.LastOrDefault() != page)
                {
                    shown.Add(page);
                }
            }
            return shown;
        }

        [Fact]
        public void FlatTabView_ClickingTabsShowsTheirPages()
        {
            TestTabView tabs = new TestTabView();
            Form[] pages = { Page("Output"), Page("Find"), Page("Debug") };
            using (Form form = Host(tabs))
            {
                foreach (Form p in pages)
                {
                    tabs.AddPage(p);
                }
                // A sweep across the full width yields all three pages in order, so each tab is
                // reachable by clicking.
                Assert.Equal(pages, ClickAlong(tabs, tabs.Width));
            }
        }

        [Fact]
        public void FlatTabView_ScrollButtonsMoveTheStripWhenTabsOverflow()
        {
            TestTabView tabs = new TestTabView();
            Form[] pages = Enumerable.Range(0, 6).Select(i => Page("A long page title " + i)).ToArray();
            using (Form form = Host(tabs))
            {
                // Narrowing the form to 400 pixels with six long titles makes the tabs overflow
                // the strip.
                form.Width = 400;
                Application.DoEvents();
                foreach (Form p in pages)
                {
                    tabs.AddPage(p);
                }
                // The scroll buttons are taken to be four 18-pixel buttons in the rightmost 72
                // pixels, so clicks at +5, +2*18+5 and +3*18+5 from this x land inside the first,
                // third and fourth buttons.
                int buttons = tabs.Width - 4 * 18;
                // The sweep stops before the buttons, so its first entry is the leftmost visible
                // tab.
                Assert.Equal(pages[0], ClickAlong(tabs, buttons)[0]);

                tabs.ClickAt(buttons + 2 * 18 + 5, 5); // next
                // After one scroll step, page 1 becomes the leftmost visible tab.
                Assert.Equal(pages[1], ClickAlong(tabs, buttons)[0]);

                tabs.ClickAt(buttons + 3 * 18 + 5, 5); // last
                // Jumping to the end brings the final tab, page 5, into view as the last one
                // reached.
                Assert.Equal(pages[5], ClickAlong(tabs, buttons).Last());

                tabs.ClickAt(buttons + 5, 5); // first
                Assert.Equal(pages[0], ClickAlong(tabs, buttons)[0]);
            }
        }

        static DocumentEditor Editor(int lines)
        {
            DocumentEditor editor = new DocumentEditor();
            // The lines read "int x1;" up to "int xN;", joined by newlines with no trailing
            // newline.
            editor.Text = string.Join("\n", Enumerable.Range(1, lines).Select(i => "int x" + i + ";"));
            return editor;
        }

        static TextBox TextOf(DocumentEditor editor)
        {
            // Assumes the editor has exactly one TextBox child.
            return editor.Controls.OfType<TextBox>().Single();
        }

        static Panel GutterOf(DocumentEditor editor)
        {
            // Assumes exactly one Panel child, which the tests treat as the gutter.
            return editor.Controls.OfType<Panel>().Single();
        }

        [Fact]
        public void DocumentEditor_F9AndIconBarClickToggleBreakpoints()
        {
            DocumentEditor editor = Editor(10);
            int changed = 0;
            editor.BreakpointChanged += (s, e) => changed++;
            using (Form form = Host(editor))
            {
                editor.GotoLine(7);
                // Lines are numbered from 1, and GotoLine moves the caret onto the given line.
                Assert.Equal(7, editor.CaretLine);
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(TextOf(editor), new object[] { new KeyEventArgs(Keys.F9) });

                TextBox text = TextOf(editor);
                int y1 = text.GetPositionFromCharIndex(0).Y;
                // y2 - y1 is one line height. For example, with y1 = 1 and y2 = 14 the click below
                // lands at y = 1 + 26 + 3 = 30, inside the third line.
                int y2 = text.GetPositionFromCharIndex(text.Text.IndexOf("int x2")).Y;
                MouseDown(GutterOf(editor), new Point(5, y1 + 2 * (y2 - y1) + 3)); // line 3
                Assert.Equal(new[] { 3, 7 }, editor.GetAllBreakpoints());

                editor.ToggleBreakpoint(7);
                Assert.Equal(new[] { 3 }, editor.GetAllBreakpoints());
                // Three toggles happened (F9, the gutter click and removing 7), and each raised
                // BreakpointChanged once.
                Assert.Equal(3, changed);
            }
        }

        static Bitmap GutterImage(DocumentEditor editor)
        {
            Panel gutter = GutterOf(editor);
            Bitmap bmp = new Bitmap(gutter.Width, gutter.Height);
            // Renders the gutter panel at its own size, so pixel checks see what it paints.
            gutter.DrawToBitmap(bmp, new Rectangle(Point.Empty, bmp.Size));
            return bmp;
        }

        /// <summary>
        /// Compares exact ARGB values over every pixel and stops at the first match.
        /// </summary>
        static bool HasColor(Bitmap bmp, Color color)
        {
            for (int x = 0; x < bmp.Width; x++)
                for (int y = 0; y < bmp.Height; y++)
                    if (bmp.GetPixel(x, y).ToArgb() == color.ToArgb())
                        return true;
            return false;
        }

        [Fact]
        public void DocumentEditor_MarksArePaintedAndCleared()
        {
            DocumentEditor editor = Editor(200);
            using (Form form = Host(editor))
            {
                editor.SetErrorMark(2);
                editor.SetWarningMark(4);
                editor.SetCurrentLine(150);
                Assert.Equal(150, editor.CaretLine);
                editor.GotoLine(1);
                using (Bitmap bmp = GutterImage(editor))
                {
                    Assert.True(HasColor(bmp, Color.LightCoral));
                    Assert.True(HasColor(bmp, Color.Orange));
                }

                editor.ClearErrorMark();
                editor.ClearWarningMark();
                editor.SetCurrentLine(150);
                Application.DoEvents();
                using (Bitmap bmp = GutterImage(editor))
                {
                    Assert.False(HasColor(bmp, Color.LightCoral));
                    Assert.False(HasColor(bmp, Color.Orange));
                    Assert.True(HasColor(bmp, Color.Yellow));
                }

                editor.ClearCurrentLine();
                using (Bitmap bmp = GutterImage(editor))
                {
                    // Clearing the current line also removes its yellow highlight from the gutter.
                    Assert.False(HasColor(bmp, Color.Yellow));
                }
            }
        }
    }
}
