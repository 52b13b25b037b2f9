using UnityEngine;

/// <summary>
/// The game's sounds: the button click, and the pause of all sound while the game is paused.
/// </summary>
public class PhoenixSound : Singleton<PhoenixSound>
{
    AudioSource source;
    AudioClip buttonClick;

    protected override void Awake()
    {
        base.Awake();
        source = gameObject.AddComponent<AudioSource>();
        buttonClick = Resources.Load<AudioClip>("Sounds/ButtonClick");
    }

    public void ButtonClickSound()
    {
        source.PlayOneShot(buttonClick);
    }

    public void SetMixer(bool isPaused)
    {
        AudioListener.pause = isPaused;
    }
}
