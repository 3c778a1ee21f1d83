// Stand-in for PlayMaker's PlayMakerFSM (an editor asset): named states, each with an action run on
// entry, and transitions by event name. The graph itself belongs to the scene; the host builds it.
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour {
    readonly Dictionary<string, Action> entryActions = new Dictionary<string, Action>();
    readonly Dictionary<string, string> transitions = new Dictionary<string, string>();

    public string ActiveStateName { get; private set; } = "";

    /// <summary>Adds a state with its entry action and its transitions as pairs of event and target.</summary>
    public void AddState(string stateName, Action onEnter, params string[] eventsAndTargets) {
        entryActions[stateName] = onEnter;
        for (int i = 0; i < eventsAndTargets.Length; i += 2) transitions[stateName + "/" + eventsAndTargets[i]] = eventsAndTargets[i + 1];
    }

    /// <summary>Enters the state and runs its action; a state left with a FINISHED transition takes it.</summary>
    public void SetState(string stateName) {
        ActiveStateName = stateName;
        Debug.Log("[fsm] " + stateName);
        entryActions[stateName]?.Invoke();
        if (ActiveStateName == stateName) SendEvent("FINISHED");
    }

    public void SendEvent(string eventName) {
        string next;
        if (transitions.TryGetValue(ActiveStateName + "/" + eventName, out next)) SetState(next);
    }
}
