using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Text is read every frame to time the countdown alert.
/// </summary>
[RequireComponent(typeof(Text))]
public class TimeAlertSoundCOntroller : MonoBehaviour
{
    Text timeText { get { return GetComponent<Text>(); } }

    AudioSource source { get { return GetComponent<AudioSource>(); } }

    public AudioClip sound;

    // Start is called before the first frame update
    void Start()
    {
        // The added AudioSource is reached later through the source property.
        gameObject.AddComponent<AudioSource>();
        source.clip = sound;
        source.playOnAwake = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Starts once while the text reads 10; shown 8 stops it.
        if(timeText.text == "10" && !source.isPlaying)
        {
            source.Play();
        }
        if(timeText.text == "8")
        {
            source.Stop();
        }
    }
}
