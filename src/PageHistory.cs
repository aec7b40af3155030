/*
 * Keeps a stack of visited page names and tracks the current page for back navigation.
 */
using System.Collections.Generic;

public class PageHistory
{
    private List<string> visitedPage = new List<string>();

    /*
        < 2 because hop in board has constant
        two pages, board + connection or host of join.
    */
    public bool IsFirstPage()
    {
        return visitedPage.Count < 2;
    }

    /// <summary>
    /// Example: the history [board, host, settings] gives "host"; with fewer than two pages it
    /// returns "".
    /// </summary>
    public string GetPrevPage()
    {
        if (IsFirstPage())
        {
            return "";
        }
        return visitedPage[visitedPage.Count - 2];
    }



    public void AddPageToHistory(string pageName)
    {
        // Repeated names are kept as separate entries.
        visitedPage.Add(pageName);
        
        SetCurrentPage(pageName);
    }

    public void PopLastPage()
    {
        if (IsFirstPage())
        {
            return;
        }

        // The list never drops below two entries, so the board and its first hop stay. Example:
        // [board, host, settings] becomes [board, host], with "host" current.
        visitedPage.RemoveAt(visitedPage.Count - 1);
        SetCurrentPage(visitedPage[visitedPage.Count - 1]);
    }

    protected string currentPage = "";

    public string GetCurrentPage()
    {
        return currentPage;
    }

    public void Clear()
    {
        visitedPage.Clear();
    }

    protected void SetCurrentPage(string pageName)
    {
        currentPage = pageName;
    }
}
