/*
 * A tool window that lists search results as SearchResultItem controls in a flow panel. Index 0
 * always holds a status item that reports how many matches follow it. Each public method can be
 * called from any thread: it re-runs itself on the UI thread through Invoke, then works under
 * ResultsLock. AddResult adds an item keyed by result name and passes repeats to InsertResult,
 * which updates the existing item, or the status item when the result has no device. Clear and
 * SelectiveClear rebuild or prune the list and refresh the status through ShowMessage, and closing
 * the form calls the constructor's callback.
 */
#region

using System;
using System.Drawing;
using System.Windows.Forms;
using IxtaVex.Devices;
using IxtaVex.SearchEngine;
using DataNetR3.Controls;
using Object = System.Object;

#endregion

namespace DataNetR3.Dialogs
{
    /// <summary>
    /// Form to retrieve list of items that match the search value.
    /// </summary>
    public partial class SearchResults : Form
    {
        /// <summary>
        /// Index of the status item, which Clear always adds first.
        /// </summary>
        private const int MessageControl = 0;
        private object ResultsLock = new Object();
        private readonly SearchResultFormClosedDelegate SearchResultFormClosed;
        private bool _CancellationPending;

        public SearchResults(SearchResultFormClosedDelegate SearchResultFormClosed)
        {
            this.SearchResultFormClosed = SearchResultFormClosed;
            InitializeComponent();
            // Clear leaves the panel holding only the status item before any result arrives.
            SearchResultItem.InitializeOnTotalSizeChanged(ResultsFlowLayoutPanel_ControlAdded);
            Clear();
        }

        public int NumberOfMatchesFound
        {
            // The status item is subtracted, so four controls mean three matches.
            get { return ResultsFlowLayoutPanel.Controls.Count - 1; }
        }

        public bool CancellationPending
        {
            get { return _CancellationPending; }
            set { _CancellationPending = value; }
        }

        private void SearchResults_FormClosing(object sender, FormClosingEventArgs e)
        {
            SearchResultFormClosed();
        }

        private void ResultsFlowLayoutPanel_ControlAdded(object sender, ControlEventArgs e)
        {
        }

        public void AddResult(SearchResult Result)
        {
            // Invoke blocks until the UI thread has run the same call, so callers return only
            // after the panel has changed.
            if (InvokeRequired)
            {
                SearchResultDelegate d = AddResult;
                Invoke(d, new object[] {Result});
                return;
            }

            // C# lock is re-entrant, so the nested calls from Clear and through ShowMessage on the
            // same thread do not deadlock.
            lock (ResultsLock)
                if (!ResultsFlowLayoutPanel.Controls.ContainsKey(Result.Name))
                {
                    SearchResultItem SearchResultItem = new SearchResultItem(Result, false, this);
                    ResultsFlowLayoutPanel.Controls.Add(SearchResultItem);
                    ShowMessage();
                }
                else
                {
                    InsertResult(Result);
                }
        }


        public void InsertResult(SearchResult Result)
        {
            if (InvokeRequired)
            {
                SearchResultDelegate d = InsertResult;
                Invoke(d, new object[] {Result});
                return;
            }
            lock (ResultsLock)
            {
                // Status results built by UpdateSearchStatus have no device, so they go to the
                // item at MessageControl rather than to a lookup by name.
                if (Result.Device != null)
                    ((SearchResultItem) ResultsFlowLayoutPanel.Controls[Result.Name]).SetResult(Result, false);
                else
                    ((SearchResultItem) ResultsFlowLayoutPanel.Controls[MessageControl]).SetResult(Result, true);
            }
        }

        public void UpdateSearchStatus(Image Image, string Title, string Subtitle, string Description)
        {
            SearchResult Result = new SearchResult(Image, Title, Subtitle, Description, string.Empty);
            InsertResult(Result);
        }


        public void Clear()
        {
            try
            {
                if (IsDisposed)
                    return;
                if (InvokeRequired)
                {
                    ClearDelegate d = Clear;
                    Invoke(d);
                }
                else
                {
                    lock (ResultsLock)
                    {
                        ResultsFlowLayoutPanel.Controls.Clear();
                        // This empty result becomes the status item at index 0, and AddResult
                        // already refreshes it once.
                        AddResult(new SearchResult());
                        ShowMessage();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public void SelectiveClear(string SearchString)
        {
            if (InvokeRequired)
            {
                SelectiveClearDelegate d = SelectiveClear;
                Invoke(d, new object[] {SearchString});
                return;
            }
            lock (ResultsLock)
            {
                try
                {
                    //  Don't process the search message control from the search results.
                    CancellationPending = false;
                    // Index 0 is skipped, and i advances only when an item is kept, because
                    // RemoveAt shifts later items down. For example, with [status, A, B] and A
                    // removed, B is tested next at index 1. Setting CancellationPending from
                    // elsewhere stops pruning early.
                    for (int i = 1; (i < ResultsFlowLayoutPanel.Controls.Count) && !CancellationPending;)
                        if (!((SearchResultItem) (ResultsFlowLayoutPanel.Controls[i])).Sift(SearchString))
                            ResultsFlowLayoutPanel.Controls.RemoveAt(i);
                        else
                            i++;
                    ShowMessage();
                }
                catch (Exception e)
                {
                    Console.Write("Exception in SelectiveClear: " + e.Message);
                }
            }
            // The flag is reset again so a cancellation request that arrives during pruning does
            // not affect the next call.
            CancellationPending = false;
        }

        private void ShowMessage()
        {
            try
            {
                // The current match count becomes the subtitle between two configured message
                // strings. Any failure, such as settings lookup, is logged rather than thrown.
                UpdateSearchStatus(null,
                    SettingsFile.BaseSettings.GetString("MSG1537"),
                    NumberOfMatchesFound.ToString(),
                    SettingsFile.BaseSettings.GetString("MSG1538"));
            }
            catch (Exception e)
            {
                GenericDevice.WriteToLog("ERROR SearchResults ShowMessage - " + e.Message);
            }
        }

        #region Delegate Functions

        private delegate void ClearDelegate();

        private delegate void SearchResultDelegate(SearchResult Result);

        private delegate void SelectiveClearDelegate(string SearchString);

        #endregion

        private enum MessagesEnum
        {
            NoResults = 0,
            Searching = 1,
            Done = 2,
        }
    }
}
