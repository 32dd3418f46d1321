using UnityEngine;

namespace PlaneChellange
{
    /// <summary>
    /// The plane game's state and settings, shared by its scripts.
    /// </summary>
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
            return Resources.Load<GameObject>("TutorialCanvas");
        }
    }
}
