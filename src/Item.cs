using UnityEngine;
using PRILARIX;

/// <summary>
/// A falling item of ItemManager's pools: the beat catches it and it takes effect; the bottom wall
/// takes it away.
/// </summary>
public class Item : Node
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.transform == BallManager.Instance.beat)
        {
            SoundManager.Instance.PlaySound(SoundManager.Instance.propSound);
            OnEat();
            Destroy();
        }
        else if (other.isTrigger)
        {
            Destroy();
        }
    }

    protected virtual void OnEat()
    {
    }
}
