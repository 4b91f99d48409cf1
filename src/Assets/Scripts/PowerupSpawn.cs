using UnityEngine;

public class PowerupSpawn : MonoBehaviour
{
    public GameObject powerUp;
    public float spawnRate = 3F;
    private float nextSpawn = 2F;
    private float randX;
    private Vector2 whereToSpawn;


    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        // The first power-up comes after 2 s, then one every spawnRate seconds, only at normal
        // time speed.
        if (Time.time > nextSpawn && Time.timeScale == 1)
        {
            nextSpawn = Time.time + spawnRate;
            // The x range here is ±8, narrower than the meteors' ±12.3.
            randX = Random.Range(-8f, 8f);
            whereToSpawn = new Vector2(randX, transform.position.y);
            Instantiate(powerUp, whereToSpawn, Quaternion.identity);
        }
    }
}
