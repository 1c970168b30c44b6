/*
 * Shows one page of a fixed set at a time and steps through them on previous and next messages,
 * going back to the first page each time the object is enabled. RefreshPage shows only the current
 * page. It uses the page's UIElementTransition when there is one and otherwise activates or
 * deactivates the page. It also dims and disables the previous or next button at either end, while
 * a label shows the position as one-based "current/total".
 */
using UnityEngine;

public class PagingDialog : MonoBehaviour
{ 
    public GameObject[] pages;
    public GameObject prevButton;
    public GameObject nextButton;

    public bool WinCondomPages;

    public UILabel LabelPages;

    private int _currentPageIndex;
    private UIElementTransition transition;

    void Star()
    {
        
    }

    void OnEnable()
    {
        _currentPageIndex = 0;
        // The display is one-based, so index 0 of 4 pages reads "1/4".
        LabelPages.text = string.Format("{0}/{1}", _currentPageIndex+1, pages.Length);
        RefreshPage();
    }

    private void RefreshPage()
    {
        for (var pageIndex = 0; pageIndex < pages.Length; pageIndex++)
        {
            var enablePage = (_currentPageIndex == pageIndex);

            if (pages[pageIndex].GetComponent<UIElementTransition>() != null)
            {
                if (enablePage)
                {
                    pages[pageIndex].GetComponent<UIElementTransition>().Show();
                }
                else
                {
                    pages[pageIndex].GetComponent<UIElementTransition>().Hide();
                }
            }
            else pages[pageIndex].SetActive(enablePage);
        }

        // With a single page both end checks match, so both buttons end up disabled.
        if (_currentPageIndex == 0)
            UIUtils.EnableWidgets(prevButton, false);
        else
            UIUtils.EnableWidgets(prevButton, true);
        if (_currentPageIndex == pages.Length - 1)
            UIUtils.EnableWidgets(nextButton, false);
        else
            UIUtils.EnableWidgets(nextButton, true);
    }

    private void OnNextPageButtonMsg()
    {
        // At the last page the index stays where it is, but the label below is still rewritten.
        if (_currentPageIndex < pages.Length - 1)
        {
            _currentPageIndex++;
            RefreshPage();
        }
        LabelPages.text = string.Format("{0}/{1}", _currentPageIndex + 1, pages.Length);
    }

    private void OnPrevPageButtonMsg()
    {
        if (_currentPageIndex > 0)
        {
            _currentPageIndex--;
            RefreshPage();
        }

        LabelPages.text = string.Format("{0}/{1}", _currentPageIndex + 1, pages.Length);
    }
}
