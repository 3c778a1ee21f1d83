// Stand-in for iTween (an editor asset): MoveTo eases an object to a position over the given time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
    public enum EaseType { easeInOutSine }

    Vector3 from, to;
    float startTime, duration;
    bool isLocal, isMoving;

    /// <summary>A table from pairs of name and value.</summary>
    public static Hashtable Hash(params object[] args) {
        Hashtable table = new Hashtable();
        for (int i = 0; i < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>Moves the target to "position" ("islocal" for its local position) over "time" seconds, easing in and out.</summary>
    public static void MoveTo(GameObject target, Hashtable args) {
        iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
        tween.isLocal = args["islocal"] is bool && (bool)args["islocal"];
        tween.from = tween.isLocal ? target.transform.localPosition : target.transform.position;
        tween.to = (Vector3)args["position"];
        tween.duration = Convert.ToSingle(args["time"]);
        tween.startTime = Time.time;
        tween.isMoving = true;
    }

    void Update() {
        if (!isMoving) return;
        float t = Mathf.Clamp01((Time.time - startTime) / duration);
        Vector3 position = Vector3.Lerp(from, to, -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f));
        if (isLocal) transform.localPosition = position; else transform.position = position;
        isMoving = t < 1f;
    }
}
