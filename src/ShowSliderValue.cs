/*
 * Shows a slider's value as a rounded percentage on the attached Text.
 */
using UnityEngine;

[RequireComponent(typeof(UnityEngine.UI.Text))]
public class ShowSliderValue : MonoBehaviour
{
    public ShowSliderValue()
    {
    }

    public void UpdateLabel (float value)
    {
        var label = GetComponent<UnityEngine.UI.Text>();
        if (label != null)
        {
            // For example, 0.456 becomes 46 and displays "46%".
            label.text = Mathf.RoundToInt(value*100) + "%";
        }
    }
}
