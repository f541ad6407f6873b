/*
 * Spawns a series of enemies on random NavMesh points away from the player. StartBattle first
 * moves the player to a random NavMesh point and records it. It then starts a coroutine that
 * spawns one enemy per second, up to the stored numberOfEnemies. RandomPoint keeps only samples
 * farther than SpawnDistancemax from the recorded position, so that position must be set before
 * spawning begins.
 */
using PathologicalGames;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

public class SpawnEnemies : MonoBehaviour
{
    public List<CoverShooter.CharacterMotor> enemiesCM = new List<CoverShooter.CharacterMotor>();

    public float enemieshight = 50f;
    public float SpawnDistancemax = 5f;
    public float SpawnDistancemin = 5f;

    /// <summary>
    /// Starts far away so that StartBattle's own call to RandomPoint accepts the first NavMesh hit.
    /// </summary>
    Vector3 myPlayerPos = new Vector3(10000,0,0);
    public float range = 10; //radius of sphere
    public Transform[] spawnPosition;
    public GameObject[] EnemyPrefabs;
    public Transform MyPlayer;
    static SpawnEnemies instance;
    Transform enemy;
    Vector3 epos;
    float late;
    float distance;

    /// <summary>
    /// Samples points in a sphere of radius range around the world origin and snaps each to the
    /// nearest NavMesh within 350 units, trying up to 1000 times.
    /// </summary>
    bool RandomPoint(Vector3 center, float range, out Vector3 result)
    {
        for (int i = 0; i < 1000; i++)
        {
            Vector3 randomPoint = Random.insideUnitSphere * range; //random point in a sphere
            NavMeshHit hit;
            if (NavMesh.SamplePosition(randomPoint, out hit, 350f, NavMesh.AllAreas)) //documentation: https://docs.unity3d.com/ScriptReference/AI.NavMesh.SamplePosition.html
            {
                // With SpawnDistancemax 5, a hit 4 units from the player is rejected and another
                // sample is drawn.
                if (Vector3.Distance(myPlayerPos, hit.position)> SpawnDistancemax)
                {
                    result = hit.position;
                    return true;
                }

            }
        }
        // After 1000 rejected samples the caller gets false, and nothing is spawned or moved.
        result = Vector3.zero;
        return false;
    }

    void SpawnEnemy(int id, bool aivsai,bool mode3)
    {

        // Lifts the spawn point enemieshight units (50 by default) above the NavMesh hit.
        Vector3 shift = new Vector3(0, enemieshight);
        Vector3 point;
        if (RandomPoint(transform.position, range, out point))
        {
            var enemyG = Instantiate(EnemyPrefabs[Random.Range(0, EnemyPrefabs.Length)], point+shift, Quaternion.identity);
            enemyG.SetActive(true);
            // The loop index becomes the actor's Side, so successive enemies get Side 0, 1, 2 and
            // so on.
            enemyG.GetComponent<CoverShooter.Actor>().Side = id;
        }
        
    }

    public void StartBattle()
    {
        Vector3 point;
        if (RandomPoint(transform.position, range, out point))
        {
            this.myPlayerPos = point;
            this.MyPlayer.position = this.myPlayerPos;
        }
        bool isaivsai = PlayerPrefs.GetInt("aivsai", 1) == 1;

        StartCoroutine(InfinitySpawn(isaivsai,false));
    }

    IEnumerator InfinitySpawn(bool ai,bool mod)
    {
        yield return new WaitForSeconds(1);
        // The pref is reread on each pass. With 3 enemies, spawns happen at about 2, 3 and 4
        // seconds after the start.
        for (int i = 0; i < PlayerPrefs.GetInt("numberOfEnemies"); i++)
        {
            yield return new WaitForSeconds(1);
            SpawnEnemy(i, ai, mod);
        }
        yield return new WaitForSeconds(1);
    }
}
