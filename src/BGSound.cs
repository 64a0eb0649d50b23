/*
 * Keeps one set of audio sources alive across scene loads and switches the looping music themes,
 * so starting one theme stops another. The first instance becomes Instance and survives loads;
 * callers reach the sources only through Instance.
 */
using UnityEngine;

public class BGSound : MonoBehaviour
{
    private static BGSound instance = null;

    public static BGSound Instance
    {
        get { return instance; }
    }

    public AudioSource BG_Sound;
    public AudioSource BT_Sound;
    public AudioSource Halloween_Sound;
    public AudioSource Port_Sound;
    public AudioSource ClaimChallenge;
    public AudioSource CountDown_Timer;
    public AudioSource CollectItem;
    public AudioSource CarBlast;
    public AudioSource StarSound;

    void Awake()
    {
        // A copy arriving with a newly loaded scene destroys itself, so the first copy's sources
        // keep playing without a restart.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }
        DontDestroyOnLoad(this.gameObject);
    }

    public void Play_BG_Sound()
    {
        // The isPlaying check keeps repeat calls from restarting the track; the other theme is
        // stopped only when this one actually starts.
        if (!BG_Sound.isPlaying)
        {
            BG_Sound.Play();
            Halloween_Sound.Stop();
        }
    }

    public void Stop_BG_Sound()
    {
        BG_Sound.Stop();
    }

    public void Play_Halloween_Sound()
    {
        if (!Halloween_Sound.isPlaying)
        {
            Halloween_Sound.Play();
            BG_Sound.Stop();
        }
    }

    public void Stop_Halloween_Sound()
    {
        Halloween_Sound.Stop();
    }

    public void Play_Port_Sound()
    {
        if (!Port_Sound.isPlaying)
        {
            Port_Sound.Play();
            BG_Sound.Stop();
        }
    }

    public void Stop_Port_Sound()
    {
        Port_Sound.Stop();
    }

    public void BT_Sound_Effect()
    {
        BT_Sound.Play();
    }
}
