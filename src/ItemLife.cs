/// <summary>
/// One more life, up to five.
/// </summary>
public class ItemLife : Item
{
    protected override void OnEat()
    {
        StoreManager.Instance.AddCurLife(1);
    }
}
