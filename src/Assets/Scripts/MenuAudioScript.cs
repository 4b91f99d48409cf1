/*
 * Keeps one menu-music object alive across scene loads. A second copy destroys itself in Awake,
 * and the kept copy destroys itself once a Player exists in the scene.
 */
using UnityEngine;

public class MenuAudioScript : MonoBehaviour
{
    public static MenuAudioScript instance;
    public static GameObject menuAudio;
    public GameObject getAudio;
   
    void Start()
    {
        menuAudio = getAudio;
    }

    private void Update()
    {
        if (FindObjectOfType<Player>() != null)
        {
            Destroy(this.gameObject);
        }
    }
    private void Awake()
    {
        if (instance != null)
        {
            Destroy(this.gameObject);
        }
        else
        {
        instance = this;
        DontDestroyOnLoad(transform.gameObject);
        }
    }
    
    
}
