/*
 * Switches among a list of page objects by name, activating the named page and deactivating the
 * rest. It keeps a PageHistory so Back can return to an earlier page. Goto records and shows a
 * page, Back shows the previous page and then drops the last entry, and Close clears the history
 * and hides the pages.
 */
using System.Collections.Generic;
using UnityEngine;

public class SimpleUIRouter : MonoBehaviour, INavigator
{
    public PageHistory historyPage = new PageHistory();
    public List<GameObject> pages;

    public string defaultPage;

    void Start()
    {
        // Replaces the history from the field initializer. The default page is recorded only if it
        // is already active, so otherwise the history starts empty.
        historyPage = new PageHistory();
        if(IsPageAlreadyOpen(defaultPage))
            historyPage.AddPageToHistory(defaultPage);
    }

    public void Back()
    {
        if(historyPage.IsFirstPage()){
            return;
        }
        var targetPage = historyPage.GetPrevPage();
        // The previous page is shown before the last history entry is removed.
        ChangeTo(targetPage);
        historyPage.PopLastPage();
    }

    public void Open()
    {
        Goto(defaultPage);
    }

    public void Close()
    {
        historyPage.Clear();
        // An empty name matches no page unless a page is actually named "", so every listed page
        // is deactivated.
        ChangeTo("");
    }

    bool IsPageAlreadyOpen(string pageName)
    {
        foreach(GameObject page in pages){
            // With duplicate names, the first match decides, while ChangeTo activates every page
            // with that name.
            if(page.name == pageName)
                return page.activeSelf;
        }
        return false;
    } 

    void ChangeTo(string pageName){
        foreach(GameObject page in pages){
            if(page.name == pageName)
                page.SetActive(true);
            else
                page.SetActive(false);
        }
    }

    public void Goto(string pageName){
        historyPage.AddPageToHistory(pageName);
        ChangeTo(pageName);
    }
}
