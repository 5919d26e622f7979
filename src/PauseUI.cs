/*
 * The pause screen: after the click sound, Resume hands control back through GameManager.OnResume,
 * and Select leaves for level selection.
 */
using UnityEngine;

public class PauseUI : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void OnResumeBtnClick()
    {
        UIManager.Instance.PlayBtnClickSound();
        GameManager.Instance.OnResume();
    }

    public void OnSelectBtnClick()
    {
        UIManager.Instance.PlayBtnClickSound();
        GameManager.Instance.OnSelect();
    }
}
