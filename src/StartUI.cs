/*
 * Runs the home screen. Every frame it syncs the sound toggle pair, the remove-ads button, the
 * more-games button and the red point with SoundManager and SDKManager state. Button handlers
 * forward to GameManager, SoundManager and SDKManager. Start, remove ads and restore do nothing
 * until LevelFileManager reports that the level files have loaded.
 */
using UnityEngine;

public class StartUI : MonoBehaviour
{
    [Header("start ui component")]
    public GameObject soundOnBtn;
    public GameObject soundOffBtn;
    public GameObject removeAdsBtn;
    public GameObject moreGameBtn;
    public GameObject redPoint;
    public GameObject restoreBtn;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Exactly one of the two sound buttons is active after each frame, so the pair acts as a
        // single toggle.
        if (SoundManager.Instance.IsSoundOn())
        {
            if (soundOnBtn)
            {
                soundOnBtn.SetActive(true);
            }

            if (soundOffBtn)
            {
                soundOffBtn.SetActive(false);
            }
        }
        else
        {
            if (soundOnBtn)
            {
                soundOnBtn.SetActive(false);
            }

            if (soundOffBtn)
            {
                soundOffBtn.SetActive(true);
            }
        }

        // This class only ever hides the remove-ads button; nothing here shows it again.
        if (SDKManager.Instance.IsNoAD())
        {
            if (removeAdsBtn)
            {
                removeAdsBtn.SetActive(false);
            }
        }

        if (moreGameBtn)
        {
            moreGameBtn.SetActive(SDKManager.Instance.IsHasMoreGame);
        }

        if (redPoint)
        {
            redPoint.SetActive(SDKManager.Instance.IsShowRedPoint);
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
        Layout();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void OnStartBtnClick()
    {
        // Start needs both the level files and the pre-created balls; otherwise the click is
        // dropped with no sound.
        if (!LevelFileManager.GetInstance().levelLoadComplete)
        {
            return;
        }

        if (!BallManager.Instance.IsPreCreateBallComplete)
        {
            return;
        }

        UIManager.Instance.PlayBtnClickSound();
        GameManager.Instance.OnSelect();
    }

    public void OnRemoveAdsBtnClick()
    {
        if (!LevelFileManager.GetInstance().levelLoadComplete)
        {
            return;
        }

        // The product to buy is the name held by PurchaseManager.
        UIManager.Instance.PlayBtnClickSound();
        // 去广告
        SDKManager.Instance.U2M_BuyProduct(PurchaseManager.Instance.purchaseName);
    }

    public void OnSoundOnBtnClick()
    {
        UIManager.Instance.PlayBtnClickSound();
        // Tapping the "on" button turns sound off, and the "off" button turns it on.
        SoundManager.Instance.SetSoundState(SoundManager.SOUND_OFF);
    }

    public void OnSoundOffBtnClick()
    {
        UIManager.Instance.PlayBtnClickSound();
        SoundManager.Instance.SetSoundState(SoundManager.SOUND_ON);
    }

    public void OnRestoreBtnClick()
    {
        if (!LevelFileManager.GetInstance().levelLoadComplete)
        {
            return;
        }

        UIManager.Instance.PlayBtnClickSound();

        // 恢复购买
        SDKManager.Instance.U2M_Restore();
    }

    public void OnMoreGameBtnClick()
    {
        UIManager.Instance.PlayBtnClickSound();
        // 更多游戏
        SDKManager.Instance.U2M_MoreGame();
    }

    public void Layout()
    {
        // Layout runs on every Show and hides the restore button; Update never touches it, so it
        // stays hidden.
        restoreBtn.SetActive(false);
    }
}
