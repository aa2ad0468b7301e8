/*
 * Plays background music from the assigned clips through an AudioSource it adds to its own object
 * in Start. Once setActive is called, Update starts a new clip whenever nothing is playing, until
 * stop clears the flag. addTempo raises playback pitch step by step up to a cap.
 */
using System.Linq;
using UnityEngine;
using SoshiLibs.SoshiUnity;

public class GameMusicComponent : MonoBehaviour
{
    public AudioClip[] music;

    private AudioSource source;
    private int music_count;
    private bool active;

    /// <summary>
    /// A shuffled order of the tracks, one entry a clip.
    /// </summary>
    private int[] music_index;

    private float tempo_limit = 1.2f;
    private float tempo_increase = 0.05f;

    public void setActive() { active = true; }
    public void toggle( bool mute ) { source.mute = mute; }

    public void addTempo()
    {
        // Caps the pitch: from 1.18, adding 0.05 gives 1.23, which is over 1.2, so pitch becomes
        // exactly 1.2.
        if ( ( source.pitch + tempo_increase ) > tempo_limit ) source.pitch = tempo_limit;
        else source.pitch += tempo_increase;
    }

    public void stop()
    {
        active = false; source.Stop();
    }

    private void Start()
    {   
        music_count = music.Length;
        source = gameObject.AddComponent< AudioSource >();
        source.volume = 0.25f;

        music_index = Shuffle.random< int >( Enumerable.Range( 0, music_count ).ToArray() ); 
    }

    private void Update()
    {
        if ( active && !source.isPlaying ) play();
    }

    private void play()
    {
        // A random slot is picked each time, so tracks can repeat.
        int index = Shuffle.random( 0, music_count );
        int sequence = music_index[ index ];

        source.clip = music[ sequence ];
        source.Play();
    }  
}
