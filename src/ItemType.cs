// kind of store product
public enum ItemType
{
    Gold,
    Cash,
    RemoveAds,
    UnlockAll,
    UnlockAllMission
}
