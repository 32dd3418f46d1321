/*
 * Holds the game's shared scores, distances, round count, volumes and started flag as statics, and
 * loads the tutorial canvas prefab.
 */
using UnityEngine;

namespace PlaneChellange;

public static class GameVariables
{
    public static int playerGemScore;
    public static int playerHighestGemScore;
    public static int playerDistanceVar;
    public static int playerHighestDistanceVar;
    public static int numOfRoundsPlayed;
    public static int soundEffectsVolume;
    public static int musicVolume;
    public static bool gameHasStarted;

    public static GameObject GetTutorialCanvasPrefab()
    {
        // Returns null when no resource is registered under this name.
        return Resources.Load<GameObject>("TutorialCanvas");
    }
}
