/// <summary>
/// A dialog that can be shown and hidden. ApplicationManager hides the open one on the back key.
/// </summary>
public interface IDialog
{
    void EnableHud();
    void DisableHud();
}
