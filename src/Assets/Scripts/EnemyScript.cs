/*
 * Holds an enemy's hit points and score value, which Start sets to 3 and 5, and destroys the enemy
 * when it touches a wall-tagged collider.
 */
using UnityEngine;

public class EnemyScript : MonoBehaviour
{
    public int enemyHP;
    public SpriteRenderer spriteR;
    public int pointPerEnemy;
    public GameObject partic;
    public static Color spriteRC;
    void Start()
    {
        enemyHP = 3;
        pointPerEnemy = 5;
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag.Equals("Parede"))
        {
            Destroy(this.gameObject);
        }
        
    }
}
