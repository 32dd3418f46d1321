/// <summary>
/// Action event IDs, each naming an event that listeners register for.
/// </summary>
public class ActionEnums
{
    public enum ActionID
    {
        RefreshUICoins
    }
}
