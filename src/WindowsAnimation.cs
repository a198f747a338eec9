using UnityEngine;

/// <summary>
/// Shows and hides a window by activating its object.
/// </summary>
public class WindowsAnimation : MonoBehaviour
{
    public void OpenWindow()
    {
        gameObject.SetActive(true);
    }

    public void CloseWindow()
    {
        gameObject.SetActive(false);
    }
}
