/*
 * Delegate signatures for starting a search, passing back each result, ending a search and
 * handling a clicked result.
 */
using System;

namespace IxtaVex.SearchEngine
{
    public delegate void SearchForDelegate(string SearchText, string SearchCode);
    public delegate void ReportSearchResultDelegate(SearchResult Result);
    public delegate void DoneSearchingDelegate();
    public delegate void SearchResultClickedDelegate(SearchResult Result);
}
