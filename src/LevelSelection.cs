/*
 * Unlocks every level of all five modes at once by saving totalLevels - 1 as each mode's unlock
 * level through Data; with 20 levels, each mode saves 19.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour
{
    // levels in each mode; saved unlock levels count from 0
    public int totalLevels;

    public void UnlockAllLevel()
    {
        int last = totalLevels - 1;
        Data.Instance.SetUnlockLevelModeChase(last);
        Data.Instance.SetUnlockLevelModeDrive(last);
        Data.Instance.SetUnlockLevelModeRace(last);
        Data.Instance.SetUnlockLevelModeFight(last);
        Data.Instance.SetUnlockLevelModeShoot(last);
    }
}
