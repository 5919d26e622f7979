/*
 * A message box: Show activates it and writes the message into tipText, which must already be
 * assigned. Close hides it through UIManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipUI : MonoBehaviour
{
    [Header("tip ui component")]
    public Text tipText;

    public void Show(string str)
    {
        gameObject.SetActive(true);
        tipText.text = str;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void OnCloseBtnClick()
    {
        UIManager.Instance.PlayBtnClickSound();
        UIManager.Instance.HideTipUI();
    }
}
