using UnityEngine;

/// <summary>
/// On the player: walks it along the children of "WayPoints". startMoving starts a walk to the
/// next point (turning back at the path's end); on arrival it clears startMoving and
/// checkpoint.check and sets finished. balance puts the player back on the first point. With the
/// mobile joystick in standard missions the player walks himself and arrives within
/// arriveDistance.
/// </summary>
public class PointWalker : MonoBehaviour
{
    public static bool startMoving;
    public static bool finished;
    public static int waySize;
    public static bool balance;

    public float speed = 4f;
    public float arriveDistance = 1.5f;

    Transform[] points;
    int current;
    int step = 1;
    int target = -1;

    void Awake()
    {
        startMoving = false;
        finished = false;
        balance = false;
        Transform way = GameObject.Find("WayPoints").transform;
        points = new Transform[way.childCount];
        for (int i = 0; i < points.Length; i++)
        {
            points[i] = way.GetChild(i);
        }
        waySize = points.Length;
    }

    void Update()
    {
        if (balance)
        {
            balance = false;
            current = 0;
            step = 1;
            target = -1;
            transform.position = OnPlayerHeight(points[0].position);
            Arrive();
        }
        if (startMoving && target < 0)
        {
            if (points.Length < 2)
            {
                Arrive();
                return;
            }
            if (current + step < 0 || current + step >= points.Length)
            {
                step = -step;
            }
            target = current + step;
            finished = false;
        }
        if (target < 0)
        {
            return;
        }
        Vector3 goal = OnPlayerHeight(points[target].position);
        bool joystick = GameSettings._GameControlls == GameSettings.GameControlls.joystickMobile
            & GamePrefs._gameState == GamePrefs.GameState.StandardMission;
        if (!joystick)
        {
            transform.position = Vector3.MoveTowards(transform.position, goal, speed * Time.deltaTime);
        }
        if (Vector3.Distance(transform.position, goal) <= (joystick ? arriveDistance : 0.01f))
        {
            current = target;
            target = -1;
            Arrive();
        }
    }

    Vector3 OnPlayerHeight(Vector3 point)
    {
        return new Vector3(point.x, transform.position.y, point.z);
    }

    void Arrive()
    {
        startMoving = false;
        finished = true;
        checkpoint.check = false;
    }
}
