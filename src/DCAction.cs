using System;

/// <summary>
/// An event with one argument: doAction raises OnAction for every subscriber.
/// </summary>
public class DCAction<T> {
    public event Action<T> OnAction;

    public void doAction (T value) {
        if(OnAction != null) {
            OnAction(value);
        }
    }
}
