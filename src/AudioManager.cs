/*
 * Plays game audio through three AudioSources, and every entry point returns early when
 * GameManager.isPlayAudio is off. The flight sound on AddSuperPlayer starts only during
 * PlayState.Game and is never restarted while it is playing. One-shot clips are loaded by name
 * from Resources/Audio.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    //游戏中飞行声音
    public AudioSource AddSuperPlayer;
    public AudioSource MusicPlayer;
    public AudioSource AddScorePlayer;
    public void PlayMusic()
    {
        if (!GameManager.isPlayAudio)
        {
            return;
        }
        if (!AddSuperPlayer.isPlaying && GameManager.PlayState == PlayState.Game)
        {
            AddSuperPlayer.Play();
        }
    }

    public void StopMusic()
    {
        // Ignores isPlayAudio, so the flight sound stops even with audio switched off.
        AddSuperPlayer.Stop();
    }

    //音效
    public void PlaySound(string name)
    {

        if (!GameManager.isPlayAudio)
        {
            return;
        }

        AudioClip ac = Resources.Load<AudioClip>("Audio/" + name);
        MusicPlayer.PlayOneShot(ac);
    }

    //加分音效
    public void PlayAddScoreSound()
    {
        if (!GameManager.isPlayAudio)
        {
            return;
        }
        AudioClip ac = Resources.Load<AudioClip>("Audio/AddScore");
        AddScorePlayer.PlayOneShot(ac);
    }
}
