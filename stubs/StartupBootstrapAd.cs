// Stand-in for the start-up ad bootstrapper of an ad service, which is not rebuilt: it only says at
// Start that it would show the start-up ad.
using UnityEngine;

public class StartupBootstrapAd : MonoBehaviour
{
    public bool disableBootstrapper;

    void Start()
    {
        if (!disableBootstrapper)
        {
            Debug.Log("[StartupBootstrapAd] Would show the start-up ad (no ad service here)");
        }
    }
}
