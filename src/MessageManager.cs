/*
 * Shows a text popup through UIMessageManager and closes it _ShowTime seconds later with a
 * coroutine.
 */
using System.Collections;
using UnityEngine;

public class MessageManager : Singleton<MessageManager>
{
    [Header("UI")]
    [SerializeField] private UIMessageManager mUI_Message;

    [Header("Data")]
    [SerializeField] private float _ShowTime = 2f;

    public void ShowMessage(string message)
    {
        mUI_Message.SetMessage(message);
        mUI_Message.EnableHud();
        // A new message restarts the time before the popup closes.
        StopAllCoroutines();
        StartCoroutine(CloseLater());
    }

    private IEnumerator CloseLater()
    {
        yield return new WaitForSeconds(_ShowTime);
        mUI_Message.Close();
    }
}
