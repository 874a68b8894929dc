/*
 * Central audio helper reached through static members: Start looks up one BGM and four SE objects
 * by scene path and copies the inspector clips into static arrays, after which the static play,
 * stop, volume and pitch methods drive those AudioSources from anywhere. Sound effects either
 * rotate over three channels, so up to three can overlap, or use a fourth dedicated channel; the
 * current BGM index is tracked for checkBGM.
 */
using UnityEngine;

public class SoundCode : MonoBehaviour
{
    public AudioClip[] bgmClip = new AudioClip[8];
    public AudioClip[] seClip = new AudioClip[32];

    public static GameObject objectSoundBGM, objectSoundSE0, objectSoundSE1, objectSoundSE2, objectSoundSE3;

    /// <summary>
    /// Only BGM 0–1 and SE 0–6 are filled by Start; other entries stay null.
    /// </summary>
    public static AudioClip[] audioClipBgm = new AudioClip[8];
    public static AudioClip[] audioClipSe = new AudioClip[32];

    /// <summary>
    /// -1 means no BGM is playing; it is the initial value and is restored by stopBGM.
    /// </summary>
    public static int bgm_index = -1;
    /// <summary>
    /// Next rotating SE channel, cycling 0, 1, 2.
    /// </summary>
    public static int se_count;

    //初始化
    public virtual void Start()
    {
        objectSoundBGM = GameObject.Find("System/AudioBGM");
        objectSoundSE0 = GameObject.Find("System/AudioSE0");
        objectSoundSE1 = GameObject.Find("System/AudioSE1");
        objectSoundSE2 = GameObject.Find("System/AudioSE2");
        objectSoundSE3 = GameObject.Find("System/AudioSE3");

        // Instantiate makes copies of the inspector clips, and the static methods play these
        // copies.
        audioClipBgm[0] = Instantiate(bgmClip[0]) as AudioClip;
        audioClipBgm[1] = Instantiate(bgmClip[1]) as AudioClip;

        audioClipSe[0] = Instantiate(seClip[0]) as AudioClip;
        audioClipSe[1] = Instantiate(seClip[1]) as AudioClip;
        audioClipSe[2] = Instantiate(seClip[2]) as AudioClip;
        audioClipSe[3] = Instantiate(seClip[3]) as AudioClip;
        audioClipSe[4] = Instantiate(seClip[4]) as AudioClip;
        audioClipSe[5] = Instantiate(seClip[5]) as AudioClip;
        audioClipSe[6] = Instantiate(seClip[6]) as AudioClip;
    }

    //自定义函数(播放BGM) 
    public static void playBGM(int num, bool loop_flag)
    {
        AudioSource audioSource = null;

        audioSource = (AudioSource)objectSoundBGM.GetComponent(typeof(AudioSource));
        // Assigning a new clip and calling Play replaces whatever BGM was playing.
        audioSource.clip = audioClipBgm[num];
        audioSource.loop = loop_flag;
        audioSource.Play();

        bgm_index = num;
    }

    //自定义函数(停止BGM)
    public static void stopBGM()
    {
        AudioSource audioSource = null;

        audioSource = (AudioSource)objectSoundBGM.GetComponent(typeof(AudioSource));
        audioSource.Stop();

        bgm_index = -1;
    }

    //检查音频
    public static int checkBGM()
    {
        return bgm_index;
    }

    //自定义函数(播放SE)
    public static void playSE(int num, bool count_use)
    {
        AudioSource audioSource = null;

        // With count_use the three rotating channels are used in turn, e.g. four calls use SE0,
        // SE1, SE2, then SE0 again, cutting off its earlier sound; without it every call reuses
        // SE3.
        if (count_use == true)
        {
            if (se_count == 0)
                audioSource = (AudioSource)objectSoundSE0.GetComponent(typeof(AudioSource));

            if (se_count == 1)
                audioSource = (AudioSource)objectSoundSE1.GetComponent(typeof(AudioSource));

            if (se_count == 2)
                audioSource = (AudioSource)objectSoundSE2.GetComponent(typeof(AudioSource));

            se_count++;
            if (se_count >= 3)
                se_count = 0;
        }
        else
        {
            audioSource = (AudioSource)objectSoundSE3.GetComponent(typeof(AudioSource));
        }

        //playSE
        audioSource.clip = audioClipSe[num];
        // Effects never loop, whatever the source was set to before.
        audioSource.loop = false;
        audioSource.Play();
    }

    //自定义函数(停止SE)
    public static void stopSE()
    {
        AudioSource audioSource = null;

        // Stops all four SE channels but leaves se_count where it is.
        audioSource = (AudioSource)objectSoundSE0.GetComponent(typeof(AudioSource));
        audioSource.Stop();
        audioSource = (AudioSource)objectSoundSE1.GetComponent(typeof(AudioSource));
        audioSource.Stop();
        audioSource = (AudioSource)objectSoundSE2.GetComponent(typeof(AudioSource));
        audioSource.Stop();
        audioSource = (AudioSource)objectSoundSE3.GetComponent(typeof(AudioSource));
        audioSource.Stop();
    }

    //自定义函数(设置BGM声音大小)
    public static void setBGMVolume(float data)
    {
        AudioSource audioSource = null;

        audioSource = (AudioSource)objectSoundBGM.GetComponent(typeof(AudioSource));
        audioSource.volume = data;
    }

    //自定义函数(设置SE声音大小)
    public static void setSEVolume(float data)
    {
        AudioSource audioSource0 = null;
        AudioSource audioSource1 = null;
        AudioSource audioSource2 = null;
        AudioSource audioSource3 = null;

        // One volume is applied to all four SE channels; the BGM source is set separately by
        // setBGMVolume.
        audioSource0 = (AudioSource)objectSoundSE0.GetComponent(typeof(AudioSource));
        audioSource1 = (AudioSource)objectSoundSE1.GetComponent(typeof(AudioSource));
        audioSource2 = (AudioSource)objectSoundSE2.GetComponent(typeof(AudioSource));
        audioSource3 = (AudioSource)objectSoundSE3.GetComponent(typeof(AudioSource));
        audioSource0.volume = data;
        audioSource1.volume = data;
        audioSource2.volume = data;
        audioSource3.volume = data;
    }

    //自定义函数(设置BGM速度)
    public static void setBGMPitch(float data)
    {
        AudioSource audioSource = null;

        audioSource = (AudioSource)objectSoundBGM.GetComponent(typeof(AudioSource));
        // Pitch changes both the speed and the tone of the playing BGM.
        audioSource.pitch = data;
    }

    public virtual void Main()
    {
    }
}
