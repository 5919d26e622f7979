/*
 * Keeps the game's balls and the beat transform in step with the game state. At start it fills the
 * ball pool over several frames. It then reacts to GameManager's state broadcasts: menu, select
 * and game over clear the pool and hide the beat, while entering play places and shows the beat
 * and sets the life count in StoreManager. During play, the two EatItem methods add extra balls
 * from the same pool, bounded by the 200-ball figure the warm-up also uses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PRILARIX;

public class BallManager : MonoBehaviour
{
	[Header("ball pool")]
	public Pool ballPool;

	[Header("ball beat")]
	public Transform beat;

	[Header("item ball angle")]
	public float itemBallangle;

	/// <summary>
	/// Set only after PreCreateBall finishes; other code reads it through IsPreCreateBallComplete.
	/// </summary>
	bool isPreCreateBallComplete;
	public bool IsPreCreateBallComplete{
		get{
			return isPreCreateBallComplete;
		}
	}

	//单例
	public static BallManager Instance { get; private set; }
	void Awake()
	{
		// A second copy destroys its own GameObject, so the first instance stays the only one and
		// survives scene loads.
		if (Instance != null)
		{
			Destroy(gameObject);
		}
		else
		{
			Instance = this;
			DontDestroyOnLoad(this);
		}
	}

	void OnEnable()
    {
        GameManager.OnGameStateChanged += OnGameStateChanged;
    }

    void OnDisable()
    {
        GameManager.OnGameStateChanged -= OnGameStateChanged;
    }

    public void OnGameStateChanged(Game_State oldState, Game_State newState)
    {
        if (newState == Game_State.GAME_ST_MENU)
        {
            OnMenu();
        }
        else if(newState == Game_State.GAME_ST_SELECT)
        {
        	OnSelect();
        }
        else if (newState == Game_State.GAME_ST_PLAYING && oldState != Game_State.GAME_ST_PAUSE)
        {
            // Resuming from pause also reaches PLAYING but skips this branch, so lives and the
            // beat position are kept.
            OnStart();
        }
        else if (newState == Game_State.GAME_ST_SUCCESS || newState == Game_State.GAME_ST_FAILED)
        {
        	OnOver();
        }
    }

    // Use this for initialization
    void Start()
	{
		StartCoroutine("PreCreateBall");
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}

	public IEnumerator PreCreateBall()
	{
		// Creates 200 balls parked at x 10000, yielding after i = 5, 10, …, 195. The first frame
		// makes six balls and each later frame five, spread over 40 frames. The pool is then
		// cleared and the flag raised.
		int num = 200;
		for(int i = 0; i < num; ++i)
		{
			Ball ball = (Ball)ballPool.Create();
			ball.SetPosition(10000, 0);
			if(i != 0 && i % 5 == 0)
			{
				yield return null;
			}
		}

		ballPool.Clear();

		isPreCreateBallComplete = true;
	}

	public void OnMenu()
    {
    	Reset();
    }

    public void OnSelect()
    {
    	Reset();
    }

    public void OnStart()
    {
    	// The beat is moved to its start point (0, -432) and shown only when it is hidden, so a
    	// restart while it is visible leaves it where it is.
    	if (beat && !beat.gameObject.activeSelf)
        {
            beat.position = new Vector3(0, -432, -5.0f);
            beat.gameObject.SetActive(true);
        }

        // GameManager sets IsTryPlay before the PLAYING broadcast, so this reads the current run's
        // mode: one life in try play, three otherwise.
        if (GameManager.Instance.IsTryPlay)
        {
            StoreManager.Instance.SetCurLife(1);
        }
        else
        {
            StoreManager.Instance.SetCurLife(3);
        }
    }

    public void OnRestart()
    {
        OnStart();
    }

    public void OnTryPlay()
    {

    }

    public void OnTryPlayOver()
    {
        OnOver();
    }

    public void OnOver()
    {
    	Reset();
    }

    public void Reset()
    {
        // Clearing the pool and hiding the beat at (0, -432) restores the layout that OnStart
        // expects.
        ballPool.Clear();

        beat.position = new Vector3(0, -432, -5.0f);
        beat.gameObject.SetActive(false);
    }

    public void EatItemBallSplit()
    {
        // Nothing happens with no balls, at 200 or more, or outside PLAYING.
        if (ballPool.Count() == 0
            || ballPool.Count() >= 200
            || GameManager.Instance.GameState != Game_State.GAME_ST_PLAYING)
        {
            return;
        }

        List<Node> elements = ballPool.GetElements();
        // The count is taken once, so balls created in this loop are not split again in the same
        // call.
        int count = ballPool.Count();
        for(int i = 0; i < count; ++i)
        {
            // The limit is checked before each group of three, so the pool can end at up to 202
            // balls.
            if(ballPool.Count() >= 200)
            {
                break;
            }

            // Each existing ball yields three new ones at its position, heading at its angle +60°,
            // −60° and −120°, all at ballVelocity. For example, a ball heading 90° gives 150°, 30°
            // and −30°.
            float angle = Math.Atan2(elements[i].GetVelocityY(), elements[i].GetVelocityX());
            float angle1 = angle + Math.Deg2Rad(60);
            float angle2 = angle - Math.Deg2Rad(60);
            float angle3 = angle - Math.Deg2Rad(120);
            Vector3 ballPos = elements[i].GetPosition();

            Ball ball = (Ball)ballPool.Create();
            ball.SetPosition(ballPos);
            ball.SetVelocity(GameManager.Instance.ballVelocity * Math.Cos(angle1), 
                            GameManager.Instance.ballVelocity * Math.Sin(angle1));

            Ball ball1 = (Ball)ballPool.Create();
            ball1.SetPosition(ballPos);
            ball1.SetVelocity(GameManager.Instance.ballVelocity * Math.Cos(angle2), 
                            GameManager.Instance.ballVelocity * Math.Sin(angle2));

            Ball ball2 = (Ball)ballPool.Create();
            ball2.SetPosition(ballPos);
            ball2.SetVelocity(GameManager.Instance.ballVelocity * Math.Cos(angle3), 
                            GameManager.Instance.ballVelocity * Math.Sin(angle3));
        }
    }

    public void EatItemBallShoot()
    {
        if (ballPool.Count() == 0
            || ballPool.Count() >= 200
            || GameManager.Instance.GameState != Game_State.GAME_ST_PLAYING)
        {
            return;
        }

        // All three balls start at the beat's x, y −414, z −50, whatever the positions of the
        // existing balls.
        float beatX = beat.position.x;

        // Angles are 90+a, 90−3a and 90−a degrees; with itemBallangle 10 that gives 100°, 60° and
        // 80°.
        float angle = Math.Deg2Rad(90 + itemBallangle);
        float angle1 = Math.Deg2Rad(90 - itemBallangle * 3);
        float angle2 = Math.Deg2Rad(90 - itemBallangle);

        Ball ball = (Ball)ballPool.Create();
        ball.SetPosition(beatX, -414, -50);
        ball.SetVelocity(GameManager.Instance.ballVelocity * Math.Cos(angle), 
                            GameManager.Instance.ballVelocity * Math.Sin(angle));

        Ball ball1 = (Ball)ballPool.Create();
        ball1.SetPosition(beatX, -414, -50);
        ball1.SetVelocity(GameManager.Instance.ballVelocity * Math.Cos(angle1), 
                            GameManager.Instance.ballVelocity * Math.Sin(angle1));

        Ball ball2 = (Ball)ballPool.Create();
        ball2.SetPosition(beatX, -414, -50);
        ball2.SetVelocity(GameManager.Instance.ballVelocity * Math.Cos(angle2), 
                            GameManager.Instance.ballVelocity * Math.Sin(angle2));
    }
}
