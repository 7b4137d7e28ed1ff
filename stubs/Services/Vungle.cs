// Stand-in for the Vungle Unity plugin (global Vungle), playing a device with the network reachable:
// init with an app id makes its placements available; a played ad starts and is watched to the end on the next frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AdFinishedEventArgs
{
    public bool IsCompletedView { get; internal set; }
}

public static class Vungle
{
    internal static string appId;
    internal static readonly HashSet<string> placements = new HashSet<string>();

    public static event Action onInitializeEvent;
    public static event Action<string> onAdStartedEvent;
    public static event Action<string, AdFinishedEventArgs> onAdFinishedEvent;

    public static void init(string id, string[] placementIds)
    {
        appId = id;
        Engine.Later(() =>
        {
            if (!string.IsNullOrEmpty(id)) placements.UnionWith(placementIds.Where(p => !string.IsNullOrEmpty(p)));
            onInitializeEvent?.Invoke();
        });
    }

    public static bool isAdvertAvailable(string placementId)
    {
        return placements.Contains(placementId);
    }

    public static void playAd(string placementId)
    {
        Engine.Later(() =>
        {
            onAdStartedEvent?.Invoke(placementId);
            onAdFinishedEvent?.Invoke(placementId, new AdFinishedEventArgs { IsCompletedView = true });
        });
    }

    internal static void Reset()
    {
        appId = null;
        placements.Clear();
        onInitializeEvent = null;
        onAdStartedEvent = null;
        onAdFinishedEvent = null;
    }
}
