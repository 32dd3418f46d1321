/// <summary>
/// Shared label texts, static and reassignable, not constants.
/// </summary>
public static class ApplicationLanguage
{
    public static string Text_label_reward = "Reward";
    public static string Text_label_congra = "Congratulations!";
    public static string Text_label_getx3 = "Get x3";
}
