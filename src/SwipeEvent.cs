using UnityEngine;

public class SwipeEvent : MonoBehaviour {
	
	float startTime;                            // time of touch
	Vector2 startPos;                           // coordinates of touch
	bool couldBeSwipe;                          // Determines direction
	
	float comfortZone = 70f;                    // Max horizontal movement allowed while the finger is moving
	float minSwipeDist = 50f;                   // Minimum pixel for request: The swipe has to be at least this length.
	float maxSwipeTime = 0.5f;	
                           // Essentially defines the maximum time that can be spent by the finger to swipe as soon as it touches the scree.
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame

	void Update () {				// Registering swipe event and responding
        // Check for valid swipe here, works like this:
        // [1] begins when the finger touches the screen
        // [2] the finger moves
        // [3] ends when the finger is lifted
        // Then: [1] logs the time of the TouchBegan phase, [2] checks for the horizontal movement, [3] checks for valid swipe length and time
        // Important region [1]: Handeled by TouchBegan
        // Important region [2]: Handeled by Moved and Stationary
        // Important region [3]: Handeled by TouchEnded
        //
        // The swipe only gets recognized once the user lifted his finger after his (at least) fast swipe

        if (Input.touchCount > 0)
           {
              // Only the first touch is read. A Canceled phase leaves the state as it is until the
              // next Began.
              Touch touch = Input.touches[0];                 // Process first touch

              switch (touch.phase)
              {
                  case TouchPhase.Began:                      // Touch began
						
						// Every new touch starts as a swipe candidate, with its position and time
						// recorded.
						couldBeSwipe = true;
                        startPos = touch.position;
                        startTime = Time.time;
                        break;

                  case TouchPhase.Moved:						// Touch move (with finger substanstially changing position, otherwise stationary)
                        // Only horizontal drift beyond comfortZone cancels a candidate; vertical
                        // movement never does.
                        if (Mathf.Abs(touch.position.x - startPos.x) > comfortZone) couldBeSwipe = false;
                        break;
						
                  case TouchPhase.Stationary:					// Touch move (with finger unchanged, basically it just stays there (not exactly, but close enough)) 
                        // A single frame with the finger held still cancels the swipe, even in the
                        // middle of a quick gesture.
                        couldBeSwipe = false;
                        break;

                  case TouchPhase.Ended:						// Touch gets lifted 
                        float swipeTime = Time.time - startTime;
                        // This is the straight-line distance in pixels. Example: a start of (0,0)
                        // and an end of (30,40) gives 50, so diagonal moves count in full.
                        float swipeDist = (touch.position - startPos).magnitude;               // [3]: Check for valid time and length/distance

                        // A swipe must be faster than maxSwipeTime and longer than minSwipeDist.
                        // Mathf.Sign returns 1 for zero, so a purely vertical swipe reads as
                        // rightward.
                        if (couldBeSwipe && (swipeTime < maxSwipeTime) && (swipeDist > minSwipeDist))
                        {
                              	// It's a swipe
                               float swipeDirection = Mathf.Sign(touch.position.x - startPos.x);
                       }
                       break;
               }
        }
	}
}
