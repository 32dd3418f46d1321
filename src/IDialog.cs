/// <summary>
/// A dialog that the ApplicationManager keeps while it is open, so the back key can close it.
/// </summary>
public interface IDialog
{
    void EnableHud();
    void DisableHud();
}
