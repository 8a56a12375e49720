// Stand-in for 2D Toolkit (tk2d): tk2dUIAudioManager, plays the UI sounds.
using UnityEngine;

/// <summary>Plays UI clips on one AudioSource; Instance is found in the scene or made on demand.</summary>
public class tk2dUIAudioManager : MonoBehaviour
{
    static tk2dUIAudioManager instance;
    AudioSource source;

    public static tk2dUIAudioManager Instance
    {
        get
        {
            if (instance == null) instance = FindObjectOfType<tk2dUIAudioManager>();
            if (instance == null) instance = new GameObject("tk2dUIAudioManager").AddComponent<tk2dUIAudioManager>();
            return instance;
        }
    }

    void Awake()
    {
        if (instance == null) instance = this;
    }

    public void Play(AudioClip clip)
    {
        if (clip == null) return;
        if (source == null) source = GetComponent<AudioSource>();
        if (source == null) source = gameObject.AddComponent<AudioSource>();
        source.PlayOneShot(clip);
    }
}
