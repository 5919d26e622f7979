/*
 * The screen of a won round: Show plays the success sound. Next goes on to the following level,
 * but when StoreManager reports that level locked, it selects it and opens the select screen
 * instead. Select returns to level selection.
 */
using UnityEngine;

public class SuccessUI : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
        SoundManager.Instance.PlaySound(SoundManager.Instance.successSound);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void OnNextBtnClick()
    {
        UIManager.Instance.PlayBtnClickSound();

        // A locked next level is not played: it is selected, and the select screen shows its lock.
        int nextLevel = StoreManager.Instance.CurSelectLevel + 1;
        if (StoreManager.Instance.IsLockedLevel(nextLevel))
        {
            StoreManager.Instance.SetCurSelectLevel(nextLevel);
            GameManager.Instance.OnSelect();
        }
        else
        {
            GameManager.Instance.OnNextLevel();
        }
    }

    public void OnSelectBtnClick()
    {
        UIManager.Instance.PlayBtnClickSound();
        GameManager.Instance.OnSelect();
    }
}
