using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

namespace DataNetR3.Controls
{
    /// <summary>
    /// Component that contains a list view of items that can be clicked on to expand
    /// </summary>
    public partial class ItemListView : UserControl
    {
        /// <summary>
        /// The indices of the items that have been selected
        /// </summary>
        public ListView.SelectedIndexCollection SelectedIndices { get { return listView.SelectedIndices; } }
        /// <summary>
        /// The images to use for the list view
        /// </summary>
        public ImageList ImageList { get { return listView.LargeImageList; } set { listView.LargeImageList = value; } }

        /// <summary>
        /// Delegate that is called when the next button is clicked.
        /// </summary>
        public CallbackItemFunction NextClicked;
        /// <summary>
        /// Delegate that is called when the back button is clicked.
        /// </summary>
        public CallbackFunction BackClicked;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ItemListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adds the specified item to the list view.
        /// </summary>
        /// <param name="Item">Item to add.</param>
        public void AddItem(ListViewItem Item)
        {
            //Add the item to the end
            listView.Items.Add(Item);
        }

        #region Event Handlers

        /// <summary>
        /// Event called when the next button is clicked.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">Event arguments.</param>
        private void NextBtn_Click(object sender, EventArgs e)
        {
            // Shows a two-second tooltip over the list instead of calling back when nothing is
            // selected.
            if (SelectedIndices.Count < 1)
            {
                toolTip.Show(SettingsFile.BaseSettings.GetString("MSG1543"), listView, 2000);
                return;
            }
            //Callback the function
            if (NextClicked != null)
            {
                // MultiSelect is off, so the first selected index is the only one.
                NextClicked(listView.Items[SelectedIndices[0]]);
            }
        }

        /// <summary>
        /// Event called when the back button is clicked.
        /// </summary>
        /// <param name="sender">Object that sent the event.</param>
        /// <param name="e">Event arguments.</param>
        private void BackBtn_Click(object sender, EventArgs e)
        {
            //Callback the function
            if (BackClicked != null)
            {
                // Back needs no selection and passes no item.
                BackClicked();
            }
        }

        #endregion
    }
}
