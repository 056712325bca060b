/*
 * Plays background music in an endless loop: a coroutine started in Start picks one of three idle
 * clips from Resources, fades it in through the sibling FadingAudioSource, and waits until one
 * second before the clip ends.
 */
using UnityEngine;
using System.Collections;
using System;

public class BackgroundSoundCtrl : MonoBehaviour {

    private AudioSource audioSource;
    private FadingAudioSource fadeAudio;



	// Use this for initialization
	void Start () {
        audioSource = gameObject.GetComponent<AudioSource>();
        fadeAudio = gameObject.GetComponent<FadingAudioSource>();
        StartCoroutine("PlayMusic");
	}
	
	// Update is called once per frame
	void Update () 
    {

	}

    IEnumerator PlayMusic()
    {
        while (true)
        {
            // Integer Range excludes 4, so i is 1, 2 or 3.
            int i = UnityEngine.Random.Range(1,4);
            AudioClip nextClip = Resources.Load("Sounds/SoundData/m_idle_" + i) as AudioClip;
            Debug.LogError(nextClip.name);
            fadeAudio.Fade(nextClip, 1.0f, false);
            Debug.LogError(nextClip.length);
            yield return new WaitForSeconds(nextClip.length - 1.0f);
        }
    }

}
