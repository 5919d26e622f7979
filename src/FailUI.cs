/*
 * The screen of a lost round: Show plays the fail sound, and both buttons play the click sound,
 * then restart the level or return to level selection through GameManager.
 */
using UnityEngine;

public class FailUI : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
        SoundManager.Instance.PlaySound(SoundManager.Instance.failSound);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void OnRestartBtnClick()
    {
        UIManager.Instance.PlayBtnClickSound();
        GameManager.Instance.OnRestart();
    }

    public void OnSelectBtnClick()
    {
        UIManager.Instance.PlayBtnClickSound();
        GameManager.Instance.OnSelect();
    }
}
