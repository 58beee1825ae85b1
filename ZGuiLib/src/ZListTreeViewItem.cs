using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZGuiLib
{
    /// <summary>
    /// The children of a ZListTreeViewItem; adding a child makes the owner its ParentItem.
    /// </summary>
    public class ZListTreeViewItemCollection : Collection<ZListTreeViewItem>
    {
        private readonly ZListTreeViewItem _owner;

        /// <summary>
        /// Creates the child list of owner.
        /// </summary>
        public ZListTreeViewItemCollection(ZListTreeViewItem owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Inserts a child and sets its ParentItem.
        /// </summary>
        protected override void InsertItem(int index, ZListTreeViewItem item)
        {
            item.ParentItem = _owner;
            base.InsertItem(index, item);
        }

        /// <summary>
        /// Replaces a child and sets the new one's ParentItem.
        /// </summary>
        protected override void SetItem(int index, ZListTreeViewItem item)
        {
            item.ParentItem = _owner;
            base.SetItem(index, item);
        }
    }

    /// <summary>
    /// 列表树视图的项目：一行，带子项目
    /// </summary>
    public class ZListTreeViewItem : ListViewItem
    {
        /// <summary>
        /// Creates an empty item.
        /// </summary>
        public ZListTreeViewItem()
        {
            Items = new ZListTreeViewItemCollection(this);
        }

        /// <summary>
        /// Creates an item with the texts of its columns.
        /// </summary>
        public ZListTreeViewItem(string[] items) : base(items)
        {
            Items = new ZListTreeViewItemCollection(this);
        }

        /// <summary>
        /// 子项目
        /// </summary>
        public ZListTreeViewItemCollection Items { get; private set; }

        /// <summary>
        /// 是否已展开
        /// </summary>
        public bool Expanded { get; set; }

        /// <summary>
        /// 父项目，加入父项目的 Items 时设置
        /// </summary>
        public ZListTreeViewItem ParentItem { get; internal set; }

        /// <summary>
        /// 下一个项目（ZListTreeView.AddItem 串联）
        /// </summary>
        public ZListTreeViewItem NextItem { get; set; }

        /// <summary>
        /// Depth of the item: 0 for a top item, 1 for its children, and so on.
        /// </summary>
        private int Level
        {
            get
            {
                int level = 0;
                for (ZListTreeViewItem p = ParentItem; p != null; p = p.ParentItem)
                {
                    level++;
                }
                return level;
            }
        }

        /// <summary>
        /// 第0列的区域
        /// </summary>
        public Rectangle SubItem0Bounds
        {
            get
            {
                Rectangle row = Bounds;
                return new Rectangle(row.X, row.Y, ListView.Columns[0].Width, row.Height);
            }
        }

        /// <summary>
        /// 加减号区域：行高的正方形，按层次缩进
        /// </summary>
        public Rectangle PlusBounds
        {
            get
            {
                Rectangle col0 = SubItem0Bounds;
                return new Rectangle(col0.X + Level * col0.Height, col0.Y, col0.Height, col0.Height);
            }
        }

        /// <summary>
        /// 文本区域：第0列中加减号右侧的部分
        /// </summary>
        public Rectangle TextBounds
        {
            get
            {
                Rectangle col0 = SubItem0Bounds;
                Rectangle plus = PlusBounds;
                return new Rectangle(plus.Right, col0.Y, col0.Right - plus.Right, col0.Height);
            }
        }
    }
}
