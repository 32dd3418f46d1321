/*
 * Plays the coin reward effect. One coroutine spawns count copies of the coin prefab at a start
 * point, moves them together in a straight line over _FlyTime seconds, then removes them and
 * reports back through the callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameActionManager : Singleton<GameActionManager>
{
    [Header("Fx")]
    [SerializeField] private GameObject _PrefabCoin;

    [Header("Data")]
    [SerializeField] private float _FlyTime = 0.5f;

    // Flies count coins from one position to another; they are destroyed on arrival, then onDone runs
    // once.
    public void InstanceFxCoins(Vector3 from, Vector3 to, int count, Action onDone)
    {
        StartCoroutine(FlyCoins(from, to, count, onDone));
    }

    private IEnumerator FlyCoins(Vector3 from, Vector3 to, int count, Action onDone)
    {
        List<GameObject> coins = new List<GameObject>();
        for (int i = 0; i < count; i++)
        {
            GameObject coin = Instantiate(_PrefabCoin, from, Quaternion.identity);
            // The copy is activated in case the prefab is kept inactive.
            coin.SetActive(true);
            coins.Add(coin);
        }
        // Each frame adds deltaTime/_FlyTime to t. With 1/30 s frames and 0.5 s, that is 1/15 per
        // frame, so the flight takes about 15 frames.
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / _FlyTime)
        {
            foreach (GameObject coin in coins)
            {
                coin.transform.position = Vector3.Lerp(from, to, t);
            }
            yield return null;
        }
        foreach (GameObject coin in coins)
        {
            Destroy(coin);
        }
        // A count of 0 still waits the full flight time before onDone runs.
        if (onDone != null)
        {
            onDone();
        }
    }
}
