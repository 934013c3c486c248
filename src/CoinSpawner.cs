/*
 * Places copies of the coin prefab at random points on the terrain. On enable it runs two
 * coroutines side by side: one lays down the initial batch at one coin per frame, and the other
 * adds coins forever at the configured rate. Disabling the component stops both. All three tuning
 * values are read live from the current difficulty settings, so each loop pass sees the latest
 * value.
 */
using System.Collections;
using UnityEngine;

public class CoinSpawner : MonoBehaviour
{
    public GameObject coin;

    /// <summary>
    /// This count is kept across disable and enable, so re-enabling only finishes whatever is left
    /// of the initial batch.
    /// </summary>
    private int initialCoinsGenerated;

    private float coinSpawnsPerSecond { get { return Globals.Instance.Settings.coinSpawnsPerSecond; } }
    private int initialCoinOffering { get { return Globals.Instance.Settings.initialCoinOffering; } }
    private float spawnFenceSize { get { return Globals.Instance.Settings.spawnFenceSize; } }

    void OnEnable()
    {
        StartCoroutine(InitialSpawnRoutine());
        StartCoroutine(SpawnRoutine());
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    public Vector3 GetRandomCoinPosition()
    {
        // The spawn area is a square of side 2 × spawnFenceSize centred on the world origin, not
        // on the spawner. With a size of 100, x and z each fall in -100..100.
        var xComponent = Random.Range(-spawnFenceSize, spawnFenceSize);
        var zComponent = Random.Range(-spawnFenceSize, spawnFenceSize);
        var rawSpawnLocation = new Vector3(xComponent, 0f, zComponent);
        var terrainHeight = Terrain.activeTerrain.SampleHeight(rawSpawnLocation);
        rawSpawnLocation.y = terrainHeight + 1f;
        return rawSpawnLocation;
    }

    IEnumerator InitialSpawnRoutine()
    {
        while (initialCoinsGenerated < initialCoinOffering)
        {
            SpawnCoin();
            initialCoinsGenerated++;
            yield return new WaitForEndOfFrame();
        }
    }

    public void SpawnCoin()
    {
        var spawnLocation = GetRandomCoinPosition();
        var newCoin = Instantiate(coin);
        newCoin.transform.position = spawnLocation;
    }

    IEnumerator SpawnRoutine()
    {
        while (true)
        {
            SpawnCoin();
            // This is float division: 2 spawns per second gives a 0.5 s wait.
            yield return new WaitForSeconds(1 / coinSpawnsPerSecond);
        }
    }
}
