using UnityEngine;
using PRILARIX;

/// <summary>
/// A ball of BallManager's pool. Losing the last ball in play costs a life; at 0 lives the round
/// ends.
/// </summary>
public class Ball : Node
{
    // The bottom wall is the only trigger a ball can enter: bodies never meet bodies.
    void OnTriggerEnter2D(Collider2D other)
    {
        Destroy();

        if (BallManager.Instance.ballPool.Count() != 0)
        {
            return;
        }

        StoreManager.Instance.SubCurLife();
        if (StoreManager.Instance.CurLife > 0)
        {
            return;
        }

        if (GameManager.Instance.IsTryPlay)
        {
            GameManager.Instance.OnTryPlayOver();
        }
        else
        {
            GameManager.Instance.OnOver(false);
        }
    }
}
