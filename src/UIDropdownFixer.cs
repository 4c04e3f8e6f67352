/*
 * On a click, moves the first Canvas found on this object or its children to the root of the
 * hierarchy.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIDropdownFixer : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        Canvas layerAbove = transform.GetComponentInChildren<Canvas>();

        if (layerAbove != null)
        {
            layerAbove.transform.SetParent(transform.root);
        }
    }

}
