/*
 * Connects search providers to a search host. Clients register SearchFor handlers on an event, and
 * the host registers callbacks for results and completion. InvokeSearch raises the event on a
 * thread-pool thread through the delegate's BeginInvoke, so the caller is not blocked.
 * SearchResult carries one hit: a device or free text, its display strings, a search code and a
 * FoundText flag, with its image and name taken from the device when one is set.
 */
using System;
using System.Linq;
using IxtaVex.Devices;
using IxtaVex.Sensors;
using System.Windows.Forms;

namespace IxtaVex.SearchEngine
{
    public class Search
    {
        public event SearchForDelegate SearchForEvent;
        public ReportSearchResultDelegate ReportSearchResult;
        public DoneSearchingDelegate DoneSearching;
        private SearchForDelegate AsyncSearchFor;
        public int NumberOfSubscribers
        {
            get
            {
                return SearchForEvent.GetInvocationList().Count();
            }
        }

        /// <summary>
        /// Handlers accumulate, and every subscriber is called in turn on the same background
        /// thread when a search runs.
        /// </summary>
        public void SubscribeClient(
            SearchForDelegate SearchFor
            )
        {
            SearchForEvent += new SearchForDelegate(SearchFor);
        }
		
        /// <summary>
        /// Assigns rather than adds, so a second server replaces the first server's callbacks.
        /// </summary>
        public void SubscribeServer(
            ReportSearchResultDelegate ReportSearchResult,
            DoneSearchingDelegate DoneSearching
        )
        {
            this.ReportSearchResult = new ReportSearchResultDelegate(ReportSearchResult);
            this.DoneSearching = new DoneSearchingDelegate(DoneSearching);
        }

        /// <summary>
        /// With no subscribers nothing happens. Otherwise this returns at once and the handlers run
        /// later, so no results exist yet when it returns.
        /// </summary>
        public void InvokeSearch(string SearchString, string SearchCode)
        {
            if (SearchForEvent != null)
            {
                // Invoke the search event asychronously
                AsyncSearchFor = new SearchForDelegate(AsyncInvokeSearch);

                AsyncSearchFor.BeginInvoke(SearchString, SearchCode, OnSearchFinished, null);
            }
        }

        private void OnSearchFinished(IAsyncResult result)
        {
        }

        /// <summary>
        /// Runs on the background thread and calls the subscribed handlers in order; an exception
        /// from one handler stops the remaining ones.
        /// </summary>
        private void AsyncInvokeSearch(string SearchString, string SearchCode)
        {
            SearchForEvent(SearchString, SearchCode);
        }
    }

    public class SearchResult
    {
        protected GenericDevice _Device;
        protected System.Drawing.Image _Image;
        protected string _Title;
        protected string _Subtitle;
        protected string _Description;
        protected string _FoundText;
        protected string _SearchCode;

        protected static int CaptionItemNumber;

        public object Tag = null;

        public GenericDevice Device
        {
            get { return _Device; }
            set { this._Device = value; }
        }

        public string SearchCode
        {
            get
            {
                return this._SearchCode;
            }
            set
            {
                this._SearchCode = value;
            }
        }


        public System.Drawing.Image Image
        {
            get
            {
                // A device's icon box image takes precedence; the stored image is used only when
                // there is no device or no icon box.
                if (Device == null || Device.DeviceIconBox == null)
                    return _Image;
                else
                    return Device.DeviceIconBox.Image;
            }
            set { _Image = value; }
        }

        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        public string Subtitle
        {
            get { return _Subtitle; }
            set { _Subtitle = value; }
        }

        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        public string Name
        {
            get
            {
                // Without a device, the name is built from the static CaptionItemNumber, which all
                // instances share. With a device, it joins the type name and serial, so type "X"
                // with serial 123 gives "X123".
                if (Device == null)
                    return "CaptionItem" + CaptionItemNumber.ToString();
                else
                    return Device.DeviceTypeName + Device.SerialNumber;
            }
        }
        public SearchResultClickedDelegate SearchResultClicked = null;

        /// <summary>
        /// Setting flag for search result
        /// </summary>
        public string FoundText
        {
            get { return _FoundText; }
            set { _FoundText = value; }
        }

        /// <summary>
        /// Image goes through the property setter into the stored field; the other values are
        /// written directly to their fields.
        /// </summary>
        public SearchResult(System.Drawing.Image Image,string Title, string Subtitle, string Description, string FoundText)
        {
            this.Image = Image;
            this._Title = Title;
            this._Subtitle = Subtitle;
            this._Description = Description;
            this._FoundText = FoundText;
        }
        public SearchResult(GenericDevice Device, string FoundText, string SearchCode)
        {
            /*
             * FoundText denotes the type of search result. It usually shows what it found, eg "Found: Device", "Found: Users". But this doesn't 
             * necessarily only have to describe the found item, but can also be used as flag in other instances. For instance "FaultAlarm" and "LowAlarm"
             * can be flags that a client uses to check which alarm the result is related to, thereby highlighting the correct sensor
             */ 
            this._Device = Device;
            this._FoundText = FoundText;
            this.SearchCode = SearchCode;
            // Title comes from the device's ToString only when a device is given; otherwise it
            // stays null.
            if (Device != null)
                this._Title = Device.ToString();
        }

        public SearchResult()
        {
        }
    }
}
