/*
 * Spawns copies of the enemy prefab at this object's height and a random x, each with a random
 * scale, rotation and impulse. The gap between spawns shrinks as the shared score grows, and the
 * scale range depends on the level index of any Mission in the scene.
 */
using UnityEngine;

public class EnemySpawn : MonoBehaviour
{
    public GameObject enemy;
    public float spawnRate = 1.5f;
    protected float fixedSpawnRate = 0.5f;
    private float nextSpawn = 0.5F;
    private Vector2 whereToSpawn;
   
    
    
    // Update is called once per frame
    void Update()
    {
        
        FixSpawnRate();
        // Spawning is skipped whenever timeScale is not exactly 1, so a paused game (0) produces
        // none.
        if (Time.time > nextSpawn && Time.timeScale == 1)
        {
            nextSpawn = Time.time + fixedSpawnRate;
            float randX = Random.Range(-12.3f, 12.3f);
            // The range spans 0.3 above the minimum: level 2 gives scales from 0.25 to 0.55.
            float randScale = Random.Range(ScaleMin(), ScaleMin() + 0.3f);
            whereToSpawn = new Vector2(randX, transform.position.y);
            Quaternion rot;
            // The scale is written onto the prefab before instantiating, so the new copy inherits
            // it.
            enemy.transform.localScale = new Vector3(randScale, randScale);
            if (enemy.name != "Meteoro5")
            {
               rot = Quaternion.Euler(new Vector3(0, 0, Random.Range(0, 360)));
            }
            else
            {
                rot = Quaternion.identity;
            }
            GameObject meteor = Instantiate(enemy, whereToSpawn, rot);
            Rigidbody2D rb2d = meteor.GetComponent<Rigidbody2D>();
            float randY = Random.Range(-13f, -3.5f);
            // randY is negative, so the impulse pushes along the spawner's down direction with a
            // strength between 3.5 and 13.
            rb2d.AddForce(transform.up * randY, ForceMode2D.Impulse);
        }
    }

    public void FixSpawnRate()
    {
        // Example: spawnRate 1.5 and score 350 give 1.5 - 350/700 = 1.0 second. Once the value
        // drops below 0.31 it is pinned at 0.3 from then on, since later calls take the else
        // branch.
        if (fixedSpawnRate >= 0.31f)
        {
            fixedSpawnRate = spawnRate - (ScoreScript.scoreValue / 700);
        }
        else
        {
            fixedSpawnRate = 0.3f;
        }
    }

    public float ScaleMin()
    {
        float minFloat = 0f;
        // With a Mission whose index falls outside 0 to 6, minFloat stays 0 and scales range from
        // 0 to 0.3.
        if(FindObjectOfType<Mission>() != null)
        {
            switch (FindObjectOfType<Mission>().levelIndex)
            {
                case 0: minFloat = 0.4f; 
                    break;
                case 1: minFloat = 0.2f;
                    break;
                case 2: minFloat = 0.25f;
                    break;
                case 3: minFloat = 0.2f;
                    break;
                case 4: minFloat = 0.27f;
                    break;
                case 5: minFloat = 0.2f;
                    break;
                case 6: minFloat = 0.2f;
                    break;
            }
        }
        else
        {
            minFloat = 0.4f;
        }
        return minFloat;
    }
}
