/*
 * Keeps tabs and panes as parallel arrays matched by index and at start shows only the pane and
 * highlighted tab at firstTabIndex, with tab controllers reusing its methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITabsManager : MonoBehaviour
{
    public int firstTabIndex;
    public Image[] tabs;
    public GameObject[] panes;
    public Color deselectedTabColor = new Color32(255, 255, 255, 64);
    public Color selectedTabColor = new Color32(0, 0, 0, 64);
	
    void Start ()
	{
        DisableAllPanes();
        DeselectAllTabs();

        // firstTabIndex must be valid in both arrays, or Start throws.
        panes[firstTabIndex].SetActive(true);
        SelectTab(tabs[firstTabIndex]);
    }
	
	public void DisableAllPanes()
	{
	    foreach (GameObject pane in panes)
	        pane.SetActive(false);
	}

    public void DeselectAllTabs()
    {
        foreach (Image tab in tabs)
            tab.color = deselectedTabColor;
    }

    public void SelectTab(Image tab)
    {
        tab.color = selectedTabColor;
    }
}
