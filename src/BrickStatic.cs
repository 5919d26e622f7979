using PRILARIX;

/// <summary>
/// A static brick (colour 64) of BrickManager's wall pool: balls bounce off it, and it never breaks.
/// </summary>
public class BrickStatic : Node
{
}
