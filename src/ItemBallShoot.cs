/// <summary>
/// Shoots three balls from the beat.
/// </summary>
public class ItemBallShoot : Item
{
    protected override void OnEat()
    {
        BallManager.Instance.EatItemBallShoot();
    }
}
