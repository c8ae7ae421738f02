/*
 * Turns a TabControl into a wizard. The user cannot switch tabs, and only the page chosen through
 * NextPage is shown. A history of visited pages lets PreviousPage step back one entry at a time.
 */
namespace CalriNo.MarkerLib.NET
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    class WizardTabControl : TabControl
    {
        List<TabPage> masterTabPageList;

        private List<TabPage> tabPageHistoryList = new List<TabPage>();

        protected override void WndProc(ref Message m)
        {
            // Outside design mode, message 0x1328 is answered with 1 and not passed to the base
            // control.
            if (m.Msg == 0x1328 && !this.DesignMode)
            {
                m.Result = (IntPtr)1;
                return;
            }
            base.WndProc(ref m);           
        }

        protected override bool ProcessCmdKey(ref Message msg, System.Windows.Forms.Keys keyData)
        {
            // return true to suppress dispatching.
            if (keyData == (Keys.Control | Keys.Tab)) return true;
            // These keys are swallowed so that only NextPage and PreviousPage can change the page.
            if (keyData == (Keys.Control | Keys.Shift | Keys.Tab)) return true;
            if (keyData == Keys.Left) return true;
            if (keyData == Keys.Right) return true;
            if (keyData == Keys.Home) return true;
            if (keyData == Keys.End) return true;
            
            return base.ProcessCmdKey(ref msg, keyData);

        }

        internal int PageCount
            {
                get { return (this.TabPages.Count); }
            }

        internal TabPage CurrentPage {
            get { return (this.SelectedTab); }
        }


        internal int NextPage(TabPage page)
        {
            // The first call saves every designed page before TabPages is cleared. Later calls
            // check pages against this saved list.
            if (masterTabPageList == null)
            {
                masterTabPageList = new List<TabPage>();
                foreach (TabPage subPage in this.TabPages)
                {
                    masterTabPageList.Add(subPage);
                }
            }

            // Clearing happens before the checks, so a null or unknown page leaves the control
            // empty and returns -1.
            TabPages.Clear();

            if (page == null)
                return -1;

            if (masterTabPageList.IndexOf(page) < 0)
                return -1;
            
            this.TabPages.Add(page);
            SelectTab(page);

            tabPageHistoryList.Add(page);
            // IndexOf finds the first occurrence. With history A, B, A, the call returns 0.
            return tabPageHistoryList.IndexOf(page);
        }


        internal int PreviousPage()
        {
            if (tabPageHistoryList.Count == 0)
                return -1;

            // With one entry the page stays as it is and 0 is returned.
            if (tabPageHistoryList.Count == 1)
                return 0;

            // For history A, B, C, retval is 1: B is shown, C is removed and 1 is returned.
            int retval = tabPageHistoryList.Count - 2;

            TabPages.Clear();

            TabPages.Add(tabPageHistoryList[retval]);
            SelectTab(tabPageHistoryList[retval]);
            // RemoveAt deletes the last entry by position, even when a page appears twice in the
            // history.
            tabPageHistoryList.RemoveAt(tabPageHistoryList.Count - 1);
            return retval;
        }
    }
}
