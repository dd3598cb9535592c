/*
 * Plays a configured clip on each click of the attached Button by adding an AudioSource in Start
 * and registering a listener.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ClickSound : MonoBehaviour
{
    private Button button { get { return GetComponent<Button>(); } }
    private AudioSource source { get { return GetComponent<AudioSource>(); } }
    public AudioClip sound;

    // Start is called before the first frame update
    void Start()
    {
        // The source property looks the component up on every access, so it must be added before
        // the clip is assigned.
        gameObject.AddComponent<AudioSource>();
        source.clip = sound;
        source.playOnAwake = false;

        button.onClick.AddListener(() => PlaySound());
    }

    private void PlaySound()
    {
        source.Play();
    }
}
