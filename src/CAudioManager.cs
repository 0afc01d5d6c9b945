using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Pairs a lookup key with a clip in the inspector.
/// </summary>
[Serializable]
public class AudioSerial
{
    public string hash;
    public AudioClip clip;
}

/// <summary>
/// Singleton audio player. One reused music source and one new GameObject per sound effect.
/// </summary>
public class CAudioManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so the last instance to wake wins.
    /// </summary>
    public static CAudioManager Inst;

    public AudioSerial[] _musicList; //ex: background_music;
    public AudioSerial[] _sfxList; //cliks and chemical noises

    // Reference to many AudioSources
    List<AudioSource> _SFXsources;

    //Reference to one audio source
    AudioSource _musicSource;

    //Reference to the mixer Groups
    public AudioMixerGroup _musicMixer;
    public AudioMixerGroup _fxMixer;

    //Reference to the main mixer
    public AudioMixer _masterMixer;

    //Control SFX and MUSIC
    private bool _music;
    private bool _fx;

    [SerializeField]
    private bool _playSongOfAwake;
    // Use this for initialization
    void Awake () {
        _music = true;
        _fx = true;
        Inst = this;
        _SFXsources = new List<AudioSource>();
    }

    private void Start() {
        // Depends on a music entry keyed "Ambiente".
        if(_playSongOfAwake)
            PlayMusic("Ambiente");
    }

    // Make a container for the music source
    void MakeMusicSource()
    {
        // Created lazily on first play. It is a separate root object, so it is not destroyed with
        // this manager.
        GameObject source = new GameObject("Music Source");
        _musicSource = source.AddComponent<AudioSource>();
        _musicSource.outputAudioMixerGroup = _musicMixer;
    }

    // Get music clip with the hash
    AudioClip GetMusicClip(string hash)
    {
        // Linear search where the first match wins. An unknown hash returns null, and playing a
        // null clip is silent.
        for (int i = 0; i < _musicList.Length; i++)
        {
            if (_musicList[i].hash == hash)
            {
                return _musicList[i].clip;
            }
        }
        return null;
    }

    // Get SFX clip with the hash
    AudioClip GetSFXClip(string hash)
    {
        for (int i = 0; i < _sfxList.Length; i++)
        {
            if (_sfxList[i].hash == hash)
            {
                return _sfxList[i].clip;
            }
        }
        return null;
    }

    // Play an audio and loop it if we want
    public void PlayMusic(string hash, bool loops = true, Vector3 pos = default(Vector3))
    {
        // Check if there is a container if not generate it
        if (_musicSource == null)
        {
            MakeMusicSource();
        }
        // Replaces whatever is playing. A null clip stops the sound.
        _musicSource.clip = GetMusicClip(hash);
        _musicSource.loop = loops;
        _musicSource.transform.position = pos;
        _musicSource.Play();
    }

    // Stop music playing
    public void StopMusic()
    {
        // Nothing to stop if no music has ever been played, since the source is only made by PlayMusic.
        if (_musicSource != null)
            _musicSource.Stop();
    }

    // Play audio SFX at point
    public void PlaySFX(string hash, bool loops = false,Vector3 pos = default(Vector3))
    {
        // The GameObject is named after the hash, which is how StopSFX finds it later.
        GameObject source = new GameObject(hash);
        AudioSource audio = source.AddComponent<AudioSource>();
        audio.outputAudioMixerGroup = _fxMixer;
        audio.clip = GetSFXClip(hash);
        audio.loop = loops;
        audio.transform.position = pos;
        audio.Play();
        // One-shot sources are also added to the list. Destroyed ones are dropped on the next play.
        _SFXsources.RemoveAll(_source => _source == null);
        _SFXsources.Add(audio);
        // A hash with no clip is silent and its object is destroyed at once.
        if (!loops && audio != null)
            Destroy(audio.gameObject, audio.clip != null ? audio.clip.length : 0f);
    }

    // Simple method to play a SFX from anywhere
    public void PlaySFXSimple( string hash)
    {
        PlaySFX(hash, false);
    }

    // Stop a sound but we need to provide with the clip hash
    public void StopSFX(string hash)
    {
        // Stops only the first live source with this name.
        for (int i = 0; i < _SFXsources.Count; i++)
        {
            if (_SFXsources[i] != null && _SFXsources[i].name == hash)
            {
                _SFXsources[i].Stop();
                Destroy(_SFXsources[i].gameObject);
                break;
            }
        }
    }

    // Stop all sound
    public void StopAllSFX()
    {
        for (int i = 0; i < _SFXsources.Count; i++)
        {
            if (_SFXsources[i] != null)
                Destroy(_SFXsources[i].gameObject);
        }
        _SFXsources.Clear();
    }

    //Turn on and off the music
    public void MusicControl()
    {
        // The click plays before the mute takes effect.
        Inst.PlaySFX("Button2");
        if(_music)
        {
            _music = false;
            // -80 dB is effectively silence. Turning music back on restores -20 dB, not the
            // mixer's original value. Requires an exposed "musicVol" parameter.
            _masterMixer.SetFloat("musicVol", -80);
        }
        else
        {
            _music = true;
            _masterMixer.SetFloat("musicVol", -20);
        }
    }

    public void SfxControl()
    {
        Inst.PlaySFX("Button2");
        if (_fx)
        {
            _fx = false;
            _masterMixer.SetFloat("fxVol", -80);
        }
        else
        {
            _fx = true;
            // The restore level for effects is -13 dB, which differs from the music's -20.
            // Requires an exposed "fxVol" parameter.
            _masterMixer.SetFloat("fxVol", -13);
        }
    }
}
