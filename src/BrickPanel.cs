using PRILARIX;

/// <summary>
/// The node that laid-out bricks are parented to.
/// </summary>
public class BrickPanel : Node
{
}
