/*
 * Tracks every document window it creates or opens, so a file that is already open is brought to
 * the front instead of being opened twice. It raises OnDocumentFormOpened for each new window and
 * OnAllDocumentFormClosed when the list becomes empty. Windows leave the list through
 * RemoveDocumentForm, which FormDocument calls when it is closed or disposed, and CloseAllForm
 * depends on that.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZGuiLib;
using ZGuiLib.Controls;

namespace DRATELOR
{
    /// <summary>
    /// 文档窗口管理器
    /// </summary>
    public class DocumentFormManager
    {
        /// <summary>
        /// Numbers untitled windows "Text - 0", "Text - 1" and so on. The counter only grows, so
        /// numbers are not reused after a window closes.
        /// </summary>
        private int newIndex = 0;//新建的索引

        /// <summary>
        /// 打开的文档窗口列表
        /// </summary>
        private List<FormDocument> documentFormList = new List<FormDocument>();

        /// <summary>
        /// 当所有文档关闭时触发
        /// </summary>
        public event EventHandler OnAllDocumentFormClosed;

        /// <summary>
        /// 当打开了文档窗口时触发
        /// </summary>
        public event EventHandler OnDocumentFormOpened;


        public DocumentFormManager()
        {
        }

        /// <summary>
        /// 新建一个文档窗口
        /// </summary>
        /// <returns></returns>
        public FormDocument NewDocument()
        {
            // A call with no arguments binds to this overload rather than the one with optional
            // parameters, so this call is not recursive.
            return NewDocument(true, true);
        }

        /// <summary>
        /// 新建一个文档窗口
        /// </summary>
        /// <returns></returns>
        public FormDocument NewDocument(bool showIconBar = true, bool showLineNum = true)
        {
            FormDocument form = new FormDocument();
            form.FormManager = this;
            form.Editor.IsIconBarVisible = showIconBar;
            form.Editor.ShowLineNumbers = showLineNum;

            documentFormList.Add(form);
            // The window is listed before OnNewDocument shows it, and the opened event fires after
            // it is shown.
            form.Text = String.Format("Text - {0}",newIndex ++);
            form.OnNewDocument();

            if (OnDocumentFormOpened != null)
                OnDocumentFormOpened(this, new EventArgs());

            return form;
        }

        /// <summary>
        /// 显示一个文档窗口
        /// </summary>
        /// <returns></returns>
        public FormDocument ShowDocument(string filePath)
        {
            return ShowDocument(filePath, true, true);
        }

        /// <summary>
        /// 显示一个文档窗口
        /// </summary>
        /// <returns></returns>
        public FormDocument ShowDocument(string filePath,bool showIconBar = true, bool showLineNum = true)
        {
            // Paths are compared by exact, case-sensitive string equality, so another spelling of
            // the same file opens a second window.
            FormDocument form = FindDocumentForm(filePath);

            if (form == null)
            {
                form = new FormDocument();
                form.FormManager = this;
                form.Editor.IsIconBarVisible = showIconBar;
                form.Editor.ShowLineNumbers = showLineNum;
                // The file is read and shown before the window is listed. If reading throws, the
                // window is never listed and no event fires.
                form.LoadAndShowFile(filePath);

                documentFormList.Add(form);

                if (OnDocumentFormOpened != null)
                    OnDocumentFormOpened(this, new EventArgs());
            }

            form.BringToFront();

            return form;
        }

        /// <summary>
        /// 根据文件路径查找打开的文档窗体
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public FormDocument FindDocumentForm(string filePath)
        {
            // Returns the first match in opening order, or null.
            for (int i = 0; i < documentFormList.Count; i++)
            {
                if (documentFormList[i].FilePath == filePath)
                {
                    return documentFormList[i];
                }
            }

            return null;
        }

        /// <summary>
        /// 删除打开的文档窗口
        /// </summary>
        /// <param name="filePath"></param>
        public void RemoveDocumentForm(string filePath)
        {
            FormDocument form = FindDocumentForm(filePath);

            RemoveDocumentForm(form);
        }

        /// <summary>
        /// 删除打开的文档窗口
        /// </summary>
        /// <param name="docFrm"></param>
        public void RemoveDocumentForm(FormDocument docFrm)
        {
            if (docFrm != null)
            {
                // If docFrm is not listed, nothing is removed, yet the closed event still fires
                // when the list is already empty.
                documentFormList.Remove(docFrm);                

                if (documentFormList.Count == 0)
                {
                    if (OnAllDocumentFormClosed != null)
                        OnAllDocumentFormClosed(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// 检查是否需要重新加载文件
        /// </summary>
        public void CheckReload()
        {
            for (int i = 0; i < documentFormList.Count; i++)
            {
                // Each window rereads its file only when the write time on disk differs from the
                // one it recorded.
                documentFormList[i].Reload();
            }
        }

        /// <summary>
        /// 关闭所有文档窗体
        /// </summary>
        public void CloseAllForm()
        {
            while (documentFormList.Count > 0)
            {
                // The loop advances only because closing a window removes it from documentFormList
                // through FormDocument.OnFormClosed.
                documentFormList[0].Close();
            }
        }
       
    }
}
