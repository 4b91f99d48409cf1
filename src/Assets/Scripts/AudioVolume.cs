/*
 * Keeps the global listener volume in step with a UI slider on the same object and swaps the mute
 * button's sprite to match. The slider is seeded from the current volume at start, then drives it
 * every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioVolume : MonoBehaviour
{
    Slider audioSlider;
    public Sprite muteSprite;
    public Sprite unmuteSprite;
    public Image muteButton;
    void Start()
    {
        audioSlider = GetComponent<Slider>();
        audioSlider.value = AudioListener.volume;
    }

    // Update is called once per frame
    void Update()
    {
        AudioListener.volume = audioSlider.value;
        checkVolume();
    }
    /// <summary>
    /// Toggles between silence and full volume: any nonzero level, such as 0.4, goes to 0, and 0
    /// goes back to 1, not to the earlier level.
    /// </summary>
    public void onClickMute()
    {
        if (audioSlider.value>0)
        {
            audioSlider.value = 0;
        }
        else
        {
            audioSlider.value = 1;
        }
    }
    public void checkVolume()
    {
        if (audioSlider.value == 0)
        {
            muteButton.sprite = muteSprite;
        }
        else
        {
            muteButton.sprite = unmuteSprite;
        }
    }
    
}
