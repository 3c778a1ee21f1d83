/*
 * Drives an in-game HUD showing elapsed time and speed. While running or pushing with time not
 * paused, each frame it shows time since start, estimates speed from a ten-slot ring buffer of
 * sled positions and timestamps, then records the current sample. It subscribes to run-state
 * changes on enable and unsubscribes on disable, and at the goal freezes the time at end minus
 * start.
 */
using UnityEngine;

public class VRPlayHudUI : MonoBehaviour
{
    public TextMesh timeText;
    public TextMesh speedText;

    /// <summary>
    /// Ring buffer of the last ten sled positions and their Time.time values; writePoint is the
    /// next slot to overwrite, which is also the oldest sample.
    /// </summary>
    Vector3[] posArray;
    float[] timeArray;
    int writePoint;

    // Use this for initialization
    void OnEnable()
    {
        if (null == SubGameControl.Instance)
        {
            return;
        }

        // Paired with the removal in OnDisable.
        SubGameControl.Instance.OnRunStateChange.OnAction += OnRunStateChange;


        ResetTimeCheckArray();


        UpdateTime(timeText, 0f);
        UpdateSpeed(speedText, 0f);
    }


    void ResetTimeCheckArray()
    {
        if (null == posArray)
        {
            posArray = new Vector3[10];
        }

        if (null == timeArray)
        {
            timeArray = new float[10];
        }

        writePoint = 0;

        // A time of -1 marks an empty slot; GetSpeed skips slots until the first non-negative
        // time.
        for (int i = 0; i < posArray.Length; ++i)
        {
            posArray[i] = Vector3.zero;
            timeArray[i] = -1f;
        }

    }


    void OnDisable()
    {
        if (null == SubGameControl.Instance)
        {
            return;
        }

        SubGameControl.Instance.OnRunStateChange.OnAction -= OnRunStateChange;
    }


    void OnRunStateChange(SubGameControl.RunState runState)
    {
        if (runState == SubGameControl.RunState.Goal)
        {
            UpdateTime(timeText, GameData.endTime - GameData.startTime);
        }
    }

    //사용 o
    void UpdateSpeed(TextMesh label, float speedNum)
    {
        // Both parts truncate rather than round, so 12.349 shows as 12.34.
        int num = (int)speedNum;
        int splitNum = (int)((speedNum - num) * 100);

        label.text = string.Format("{0}.<size=48>{1:00}km/h</size>", num, splitNum);
    }

    void UpdateTime(TextMesh label, float timeNum)
    {
        int num = (int)timeNum;
        int splitNum = (int)((timeNum - num) * 100);

        label.text = string.Format("{0}.<size=48>{1:00} sec</size>", num, splitNum);
    }


    float GetSpeed()
    {
        float sumDt = 0;
        float sumDist = 0;

        Vector3 posAnchor = Vector3.zero;
        float dtAnchor = 0;
        bool isFirst = false;

        // Walks the ring from oldest to newest starting at writePoint, summing gaps between
        // consecutive valid samples; e.g. positions 0, 1, 2 at times 0, 0.1, 0.2 give 2 units over
        // 0.2 s, so 10 units per second.
        for (int i = 0; i < posArray.Length; ++i)
        {
            int index = (writePoint + i) % posArray.Length;

            if (isFirst)
            {
                float dt = timeArray[index] - dtAnchor;
                float dist = Vector3.Distance(posArray[index], posAnchor);

                sumDt += dt;
                sumDist += dist;

                posAnchor = posArray[index];
                dtAnchor = timeArray[index];
            }


            // Seeding the anchor after the summing branch means the first valid sample adds no gap
            // of its own.
            if (!isFirst && timeArray[index] >= 0)
            {
                isFirst = true;

                posAnchor = posArray[index];
                dtAnchor = timeArray[index];
            }
        }

        // Fewer than two valid samples give no elapsed time, so speed is reported as zero instead
        // of dividing by zero.
        if (sumDt == 0)
        {
            return 0;
        }

        return sumDist / sumDt;
    }


    // Update is called once per frame
    void Update()
    {
        if (SubGameControl.Instance.runState == SubGameControl.RunState.Run ||
             SubGameControl.Instance.runState == SubGameControl.RunState.Push)
        {
            if (Time.timeScale > 0)
            {
                UpdateTime(timeText, Time.time - GameData.startTime);
                // Speed is taken before this frame's sample is written and scaled by 4 for
                // display.
                UpdateSpeed(speedText, GetSpeed() * 4f);

                posArray[writePoint] = PathMoveControl.Instance.sledObj.position;
                timeArray[writePoint] = Time.time;
                writePoint = (writePoint + 1) % posArray.Length;
            }
        }
    }

    /// <summary>
    /// Toggles the pause menu: quits it if it is active, otherwise starts it.
    /// </summary>
    void BackEvent()
    {
        GameObject pauseMenu = GameObjectProvider.Instance.GetObject("inGamePause");
        if (pauseMenu.activeSelf)
        {
            GameObjectProvider.Instance.QuitObject(pauseMenu);
        }
        else
        {
            GameObjectProvider.Instance.StartupObject(pauseMenu, null);
        }

    }
}
