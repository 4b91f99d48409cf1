/*
 * Handles a bullet's trigger hits. Against an enemy it removes one hit point, and the hit that
 * brings it to zero adds the enemy's points to the shared score, counts a kill for the mission and
 * leaves a 4-second particle effect. The bullet is destroyed on any enemy or wall hit.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour
{
    public GameObject partic;
    public EnemyScript enemy;
    

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Enemy"))
        {
            enemy = col.gameObject.GetComponent<EnemyScript>();
            enemy.enemyHP--;
            // An equality test, so the kill is counted only on the step from 1 to 0.
            if(enemy.enemyHP == 0)
            {
                ScoreScript.scoreValue += enemy.pointPerEnemy;
                Destroy(col.gameObject);
                if(FindObjectOfType<Mission>() != null)
                {
                    FindObjectOfType<Mission>().missionTwoProgress ++;
                }
                GameObject effect = Instantiate(partic, col.gameObject.transform.position, Quaternion.identity);
                Destroy(effect, 4f);
            }
            Destroy(this.gameObject);
        }
        else if (col.CompareTag("Parede"))
        {
            Destroy(this.gameObject);
        }

    }
}
