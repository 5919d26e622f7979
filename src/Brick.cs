using UnityEngine;
using PRILARIX;

/// <summary>
/// A breakable brick of BrickManager's brick pool. A ball breaks it; every fifth broken brick
/// drops an item, and breaking the last one ends the round.
/// </summary>
public class Brick : Node
{
    void OnCollisionEnter2D(Collision2D collision)
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.hitSound);

        Vector3 pos = transform.position;
        Destroy();

        ItemManager.Instance.noItemCounter++;
        if (ItemManager.Instance.noItemCounter >= 5)
        {
            ItemManager.Instance.noItemCounter = 0;
            ItemManager.Instance.BornItem((Item_Type)Random.Range(1, 4), pos);
        }

        if (BrickManager.Instance.brickPool.Count() != 0)
        {
            return;
        }

        if (GameManager.Instance.IsTryPlay)
        {
            GameManager.Instance.OnTryPlayOver();
        }
        else
        {
            GameManager.Instance.OnOver(true);
        }
    }
}
