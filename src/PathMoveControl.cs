using UnityEngine;

/// <summary>
/// Moves the sled along the track's path: each frame while moving, currentSpeed goes toward
/// maxSpeed at acceleration, and percentage grows by the speed over the path's length.
/// </summary>
public class PathMoveControl : MonoBehaviour {
    public static PathMoveControl Instance = null;

    public Transform sledObj;
    /// <summary>
    /// The track's points, start to end.
    /// </summary>
    public Vector3[] path;
    public float percentage;
    public float currentSpeed;
    public float maxSpeed;
    public float acceleration;
    public float runMaxSpeed = 15f;
    public float runAcceleration = 1f;
    public float bonusMaxSpeed = 12f;
    public float goalBrake = 5f;
    bool isMoving;

    void Awake () {
        Instance = this;
    }

    public float Length {
        get {
            float length = 0f;
            for(int i = 1; i < path.Length; i++) {
                length += Vector3.Distance(path[i - 1], path[i]);
            }
            return length;
        }
    }

    public Vector3 PointAt (float ptg) {
        float distance = Mathf.Clamp01(ptg) * Length;
        for(int i = 1; i < path.Length; i++) {
            float segment = Vector3.Distance(path[i - 1], path[i]);
            if(distance <= segment) return Vector3.Lerp(path[i - 1], path[i], distance / segment);
            distance -= segment;
        }
        return path[path.Length - 1];
    }

    public void SetPercentage (float ptg) {
        percentage = ptg;
        sledObj.position = PointAt(ptg);
    }

    /// <summary>
    /// Stopped at the current percentage.
    /// </summary>
    public void InitSetting () {
        isMoving = false;
        currentSpeed = 0f;
    }

    public void SetAcceleration (float acc) {
        acceleration = acc;
    }

    public void GameGo () {
        isMoving = true;
    }

    public void GameIsPlay () {
        maxSpeed = runMaxSpeed;
        acceleration = runAcceleration;
    }

    public void BonusGameIsPlay () {
        maxSpeed = bonusMaxSpeed;
        acceleration = runAcceleration;
    }

    /// <summary>
    /// Brakes to a stop.
    /// </summary>
    public void GameGoal () {
        maxSpeed = 0f;
        acceleration = goalBrake;
    }

    public void GameEnd () {
        isMoving = false;
        currentSpeed = 0f;
    }

    void Update () {
        if(!isMoving) return;
        currentSpeed = Mathf.MoveTowards(currentSpeed, maxSpeed, acceleration * Time.deltaTime);
        SetPercentage(percentage + currentSpeed * Time.deltaTime / Length);
    }
}
