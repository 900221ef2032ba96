using UnityEngine;

/// <summary>
/// Turns presses and releases into swipes, turns a second press within the delay into a power-up,
/// and runs the resume countdown.
/// </summary>
public class SwipeControl : MonoBehaviour 
{
	// Singleton Instance
	public static SwipeControl instance;
	
	// Fast swipes should be fast and short. It's the primary identifier between a swipe and a drag
	public float maxTimeToConsiderSwipe = 1.0f;	
	
	// As an alternative to time, we may check for a minimum swipe distance
	public float minDistanceToConsiderSwipe = 0.5f;
	[HideInInspector]
	internal bool fromSaveMe;
	// Time/Position variables
	private float touchStartingTime;
	private float touchEndingTime;
	[HideInInspector]
	internal Vector2 touchStartingPos;
	[HideInInspector]
	internal Vector2 touchEndingPos;
	private bool one_click = false; //this is true if its the first click
	private bool timer_running;
	private float timer_for_double_click;
	float delay = 0.2f; //this is a constant delay for the second click...

	int counter = 3;// timer count value 
	[HideInInspector]
	internal bool startCount;
	bool isCounting = false;
	// Use this for initialization
	void Start () 
	{
		// Making this an Instance
		if(instance == null)
			instance = this;
	}

	/// <summary>
	/// Runs once a second from InvokeRepeating. Starting at 3, the ticks at 0, 1 and 2 s show 3, 2
	/// and 1, and the tick at 3 s resumes play and cancels itself.
	/// </summary>
	void Counting()
	{
		if (counter == 0)
		{
			GamePlayGUI.instance.resumeCounter.text = string.Empty;
			
			Time.timeScale = 1.0f;
			isCounting = false;
			Game.gameState = Game.GameState.Playing;

			PlayerAnimationController.instance.GetComponent<Animation>().enabled = true;
			
			if (!PlayerPowerManager.instance.inPowerUpMode)
			{
				PlayerAnimationController.instance.Invoke("PlayRunAnimation", 0.3f);
			}

			// Reset so the next countdown starts from 3 again.
			counter = 3;

			CancelInvoke("Counting");
		}
		else
		{
			GamePlayGUI.instance.resumeCounter.text = counter.ToString();
			counter--;
		}
	}
	void Update()
	{
		// Set from outside to start the countdown. The frame's input is skipped, and isCounting
		// blocks taps until play resumes.
		if(startCount)
		{
			startCount = false;
			isCounting = true;
			InvokeRepeating("Counting", 0, 1);
			return;
		}
		// A first press records the swipe start. A second press before the 0.2 s window closes
		// counts as a double tap.
		if (Input.GetMouseButtonDown(0) && !isCounting) //this is the first click
		{
			if (!one_click) //check if its the first click..
			{
				one_click = true; //if it is then it is not more the first click by now so change it to handle the next click
				timer_for_double_click = Time.time; // remember the current time for delay calculation
				OnSwipeStart();
			
	
			}
			else //if its the second click..
			{
				one_click = false; //forget about it >> we are in the second click
				// A double tap spends power only when the coin bar is full, then empties the bar
				// and clears its blink flags.
				if (GamePlayGUI.instance.coinFillBar.fillAmount >= 1)
				{
					print("RandomPowerUpGenerated");

					GamePlayGUI.instance.currentFillBarCount = 0;
					GamePlayGUI.instance.coinFillBar.fillAmount = 0;
					GamePlayGUI.instance.imageBlink = false;
					GamePlayGUI.instance.check = false;

					// The integer Range excludes its upper bound, so this picks 0 to 4. Case 0
					// gives a coin doubler instead of a magnet while the jetpack is on.
					switch(Random.Range(0, 5))
					{
						case 0:
							if (!PlayerPowerManager.instance.isJetpackEnabled)
							{
								PlayerPowerManager.instance.EnableMagnet();
							}
							else
							{
								PlayerPowerManager.instance.EnableCoinDoubler();
							}
						break;
						case 1:
							PlayerPowerManager.instance.EnableJetPack();
						break;
						case 2:
							PlayerPowerManager.instance.EnableShield();
						break;
						case 3:
							PlayerPowerManager.instance.EnableCoinDoubler();
						break;
						case 4:
							PlayerPowerManager.instance.Enable2xMultiplier();
						break;
					}
				}
				

			}


		}
		else if (Input.GetMouseButtonUp(0) && !isCounting)
		{
			OnSwipeEnd();
		}

		if (one_click && (Time.time - timer_for_double_click) > delay) //if its the first click and the dealy has passed forget about it..
		{
			one_click = false;
		}
	}
	// Down
	void OnSwipeStart()
	{
		if(Game.gameState != Game.GameState.Playing)
			return;

		touchStartingTime = Time.time;
		touchStartingPos = Input.mousePosition;
	}
	
	// Up
	void OnSwipeEnd()
	{
		// One release is swallowed after the save-me flow, so that tap is not read as a swipe.
		if (fromSaveMe )
		{
			fromSaveMe = false;
			return;
		}
		if(Game.gameState != Game.GameState.Playing)
			return;

		touchEndingPos = Input.mousePosition;
		touchEndingTime = Time.time;

		// Moves under 20 pixels are treated as taps, not swipes.
		if(Vector2.Distance(touchStartingPos, touchEndingPos) < 20)
			return;
		
		float swipeTime = touchEndingTime - touchStartingTime;
		Vector2 swipeVector = touchEndingPos - touchStartingPos;

		// Vector2.Angle is unsigned, measured from left: 0 is left, 90 is vertical, 180 is right.
		// The y comparison below picks up or down.
		float angle = Vector2.Angle(swipeVector, -Vector2.right);

		if(touchEndingPos.y > touchStartingPos.y)
		{
			if(angle >= 0 && angle < 45)
				Swiped(SwipeDirection.Left);
			else if(angle >= 45 && angle < 135)
				Swiped(SwipeDirection.Up);
			else if(angle >= 135 && angle <= 180)
				Swiped(SwipeDirection.Right);
			else
				Debug.LogError(angle);
		}
		else
		{
			if(angle >= 0 && angle < 45)
				Swiped(SwipeDirection.Left);
			else if(angle >= 45 && angle < 135)
				Swiped(SwipeDirection.Down);
			else if(angle >= 135 && angle <= 180)
				Swiped(SwipeDirection.Right);
			else
				Debug.LogError(angle);
		}
	}

	// Swiped
	void Swiped(SwipeDirection swipedDirection)
	{
		// Every swipe also counts toward the jump, slide or swipe missions when those are
		// included.
		print(swipedDirection);
		switch(swipedDirection)
		{
			case SwipeDirection.Up:
				if (MissionPanel.instance.isJumpsIncluded)
				{
					MissionPanel.instance.UpdateMissionJumpsCollected(1);
				}
				PlayerScript.instance.UpSwiped();
			break;
			case SwipeDirection.Right:
				if (MissionPanel.instance.isSwipeRightIncluded)
				{
					MissionPanel.instance.UpdateMissionSwipeRightCollected(1);
				}
				PlayerScript.instance.RightSwiped();
				break;
			case SwipeDirection.Left:
				if (MissionPanel.instance.isSwipeLeftIncluded)
				{
					MissionPanel.instance.UpdateMissionSwipeLeftCollected(1);
				}
				PlayerScript.instance.LeftSwiped();
				break;
			case SwipeDirection.Down:
				if (MissionPanel.instance.isSlidesIncluded)
				{
					MissionPanel.instance.UpdateMissionSlidesCollected(1);
				}
				PlayerScript.instance.DownSwiped();
			break;
		}
	}
}
