/*
 * Hosts four child forms (output, find in files, debug and error list) as pages of one
 * ZFlatTabView that fills a tool window owned by the main form. The public Show and Add methods
 * first make the window visible, then switch to the matching page, then pass the text to that
 * child form. A close by the user only hides the window, so this instance and its child forms stay
 * alive.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DRATELOR.Properties;
using ZGuiLib;

namespace DRATELOR
{
	/// <summary>
	///信息窗口：输出、文件查找、调试、错误列表；
	/// </summary>
	public class FormMessageInfo : Form
	{
        private FormMain _mainWindow;
		private IContainer components;

        public string PositionName
        { get; set; }
        ZFlatTabView _tabViewEx = new ZFlatTabView();
        FormOutput _frmOutput = new FormOutput();
        public FormOutput FrmOutput
        {
            get { return _frmOutput; }
        }
        FormFindInFiles _frmFindInFiles = new FormFindInFiles();
        public FormFindInFiles FrmFindInFiles
        {
            get { return _frmFindInFiles; }
        }
        FormDebug _frmDebug = new FormDebug();
        FormErrList _frmErrList = new FormErrList();
        public FormErrList FrmErrList
        {
            get { return _frmErrList; }
        }

        /// <summary>
        /// InitializeComponent runs first, so the title passed in replaces its default "Output"
        /// text.
        /// </summary>
        public FormMessageInfo(FormMain mainForm, string title)
        {
            //记住主窗口实例;
            InitializeComponent();
            _mainWindow = mainForm;
            // With the main form as owner, this window stays above it. When the owner closes, this
            // window gets a close reason other than UserClosing, which the closing handler lets
            // through.
            this.Owner = mainForm;
            this.Text = title;

            //界面是ZFlatTabView控件;
            _tabViewEx.Parent = this;
            _tabViewEx.Dock = DockStyle.Fill;

            //导航按钮增加图片支持;
            _tabViewEx.ButtonFirstImages = new ImageList();
            _tabViewEx.ButtonFirstImages.Images.Add(Properties.Resources.first_en);
            _tabViewEx.ButtonFirstImages.Images.Add(Properties.Resources.first_dis);
            _tabViewEx.ButtonPrevImages = new ImageList();
            _tabViewEx.ButtonPrevImages.Images.Add(Properties.Resources.prev_en);
            _tabViewEx.ButtonPrevImages.Images.Add(Properties.Resources.prev_dis);
            _tabViewEx.ButtonNextImages = new ImageList();
            _tabViewEx.ButtonNextImages.Images.Add(Properties.Resources.next_en);
            _tabViewEx.ButtonNextImages.Images.Add(Properties.Resources.next_dis);
            _tabViewEx.ButtonLastImages = new ImageList();
            _tabViewEx.ButtonLastImages.Images.Add(Properties.Resources.last_en);
            _tabViewEx.ButtonLastImages.Images.Add(Properties.Resources.last_dis);

            // The debug and error-list forms are made non-top-level, borderless and docked to
            // fill, so they can sit inside a page rather than open as separate windows.
            _frmDebug.TopLevel = false;
            _frmDebug.FormBorderStyle = FormBorderStyle.None;
            _frmDebug.Dock = DockStyle.Fill;

            _frmErrList.TopLevel = false;
            _frmErrList.FormBorderStyle = FormBorderStyle.None;
            _frmErrList.Dock = DockStyle.Fill;

            _tabViewEx.AddPage(_frmOutput);
            _tabViewEx.AddPage(_frmFindInFiles);
            _tabViewEx.AddPage(_frmDebug);
            _tabViewEx.AddPage(_frmErrList);
		}

        private void FormMessageInfo_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.Hide();
            // Cancelling the user's close keeps this instance alive, so later calls to ShowWindow
            // and the Add methods can show it again instead of using a disposed form; the owner's
            // or the application's close goes ahead.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
        }

        public void ShowWindow(bool show)
        {
            if (show)
            {
                this.Show();
            }
            else
            {
                this.Hide();
            }
        }

        /// <summary>
        /// Each of the four output methods shows the window, selects its page and only then appends
        /// the text. So any new message brings its page to the front, even if the user had switched
        /// to another tab.
        /// </summary>
        public void ShowOutputString(string msg)
        {
            this.ShowWindow(true);
            _tabViewEx.ShowPage(_frmOutput);
            _frmOutput.ShowString(msg);
        }

        public void AddSearchResult(string str)
        {
            this.ShowWindow(true);
            _tabViewEx.ShowPage(_frmFindInFiles);
            _frmFindInFiles.AddSearchResult(str);
        }

        public void AddListError(string msg)
        {
            this.ShowWindow(true);
            _tabViewEx.ShowPage(_frmErrList);
            _frmErrList.AddListError(msg);
        }

        public void AddDebugString(string msg)
        {
            this.ShowWindow(true);
            _tabViewEx.ShowPage(_frmDebug);
            _frmDebug.AddDebugString(msg);
        }

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Uses DPI scaling from a 96 DPI design base, a sizable tool-window frame with no minimize
		/// or maximize box and no taskbar entry. It also hooks the FormClosing handler that turns
		/// user closes into hides.
		/// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();
            // 
            // FormMessageInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(966, 261);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMessageInfo";
            this.ShowInTaskbar = false;
            this.Text = "Output";
            this.FormClosing += new FormClosingEventHandler(this.FormMessageInfo_FormClosing);
            this.ResumeLayout(false);
		}
	}
}
