/*
 * Writes numbers into this object's Text component: transition speed rounded to whole seconds (2.6
 * shows "3s") and camera speed to one decimal place.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITextUpdater : MonoBehaviour
{
    private Text _text;

    // Use this for initialization
    void Start ()
    {
        _text = gameObject.GetComponent<Text>();

    }

    public void UpdateTransitionSpeed(float value)
    {
        _text.text = string.Format("{0:0}s", value);
    }

    public void UpdateCameraSpeed(float value)
    {
        _text.text = string.Format("{0:0.0}", value);
    }
}
