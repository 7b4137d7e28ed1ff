/*
 * Records finished reward videos. Each of the four success handlers adds one to its own saved
 * watch count in Data, then refreshes the money label with the current coin total. Instance points
 * at the last awakened store, so the handlers can be reached without a reference.
 */
using UnityEngine;
using UnityEngine.UI;

public class WatchVideoStore : MonoBehaviour
{
    public static WatchVideoStore Instance;
    public Text money;

    void Awake()
    {
        Instance = this;
    }

    // each finished video counts one more view for its gift
    public void Watch1Success()
    {
        Data.Instance.SetWatchVideo1(Data.Instance.GetWatchVideo1() + 1);
        money.text = "" + Data.Instance.GetCoins();
    }
    public void Watch2Success()
    {
        Data.Instance.SetWatchVideo2(Data.Instance.GetWatchVideo2() + 1);
        money.text = "" + Data.Instance.GetCoins();
    }
    public void Watch3Success()
    {
        Data.Instance.SetWatchVideo3(Data.Instance.GetWatchVideo3() + 1);
        money.text = "" + Data.Instance.GetCoins();
    }
    public void Watch4Success()
    {
        Data.Instance.SetWatchVideo4(Data.Instance.GetWatchVideo4() + 1);
        money.text = "" + Data.Instance.GetCoins();
    }
}
