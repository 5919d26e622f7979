using UnityEngine;

/// <summary>
/// The screen of a round: one image per life, and the pause button. While playing, the beat
/// follows the pointer and a tap launches a ball when none is in play.
/// </summary>
public class GameUI : MonoBehaviour
{
    [Header("game ui component")]
    public GameObject[] lifeImgs;

    // Update is called once per frame
    void Update()
    {
        UpdateLifeImg();

        if (GameManager.Instance.GameState != Game_State.GAME_ST_PLAYING || GameManager.Instance.IsOver)
        {
            return;
        }

        Transform beat = BallManager.Instance.beat;
        if (Input.GetMouseButton(0))
        {
            float x = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
            beat.position = new Vector3(x, beat.position.y, beat.position.z);
        }

        if (Input.GetMouseButtonUp(0) && BallManager.Instance.ballPool.Count() == 0)
        {
            Ball ball = (Ball)BallManager.Instance.ballPool.Create();
            ball.SetPosition(beat.position.x, -414, -50);
            ball.SetVelocity(0, GameManager.Instance.ballVelocity);
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void UpdateLifeImg()
    {
        for (int i = 0; i < lifeImgs.Length; i++)
        {
            lifeImgs[i].SetActive(i < StoreManager.Instance.CurLife);
        }
    }

    public void OnPauseBtnClick()
    {
        UIManager.Instance.PlayBtnClickSound();
        GameManager.Instance.OnPause();
    }
}
