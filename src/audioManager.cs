/*
 * Plays three clips through one AudioSource. Each method swaps the clip, sets the volume (0.5 for
 * the cheer, 1 for the bat and stump hits) and calls Play, so any call restarts the source with
 * the new clip.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class audioManager : MonoBehaviour
{
    [SerializeField]
    private AudioClip peopleCheer;
    [SerializeField]
    private AudioClip hitBallOnStump;
    [SerializeField]
    private AudioClip ballHitOnBat;
    public void playPeopleCheer()
    {
        GetComponent<AudioSource>().clip = peopleCheer;
        GetComponent<AudioSource>().volume = 0.5f;
        GetComponent<AudioSource>().Play();
    }

    public void hitWicketSound()
    {
        GetComponent<AudioSource>().clip = hitBallOnStump;
        GetComponent<AudioSource>().volume = 1f;
        GetComponent<AudioSource>().Play();
    }

    public void BallHitOnBatSound()
    {
        GetComponent<AudioSource>().clip = ballHitOnBat;
        GetComponent<AudioSource>().volume = 1f;
        GetComponent<AudioSource>().Play();
    }
}
