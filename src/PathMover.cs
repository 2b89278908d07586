/*
 * Moves its GameObject along a queue of 2D points at a constant speed, driven by an outside
 * caller. Each Set method clears the state, loads the points, snaps the object onto the first
 * point and fixes the speed. The speed is either given or worked out as path length over time.
 * DoUpdate then advances the object on each call, reports each stop it leaves through the point
 * callback, and fires the finish callback once the queue is empty. Z is kept; only x and y change.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One path stop: a position, plus a payload and an integer that are passed back through the point
/// callback.
/// </summary>
public struct PathPointData
{
    public Vector2 pathPoint;
    public Object pointData;
    public int userValue;
}

public class PathMover : MonoBehaviour
{
    List<Vector2>    pathPointList = new List<Vector2>(); 

    /// <summary>
    /// Remaining stops in order; index 0 is the next target and is removed as soon as it becomes
    /// current.
    /// </summary>
    List<PathPointData> pathPointDataList = new List<PathPointData>();
    public delegate void OnFinishedHandler(GameObject selfObj);
    public delegate void OnGetPointHandler(Vector2 pos, Object data, int userValue);

    public float         speed = 1f; 

    Vector2              curTargetPoint;
    /// <summary>
    /// Unit direction of the current segment, set when the segment starts.
    /// </summary>
    Vector2              curVectorSpeed;  
    /// <summary>
    /// Distance still to cover on the current segment; exactly 0 means the next stop must be
    /// fetched.
    /// </summary>
    float                curLeftDistance;
    bool                 hasFinished;

    Vector2              curPos;
    Vector3              curPosition;
    Object               curPathPointData;
    int                  curUserValue;

    OnFinishedHandler    finishHandler;
    OnGetPointHandler    getOnePointHandler;

    bool                 calledStartHandler;
    /// <summary>
    /// Seconds DoUpdate waits before moving; only the two-point setups set it.
    /// </summary>
    float                delay;

    void Awake()
    {
        Reset();
        // The mover stays idle until a Set method runs, so DoUpdate returns true at once.
        hasFinished = true;
    }

    void Reset()
    {
        curLeftDistance = 0;
        hasFinished = false;
        pathPointDataList.Clear();
        finishHandler = null;
        // Because this clears the point callback, SetGetOnePointHandler must be called after any
        // Set method, not before.
        getOnePointHandler = null;
        delay = 0;
        calledStartHandler = false;
    }

    public void SetGetOnePointHandler(OnGetPointHandler handler)
    {
        getOnePointHandler = handler;
    }

    public void SetPathPoint(List<Vector2> pathPoint, float time, OnFinishedHandler handler)
    {
        Reset();

        foreach (var point in pathPoint)
        {
            PathPointData data;
            data.pathPoint = point;
            data.pointData = null;
            data.userValue = 0;
            pathPointDataList.Add(data);
        }

        finishHandler = handler;

        curPosition = gameObject.transform.position;
        // An empty list throws here, so at least one point is required.
        curTargetPoint = pathPointDataList[0].pathPoint;
        curPathPointData = pathPointDataList[0].pointData;
        curUserValue = pathPointDataList[0].userValue;
        pathPointDataList.RemoveAt(0);

        curPosition.x = curTargetPoint.x;
        curPosition.y = curTargetPoint.y;
        gameObject.transform.position = curPosition;

        Vector2 startPos = new Vector2();
        startPos.x = curPosition.x;
        startPos.y = curPosition.y;

        float sumLen = 0;
        // The loop starts from the first point, which adds 0, so the sum is the polyline length.
        // For example, (0,0),(3,4),(3,10) gives 0+5+6=11, and time 2 gives speed 5.5.
        foreach (var point in pathPoint)
        {
            sumLen += (point - startPos).magnitude;
            startPos = point;
        }

        speed = sumLen / time;
        calledStartHandler = false;
    }

    public void SetPathPointBySpeed(List<PathPointData> pathPoint, float speedt, OnFinishedHandler handler)
    {
        Reset();

        foreach (var point in pathPoint)
        {
            pathPointDataList.Add(point);
        }

        finishHandler = handler;

        curPosition = gameObject.transform.position;

        curTargetPoint = pathPointDataList[0].pathPoint;
        curPathPointData = pathPointDataList[0].pointData;
        curUserValue = pathPointDataList[0].userValue;
        pathPointDataList.RemoveAt(0);

        curPosition.x = curTargetPoint.x;
        curPosition.y = curTargetPoint.y;
        gameObject.transform.position = curPosition;

        speed = speedt;

        calledStartHandler = false;
    }

    public void SetPathPoint2ByTime(Vector2 pathPoint1, Vector2 pathPoint2, float timet, float tdelay)
    {
        Reset();

        PathPointData data;
        data.pathPoint = pathPoint1;
        data.pointData = null;
        data.userValue = 0;
        pathPointDataList.Add(data);

        PathPointData data2;
        data2.pathPoint = pathPoint2;
        data2.pointData = null;
        data2.userValue = 0;
        pathPointDataList.Add(data2);


        // The two-point setups have no finish callback, so callers check the return value of
        // DoUpdate instead.
        finishHandler = null;

        curPosition = gameObject.transform.position;

        curTargetPoint = pathPointDataList[0].pathPoint;
        curPathPointData = pathPointDataList[0].pointData;
        curUserValue = pathPointDataList[0].userValue;
        pathPointDataList.RemoveAt(0);

        curPosition.x = curTargetPoint.x;
        curPosition.y = curTargetPoint.y;
        gameObject.transform.position = curPosition;

        Vector2 startPos = new Vector2();
        startPos.x = curPosition.x;
        startPos.y = curPosition.y;

        // The length runs from the snapped first point to the second, so speed is that distance
        // divided by timet.
        float sumLen = (pathPoint2 - startPos).magnitude;
        speed = sumLen / timet;
        delay = tdelay;

        calledStartHandler = false;
    }

    public void SetPathPoint2BySpeed(Vector2 pathPoint1, Vector2 pathPoint2, float tspeed, float tdelay)
    {
        Reset();

        PathPointData data;
        data.pathPoint = pathPoint1;
        data.pointData = null;
        data.userValue = 0;
        pathPointDataList.Add(data);

        PathPointData data2;
        data2.pathPoint = pathPoint2;
        data2.pointData = null;
        data2.userValue = 0;
        pathPointDataList.Add(data2);

        finishHandler = null;

        curPosition = gameObject.transform.position;

        curTargetPoint = pathPointDataList[0].pathPoint;
        curPathPointData = pathPointDataList[0].pointData;
        curUserValue = pathPointDataList[0].userValue;
        pathPointDataList.RemoveAt(0);

        curPosition.x = curTargetPoint.x;
        curPosition.y = curTargetPoint.y;
        gameObject.transform.position = curPosition;

        speed = tspeed;
        delay = tdelay;

        calledStartHandler = false;
    }

    /// <summary>
    /// Call once per frame with the elapsed time. Returns true once the path is done, and false
    /// while delayed or moving.
    /// </summary>
    public bool DoUpdate(float deltaT)
    {
        delay -= deltaT;
        if (delay > 0)
        {
            return false;
        }

        if (hasFinished)
        {
            if (finishHandler != null)
            {
                finishHandler(gameObject);
                finishHandler = null;
            }
            return true;
        }

        // Position is read again from the transform, so moving the object from outside shifts the
        // path while the direction stays as computed.
        curPosition = gameObject.transform.position;
        curPos.x = curPosition.x;
        curPos.y = curPosition.y;

        if (Mathf.Approximately(curLeftDistance, 0))
        {
            if (pathPointDataList.Count == 0)
            {
                hasFinished = true;
                if (finishHandler != null)
                {
                    finishHandler(gameObject);
                    finishHandler = null;
                }
                return true;
            }
            else
            {
                // The stop being left is reported. So the first point is reported on the first
                // move, and the last point is never reported; the finish callback fires instead.
                if (getOnePointHandler != null)
                {
                    getOnePointHandler(curTargetPoint, curPathPointData, curUserValue);
                }

                curTargetPoint = pathPointDataList[0].pathPoint;
                curPathPointData = pathPointDataList[0].pointData;
                curUserValue = pathPointDataList[0].userValue;
                pathPointDataList.RemoveAt(0);

                curVectorSpeed = curTargetPoint - curPos;
                curLeftDistance = curVectorSpeed.magnitude;
                // If the next stop equals the current position, distance and direction are both 0,
                // and the next call moves on to the stop after it.
                curVectorSpeed = curVectorSpeed.normalized;
            }
        }


        float deltaS = deltaT * speed;
        // Clamping lands exactly on the stop. For example, speed 5, deltaT 0.1 and 0.3 left gives
        // a step of 0.3, not 0.5, and the extra 0.2 is dropped.
        if (deltaS >= curLeftDistance)
        {
            deltaS = curLeftDistance;
            curLeftDistance = 0;
        }
        else
        {
            curLeftDistance -= deltaS;
        }

        curPos += curVectorSpeed * deltaS;
        
        curPosition.x = curPos.x;
        curPosition.y = curPos.y;
        gameObject.transform.position = curPosition;

        return false;
    }
}
