/*
 * Moves the ship from raw axis input through its Rigidbody2D and keeps a trailing object easing
 * toward it. On enemy contact a stored shield absorbs the hit and destroys the enemy. Without a
 * shield the ship is hidden, and Death freezes time and shows game over 1.5 seconds later. Shields
 * are a static count, so Powerup can add them without a reference. Nuke clears all enemies and one
 * powerup.
 */
using UnityEngine;
using UnityEngine.UI;


public class Player : MonoBehaviour
{
    public Transform player;
    public float speed = 5f;
    Vector2 moveDir = new Vector2(0f, 0f);
    public Rigidbody2D rb;
    /// <summary>
    /// Start resets it to 0, since a static value otherwise carries over between scenes.
    /// </summary>
    static int shields;
    public GameObject pauseButton;
    public GameObject gameOverPanel;
    public GameObject shieldsText;
    public GameObject shield;
    Text shieldsTxt;
    public GameObject partic;
    public GameObject particDeath;
    public GameObject platePos;
    void Start()
    {
        shieldsTxt = shieldsText.GetComponent<Text>();
        shields = 0;
    }

    // Update is called once per frame
    void Update()
    {
        shieldsTxt.text = "Escudos: " + shields;
        if (shields > 0)
        {
            shield.SetActive(true);
        }
        // Input is read only at normal time scale; while paused the last direction is kept.
        if (Time.timeScale == 1)
        {
            moveDir.x = Input.GetAxisRaw("Horizontal");
            moveDir.y = Input.GetAxisRaw("Vertical");
        }
        // Each frame closes deltaTime × 8 of the remaining gap, about 13% at 60 fps, so the object
        // trails behind the ship.
        platePos.transform.position = Vector3.Lerp(platePos.transform.position, transform.position, Time.deltaTime * 8f);
    }

    private void FixedUpdate()
    {
        rb.MovePosition(rb.position + moveDir * speed * Time.fixedDeltaTime);

    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag.Equals("Enemy"))
        {
            
            if (shields >= 1)
            {
                // The shield visual is hidden on the hit that uses the last shield.
                if(shields == 1)
                {
                    shield.SetActive(false);
                }
                shields--;
                Destroy(col.gameObject);
                Instantiate(partic, col.gameObject.transform.position, Quaternion.identity);
            }
            else
            {
                GameObject effect = Instantiate(particDeath, transform.position, Quaternion.identity);
                Destroy(effect, 3f);
                this.gameObject.SetActive(false);
                platePos.SetActive(false);
                Invoke("Death", 1.5f);
            }
        }
    }
    public static void AddShield()
    {
        shields++;
    }

  
    public void Death()
    {
        Time.timeScale = 0;
        gameOverPanel.SetActive(true);
        pauseButton.SetActive(false);
    }
    public void Nuke()
    {
        if (FindObjectOfType<EnemyScript>() != null)
        {
            EnemyScript[] listOfEnemies = FindObjectsOfType<EnemyScript>();
            foreach (EnemyScript obj in listOfEnemies)
            {
                Destroy(obj.gameObject);
                Instantiate(partic, obj.transform.position, Quaternion.identity);

            }
        }
        // Only one powerup is removed per call, even if several exist.
        if (FindObjectOfType<Powerup>() != null)
        {
            Destroy(FindObjectOfType<Powerup>().gameObject);
        }
    }
    
}
