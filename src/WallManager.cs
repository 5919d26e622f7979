/*
 * Places four box-collider walls around the play area once, at Start, and adds a BoxCollider2D to
 * any wall that lacks one. Wall length comes from the top-right screen corner in world space,
 * scaled by 2.5. The inner faces are fixed at x = ±351, y = 420 and y = -542.
 */
using UnityEngine;

public class WallManager : MonoBehaviour
{
    [Header("wall objects")]
    public Transform upWall;
    public Transform downWall;
    public Transform leftWall;
    public Transform rightWall;

    // Start is called before the first frame update
    void Start()
    {
        ResetWall();
    }

    private void ResetWall()
    {
        // p is the top-right screen corner in world units; if p.x is 360, the top and bottom walls
        // are 900 long.
        Vector2 p = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height));

        var upebc = upWall.gameObject.GetComponent<BoxCollider2D>();
        if (upebc == null)
        {
            upebc = upWall.gameObject.AddComponent<BoxCollider2D>();
        }
        upebc.size = new Vector2(p.x * 2.5f, 100.0f);
        // The wall centre sits half its height above 420, at y = 470, so its lower face is at y =
        // 420.
        upWall.position = new Vector2(0.0f, 420.0f + upebc.size.y * 0.5f);

        var downebc = downWall.gameObject.GetComponent<BoxCollider2D>();
        if (downebc == null)
        {
            downebc = downWall.gameObject.AddComponent<BoxCollider2D>();
        }
        // The bottom wall is a trigger, so objects enter it instead of bouncing off. Its centre is
        // at -432 - 50 - 110 = -592, which puts its top face at -542.
        downebc.isTrigger = true;
        downebc.size = new Vector2(p.x * 2.5f, 100.0f);
        downWall.position = new Vector2(0.0f, -432.0f - downebc.size.y * 0.5f - 110.0f);

        var leftebc = leftWall.gameObject.GetComponent<BoxCollider2D>();
        if (leftebc == null)
        {
            leftebc = leftWall.gameObject.AddComponent<BoxCollider2D>();
        }
        leftebc.size = new Vector2(100.0f, p.y * 2.5f);
        // The centre is at -401, so the inner face is at x = -351; the right wall mirrors this at
        // +351.
        leftWall.position = new Vector2(-351.0f - leftebc.size.x * 0.5f, 0.0f);

        var rightebc = rightWall.gameObject.GetComponent<BoxCollider2D>();
        if (rightebc == null)
        {
            rightebc = rightWall.gameObject.AddComponent<BoxCollider2D>();
        }
        rightebc.size = new Vector2(100.0f, p.y * 2.5f);
        rightWall.position = new Vector2(351.0f + rightebc.size.x * 0.5f, 0.0f);
    }
}
