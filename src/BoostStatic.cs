using System;
using System.Collections.Generic;

/// <summary>
/// One row of the boost table: the cost of each level, and whether it is the auto push.
/// </summary>
[Serializable]
public class BoostStatic {
    public static List<BoostStatic> list = new List<BoostStatic>();

    public int itemId;
    public bool autoPush;
    public int[] boostCost;
}
