/*
 * A plain data snapshot of progress. It is held in Memory and written to PlayerPrefs as JSON by
 * CheckPoint and GameManager.
 */
using System.Collections.Generic;
using UnityEngine;
public class InGameProgress
{
    public int lastLevel;

    public Dictionary<int, bool> collectedCollectables = new Dictionary<int, bool>();

    /// <summary>
    /// Holds the checkpoint's sibling index under CheckPointsManager, or 100 when a level was
    /// entered with no checkpoint reached.
    /// </summary>
    public int checkPoint;

    public bool tallyAbillity;
    public bool shortyAbillity;
}
