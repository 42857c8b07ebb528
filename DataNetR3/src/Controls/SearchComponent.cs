using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using IxtaVex.SearchEngine;
using DataNetR3.Dialogs;

namespace DataNetR3.Controls
{
    /// <summary>
    /// Control that allows the user to do a global search over the items in the program.
    /// </summary>
    public partial class SearchComponent : UserControl
    {
        /// <summary>
        /// Previous search string
        /// </summary>
        private string PreviousSearchText = "";
        /// <summary>
        /// Indicates if the component has been initialized
        /// </summary>
        private bool SearchInitialized = true;
        //Private variables
        private SearchResults Results;
        /// <summary>
        /// Tags each search so results that arrive late from an earlier search can be told apart
        /// and dropped.
        /// </summary>
        string _CurrentSearchCode = "";
        /// <summary>
        /// The search string the user has entered
        /// </summary>
        public string SearchString { get { return SearchText.Text; } }
        /// <summary>
        /// Gets or sets the current search code.
        /// </summary>
        public string CurrentSearchCode { get { return _CurrentSearchCode; } set { _CurrentSearchCode = value; } }

        /// <summary>
        /// Constructor.
        /// </summary>
        public SearchComponent()
        {
            InitializeComponent();
            // Subscribed once for the life of the control; results then arrive through
            // ReportSearchResult.
            SettingsFile.BaseSettings.SearchMechanism.SubscribeServer(ReportSearchResult, DoneSearching);
        }

        #region Event Handlers

        private void SearchComponent_Enter(object sender, EventArgs e)
        {
            SearchText.Focus();
        }

        /// <summary>
        /// Event called when the SearchButton is clicked.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">Event arguments.</param>
        private void SearchButton_Click(object sender, EventArgs e)
        {
            SearchText_TextChanged(sender, e);
        }

        /// <summary>
        /// Event called when the text in the search box is changed.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">Event arguments.</param>
        private void SearchText_TextChanged(object sender, EventArgs e)
        {
            // An empty box shows the hint label and sets SearchInitialized; the first non-empty
            // text hides it and clears the flag.
            if (SearchString == "")
            {
                ToggleSearchText(true);
            }
            else if (SearchInitialized)
            {
                ToggleSearchText(false);
            }
            // When the box has just been emptied, any open results form is disposed; otherwise
            // every change starts a new search.
            if (SearchInitialized)
            {
                if (Results != null)
                {
                    ResultsDialogClosed();
                }
            }
            else
            {
                InvokeSearch();
                // Focus is taken back because showing the results form can move it away from the
                // box.
                PreviousSearchText = SearchText.Text;
                SearchText.Focus();
            }
        }

        /// <summary>
        /// Event called when the results form is closed.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">Event arguments.</param>
        void Results_FormClosed(object sender, FormClosedEventArgs e)
        {
            ResultsDialogClosed();
        }

        /// <summary>
        /// Event called when the InvokeSearch background worker is started.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">Event arguments.</param>
        void InvokeSearchBW_DoWork(object sender, DoWorkEventArgs e)
        {
            //If the user moved to another part of the program there is no results control anymore
            if (Results != null && !Results.IsDisposed)
            {
                // Clears the previous results before the new search so they do not mix with the
                // new ones.
                Results.Clear();
                SettingsFile.BaseSettings.SearchMechanism.InvokeSearch(e.Argument as string, CurrentSearchCode);
            }
        }
        /// <summary>
        /// Event called when a result is added to the background thread.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">Event arguments.</param>
        void AddResultBW_DoWork(object sender, DoWorkEventArgs e)
        {
            //If the user moved to another part of the program there is no results control anymore
            SearchResult Result = e.Argument as SearchResult;
            // Results whose code differs from the current code belong to an earlier search and are
            // dropped.
            if (Result.SearchCode == CurrentSearchCode && Results != null && !Results.IsDisposed)
            {
                Results.AddResult(Result);
            }
        }

        #endregion

        /// <summary>
        /// Toggles the search text label, depending on the existance of text in the text box.
        /// </summary>
        /// <param name="EmptyString">Indicates if the label should be shown.</param>
        private void ToggleSearchText(bool EmptyString)
        {
            if (EmptyString)
            {
                SearchLabel.Visible = true;
                SearchInitialized = true;
            }
            else
            {
                SearchLabel.Visible = false;
                SearchInitialized = false;
            }
        }
        
        /// <summary>
        /// Results form is closed.
        /// </summary>
        private void ResultsDialogClosed()
        {
            // Disposing the form raises FormClosed, which calls this method again with Results
            // already null.
            this.Results.Dispose();
            this.Results = null;
        }

        /// <summary>
        /// Generates a new random or pseudo-random search code.
        /// </summary>
        public void GenerateSearchCode()
        {
            //Generate a search code
            Byte[] SearchArray = new Byte[16];
            // A new Random is seeded from the clock on each call, so two calls within the same
            // tick can yield the same code.
            Random NewRandom = new Random();
            NewRandom.NextBytes(SearchArray);
            // ASCII decoding maps every byte above 127 to the same replacement character, so the
            // code carries less variety than the 16 random bytes.
            CurrentSearchCode = Encoding.ASCII.GetString(SearchArray);
        }

        /// <summary>
        /// Called when searching for results
        /// </summary>
        public void InvokeSearch()
        {
            //Initialize search
            GenerateSearchCode();

            // The checked button marks that a results form is open; SearchResultFormClosed clears
            // it.
            SearchButton.Checked = true;
            //Create control if it does not exist
            if (Results == null)
            {
                // An open results form is reused for later searches; only the first search creates
                // it.
                CreateResultDialog();
            }
            //Search for results
            RunSearchWorkerSearch();
        }

        /// <summary>
        /// Creates a new result dialog to show search results.
        /// </summary>
        private void CreateResultDialog()
        {
            Results = new SearchResults(SearchResultFormClosed);
            Results.FormClosed += new FormClosedEventHandler(Results_FormClosed);
            // Shifts the form left by its extra width so its right edge lines up with this
            // control; for example, a 400-wide form under a 250-wide control moves 150 to the
            // left.
            int WindowBorders = Results.Size.Width - this.Size.Width;
            // Places the form three control heights below the top of this control.
            Results.Location = new Point(this.Location.X - WindowBorders, this.Location.Y + (this.Size.Height * 3));
            Results.Show(this);
        }

        /// <summary>
        /// Search result form is closed.
        /// </summary>
        public void SearchResultFormClosed()
        {
            SearchButton.Checked = false;
        }

        /// <summary>
        /// Adds a search result to the current control.
        /// </summary>
        /// <param name="Result">Result to be added.</param>
        public void ReportSearchResult(SearchResult Result)
        {
            if (Result != null && Results != null && !Results.IsDisposed)
            {
                // Each result is added on its own worker, so results may be added out of order.
                BackgroundWorker BW = new BackgroundWorker();
                BW.DoWork += AddResultBW_DoWork;
                BW.RunWorkerAsync(Result);
            }
        }

        /// <summary>
        /// The server is no longer searching for results
        /// </summary>
        public void StopSearching()
        {
        }

        /// <summary>
        /// Indicates that the server is done searching.
        /// </summary>
        public void DoneSearching()
        {
        }

        /// <summary>
        /// Calls the search mechanism in the BaseSettings to invoke a search.
        /// </summary>
        public void RunSearchWorkerSearch()
        {
            // The search runs off the UI thread so typing is not blocked while it starts.
            BackgroundWorker BW = new BackgroundWorker();
            BW.DoWork += InvokeSearchBW_DoWork;
            BW.RunWorkerAsync(SearchString);
        }


    }
}
