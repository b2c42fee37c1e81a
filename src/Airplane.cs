/*
 * Moves an obstacle between origin and goal in one of three path modes, turns and mirrors it to
 * face its travel, and splats a Pet that touches it. Update does nothing until canMove is true. It
 * then waits delayTime through Countdown before moving, and Triggered can switch movement on at
 * runtime. PingPong derives position from Time.time, while Loop and Once advance lerpValue by
 * speed each frame.
 */
using UnityEngine;
using System.Collections;

public class Airplane : Obstacle 
{
    public static AudioClip endSound, airplaneMusic;
    public static AnimationClip airplaneAnimationClip;
    
    public enum PathType
    {
        PingPong,
        Loop,
        Once
    }
    
    public bool setOrigin;
    
    public Vector3 origin;
    public Vector3 goal;
    private float rotation;
    public float speed;
    public float distanceThreshold;
    public bool canMove = true;
    private bool delayMove = true;
    private Vector2 velocity;
    public float maxGoal;
    public float delayTime;
    public PathType currentPathType;
    public float fps;
    private float lerpValue;
    
    void Start() 
    {    
        // Otherwise origin keeps its inspector value; in the PaperPets game type the starting
        // position always becomes the origin.
        if (setOrigin || GameTypes.currentGameType == GameTypes.GameType.PaperPets)
        {
            origin = transform.position;
        }
    }
    
	void Update() 
    {
        // Movement needs both canMove and a finished countdown. Until the countdown ends, the else
        // branch starts another Countdown every frame, and the first one to finish clears
        // delayMove.
        if (!delayMove && canMove)
        {
            previousPos = transform.position;
            if (currentPathType == PathType.PingPong)
            {
                // PingPong bounces its argument between 0 and 1, so with speed 0.5 each leg from
                // origin to goal takes 2 seconds.
                transform.position = Vector3.Lerp(origin, goal, Mathf.PingPong(Time.time * speed, 1.0f));
                // A growing distance from origin means the plane is heading toward goal, and that
                // picks the facing passed to Look.
                if (Vector3.Distance(transform.position, origin) > Vector3.Distance(previousPos, origin))
                {
                    Look(origin, goal);
                }
                else
                {
                    Look(goal, origin);
                }
            }
            else if (currentPathType == PathType.Loop)
            {
                // The position uses the value from before this frame's step. Past 1 the value
                // resets to 0, so the plane jumps back to origin.
                transform.position = Vector3.Lerp(origin, goal, lerpValue);
                lerpValue += Time.deltaTime * speed;
                if (lerpValue > 1)
                {
                    lerpValue = 0;
                }
                currentGoal = goal;
            }
            else if (currentPathType == PathType.Once)
            {
                transform.position = Vector3.Lerp(origin, goal, lerpValue);
                lerpValue += Time.deltaTime * speed;
                // Once progress passes 1, OnDestroy is called; Vector3.Lerp clamps t, so any later
                // frame keeps the plane at goal.
                if (lerpValue > 1)
                {
                    OnDestroy();
                }
                currentGoal = goal;
            }
            
            // Banking plays only for paths whose x span is larger than distanceThreshold.
            if (!(Mathf.Abs(origin.x - goal.x) <= distanceThreshold))
            {
                boneAnimation.Play("flying_banking");
            }
            // Moving left keeps normal scale; moving right, or not moving in x, mirrors the y
            // axis.
            if (previousPos.x > transform.position.x)
            {
                transform.localScale = new Vector3(1, 1, 1);
            }
            else
            {
                transform.localScale = new Vector3(1, -1, 1);
            }
        }
        else if (canMove)
        {                       
            StartCoroutine(Countdown(delayTime));
        }
	}
    
    void OnCollisionEnter(Collision col)
    {
        // The first contact normal is moved into local space and rounded, so (0.2, -0.9, 0.1)
        // becomes (0, -1, 0) and is logged as Down.
        ContactPoint contact = col.contacts[0];
        Vector3 hit = contact.normal;
        Vector3 localNormal = this.transform.InverseTransformDirection (hit);
        Vector3 roundedNormal = RoundVector3(localNormal);
        ReturnSide(roundedNormal);
        
        if (col.gameObject.GetComponent("Pet") != null)
        {            
            tempPet = (Pet)col.gameObject.GetComponent("Pet");
            tempPet.currentState = Pet.CurrentState.Splat;
            tempPet.velocity = 0;
        }
    }
    
    Vector3 RoundVector3(Vector3 vector)
    {
        float x = Mathf.Round(vector.x);
        float y = Mathf.Round(vector.y);
        float z = Mathf.Round(vector.z);
        
        return new Vector3 (x,y,z);
    }
    
    /// <summary>
    /// A normal that rounds to no single axis, such as (1, 1, 0), leaves the string empty.
    /// </summary>
    void ReturnSide (Vector3 side)
    {
        string sideString = string.Empty;
        if (side == Vector3.down)
        {
            sideString = "Down";
        }
        else if (side == Vector3.up)
        {
            sideString = "Up";
        }
        else if (side == Vector3.back)
        {
            sideString = "Back";
        }
        else if (side == Vector3.forward)
        {
            sideString = "Forward";
        }
        else if (side == Vector3.left)
        {
            sideString = "Left";
        }
        else if (side == Vector3.right)
        {
            sideString = "Right";
        }        
        
        Debug.Log (sideString + " was hit.");       
    }
    
    IEnumerator Countdown(float _delayTime)
    {
        yield return new WaitForSeconds(_delayTime);
        delayMove = false;
    }
    
    void Look(Vector3 _goal)
    {
        float lookX = transform.position.x - _goal.x;
        float lookY = transform.position.y - _goal.y;
    }
    
    /// <summary>
    /// The angle of origin minus goal becomes a z rotation: origin (0,0) and goal (10,0) give
    /// atan2(0, -10), which is 180 degrees.
    /// </summary>
    void Look (Vector3 _origin, Vector3 _goal)
    {
        float lookX = _origin.x - _goal.x;
        float lookY = _origin.y - _goal.y;
        transform.rotation = Quaternion.Euler(Mathf.Atan2(lookY, lookX) * Mathf.Rad2Deg * Vector3.forward);  
    }
    
    Pet tempPet;
    Vector3 previousPos;
    Vector3 currentGoal;
    
    public void Triggered ()
    {
        canMove = true;
    }
}
