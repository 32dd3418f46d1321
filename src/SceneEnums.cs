/// <summary>
/// Scene IDs and their names. Any value other than the first two maps to the player select scene.
/// </summary>
public class SceneEnums
{
    // The scenes in build order.
    public enum SceneID
    {
        SceneDev,
        GameScene,
        PlayerSelectScene
    }

    public static string GetSceneString(SceneID sceneID)
    {
        switch (sceneID)
        {
            case SceneID.SceneDev:
                return "Scene-Dev";
            case SceneID.GameScene:
                return "1_GameScene";
            default:
                return "2_PlayerSelectScene";
        }
    }
}
