/*
 * Links one tab image to its pane; ActivateTab hides every pane and resets every tab color through
 * the shared manager, then shows and highlights only this pair.
 */
using UnityEngine;

public class UITabController : MonoBehaviour {
    public UITabsManager UITabsManager;
    public GameObject pane;
    public UnityEngine.UI.Image tab;

    private void Start()
    {
        pane.GetComponent<UnityEngine.UI.Image>().color = UITabsManager.selectedTabColor;
    }

    public void ActivateTab()
    {
        UITabsManager.DisableAllPanes();
        UITabsManager.DeselectAllTabs();

        pane.SetActive(true);
        UITabsManager.SelectTab(tab);	
    }
}
