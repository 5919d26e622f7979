using UnityEngine;

/// <summary>
/// Shown while a purchase runs.
/// </summary>
public class WaitUI : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
