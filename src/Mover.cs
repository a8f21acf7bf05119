/*
 * Moves this object at a fixed speed around a looping list of path points, pausing at each one.
 * FixedUpdate switches between two phases. While moving, it steps along a stored unit direction
 * until the object is within PathPointCompletionDistance of the current point. While waiting, it
 * counts down that point's StopDurations entry. setNextPath advances the index, wraps it to 0, and
 * recomputes the direction from the current position.
 */
using UnityEngine;

public class Mover : MonoBehaviour
{
    private const int MIN_PATH_POINTS = 2;

    public float MoveSpeed = 1f;
    public float PathPointCompletionDistance = 5f;
    public Transform[] PathPoints;
    public float[] StopDurations;

    private Transform target;
    private bool isMoving;
    private int currentPathPointIndex;
    private Vector3 direction;
    private float timeCounter;

    void Awake()
    {
        target = transform;
    }

    void Start()
    {
        isMoving = true;
        currentPathPointIndex = 0;

        if (PathPoints.Length < MIN_PATH_POINTS)
            Debug.LogError("You have not set a proper path point number");

        if (PathPoints.Length != StopDurations.Length)
            Debug.LogError("Your PathPoints do not math your StopDurations in quantity");

        direction = PathPoints[currentPathPointIndex].position - target.position;
        direction.Normalize();

        // A zero vector stays zero after Normalize, so an object starting on the first point skips
        // straight to the next one.
        if (direction.magnitude == 0)
            setNextPath();
    }

    void FixedUpdate()
    {
        if (isMoving)
        {
            target.position = target.position + direction * MoveSpeed * Time.fixedDeltaTime;

            if (Vector3.Distance(target.position, PathPoints[currentPathPointIndex].position) < PathPointCompletionDistance)
            {
                isMoving = false;
                // The wait is read before setNextPath, so it belongs to the point just reached.
                timeCounter = StopDurations[currentPathPointIndex];
                setNextPath();
            }
        }
        else
        {
            timeCounter -= Time.fixedDeltaTime;
            if (timeCounter <= 0)
            {
                isMoving = true;
            }
        }
    }
	
	void OnDestroy( )
	{
		// Children are detached so they outlive this object.
		transform.DetachChildren( );
	}

    void setNextPath()
    {
        currentPathPointIndex++;
        // With three points, index 2 moves to 3 and then wraps to 0, closing the loop.
        if (currentPathPointIndex > PathPoints.Length - 1)
            currentPathPointIndex = 0;

        direction = PathPoints[currentPathPointIndex].position - target.position;
        direction.Normalize();
    }
}
