/*
 * Keeps one persistent manager with two AudioSources, one for one-shot sound effects and one
 * looping for music. Clips load from Sound/Se/ or Sound/Bgm/ by enum name, and a fade counter lets
 * a new PlayBgm or StopBgm cancel a fade already running.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Sound effects and music through AudioSources; clips are loaded by the enum's name.
/// </summary>
public class SoundMgr : MonoBehaviour
{
    public static SoundMgr I { get; private set; }

    private AudioSource m_SeSource;
    private AudioSource m_BgmSource;
    /// <summary>
    /// Music volume target: 1 normally, 0.3 while DoMinSound is lowering it.
    /// </summary>
    private float m_BgmVolume = 1f;

    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;
        DontDestroyOnLoad(gameObject);

        m_SeSource = gameObject.AddComponent<AudioSource>();
        m_BgmSource = gameObject.AddComponent<AudioSource>();
        m_BgmSource.loop = true;
    }

    public void PlaySe(SeType _type, float _vol = 1f, float _pitch = 1f, float _delay = 0f)
    {
        if (_type == SeType.None)
        {
            return;
        }
        AudioClip clip = Resources.Load<AudioClip>("Sound/Se/" + _type.ToString());
        if (_delay > 0f)
        {
            // The clip is loaded now but played after the delay on unscaled time.
            DOVirtual.DelayedCall(_delay, () => PlayOneShot(clip, _vol, _pitch), true);
        }
        else
        {
            PlayOneShot(clip, _vol, _pitch);
        }
    }

    private void PlayOneShot(AudioClip _clip, float _vol, float _pitch)
    {
        m_SeSource.pitch = _pitch;
        m_SeSource.PlayOneShot(_clip, _vol);
    }

    public void PlayBgm(BgmType _type)
    {
        // 進行中のフェードを止める
        m_FadeNo++;
        // Volume is reset to the current target, since a fade may have lowered it.
        m_BgmSource.clip = Resources.Load<AudioClip>("Sound/Bgm/" + _type.ToString());
        m_BgmSource.volume = m_BgmVolume;
        m_BgmSource.Play();
    }

    public void StopBgm(float _fadeTime)
    {
        m_FadeNo++;
        StartCoroutine(FadeBgm(_fadeTime, m_FadeNo));
    }

    //一定時間BGMを下げる
    public void DoMinSound(float _time)
    {
        m_BgmVolume = 0.3f;
        m_BgmSource.volume = m_BgmVolume;
        // After _time unscaled seconds the target returns to 1, applied only if music is still
        // playing; otherwise the next PlayBgm uses it.
        DOVirtual.DelayedCall(_time, () =>
        {
            m_BgmVolume = 1f;
            if (m_BgmSource.isPlaying)
            {
                m_BgmSource.volume = m_BgmVolume;
            }
        }, true);
    }

    /// <summary>
    /// Bumped by each PlayBgm and StopBgm; a fade whose number no longer matches quits without
    /// stopping the music.
    /// </summary>
    private int m_FadeNo;

    private IEnumerator FadeBgm(float _fadeTime, int _fadeNo)
    {
        float start = m_BgmSource.volume;
        float timer = 0f;
        while (timer < _fadeTime)
        {
            yield return null;
            if (_fadeNo != m_FadeNo)
            {
                yield break;
            }
            timer += Time.unscaledDeltaTime;
            // Fades from the starting volume to zero on unscaled time: from 1 over 2 seconds, 0.5
            // seconds in gives 0.75. A zero time skips the loop and stops at once.
            m_BgmSource.volume = Mathf.Lerp(start, 0f, timer / _fadeTime);
        }
        m_BgmSource.Stop();
    }
}
