/*
 * Shows the tutorial overlay for displayTime seconds and records showedTut = 1 in PlayerPrefs. It
 * then destroys the overlay and starts the level through UIManager.
 */
using System.Collections;
using UnityEngine;

namespace PlaneChellange;

public class TutorialCanvas : MonoBehaviour
{
    public float displayTime = 3f;

    public void CallForTutorialCanvas()
    {
        gameObject.SetActive(true);
        PlayerPrefs.SetInt("showedTut", 1);
        StartCoroutine(CloseAfterDisplay());
    }

    IEnumerator CloseAfterDisplay()
    {
        yield return new WaitForSeconds(displayTime);
        Destroy(gameObject);
        // Unity defers Destroy to the end of the frame, so this call still runs.
        UIManager.Instance.StartLevel();
    }
}
