using UnityEngine;

/// <summary>
/// Shown when a locked level is started: try it after a reward video, or unlock every level.
/// </summary>
public class UnlockTipUI : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void OnTryBtnClick()
    {
        UIManager.Instance.PlayBtnClickSound();
        SDKManager.Instance.U2M_ShowAdReward(SDKManager.MODE_TRYPLAY);
    }

    public void OnUnlockBtnClick()
    {
        UIManager.Instance.PlayBtnClickSound();
        SDKManager.Instance.U2M_BuyProduct(PurchaseManager.Instance.unlockPurchaseName);
    }

    public void OnCloseBtnClick()
    {
        UIManager.Instance.PlayBtnClickSound();
        UIManager.Instance.HideUnlockTipUI();
    }
}
