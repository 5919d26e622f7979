/// <summary>
/// Splits three more balls from each ball in play.
/// </summary>
public class ItemBallSplit : Item
{
    protected override void OnEat()
    {
        BallManager.Instance.EatItemBallSplit();
    }
}
