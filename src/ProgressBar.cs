using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Labelled bar used for the hero's level, speed and health.
/// </summary>
public class ProgressBar : MonoBehaviour
{
    public Text Label;
    public Image Bar;

    public void SetText(string text)
    {
        Label.text = text;
    }

    /// <summary>
    /// progress runs from 0 (empty) to 1 (full).
    /// </summary>
    public void setProgress(float progress)
    {
        Bar.fillAmount = progress;
    }
}
