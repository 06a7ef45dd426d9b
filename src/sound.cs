/*
 * Plays clips from AudioSources on new child objects placed at the scene's AudioListener, at the
 * shared Volume_MultiplyType. Name-based calls load the clip through data.GetMusic. The object
 * name lets BGM and other callers find the source again. Most overloads schedule the object's
 * destruction after the clip ends. The overload taking OverDestroy can keep it, which BGM uses.
 */
using UnityEngine;

public class sound
{
    /// <summary>
    /// Read when a source is created, so a later change does not affect sounds already playing.
    /// </summary>
    public static float Volume_MultiplyType = 1.0f;

    public static AudioListener FindListener()
    {
        //找場景上帶有listener的物件
        AudioListener listener = Object.FindObjectOfType<AudioListener>();
        // Logs "Null" when no listener exists. Callers still use the result to parent the new
        // object.
        report.WarnNull(listener);
        return listener;
    }

    //播放一次並銷毀。
    public static AudioSource Play(string SoundName)
    {
        // The object is named "sound_" plus the sound name, so "hit" becomes "sound_hit".
        return Play(SoundName, GetNormalName(SoundName));
    }
    public static AudioSource Play(string SoundName, string NameIt)
    {
        return Play(data.GetMusic(SoundName), NameIt);
    }
    public static AudioSource Play(AudioClip SoundName)
    {
        return Play(SoundName, GetNormalName(SoundName.name));
    }



    //設置是名稱而不是ＡｕｄｉｏｃＬｉｐ，
    /*因為Destroy無法搞定AC，要是有一個唯一名字，便可以

          */
    public static AudioSource Play(string SoundName, string NameIt, bool OverDestroy)
    {
        // An empty name returns null before any object is made.
        if (string.IsNullOrEmpty(SoundName))
        {
            return null;
        }

        AudioListener listener = FindListener();

        //做容器用的東西，保證再用完時能回收這個物體
        GameObject picGO = new GameObject();
        // Marked before it is parented under the listener.
        Object.DontDestroyOnLoad(picGO);
        picGO.name = NameIt;
        picGO.transform.parent = listener.gameObject.transform;
        picGO.transform.localPosition = Vector3.zero;

        //AudioSource播放AudioClip
        AudioSource audio = picGO.AddComponent<AudioSource>();
        audio.clip = data.GetMusic(SoundName);
        audio.volume = Volume_MultiplyType;
        audio.Play();

        if (OverDestroy)
        {
            // Destroyed one second after the clip's length, so a 2.5 s clip is removed at 3.5 s.
            // With false, the object stays until something removes it.
            Object.Destroy(picGO, audio.clip.length + 1);
        }
        return audio;
    }
    public static AudioSource Play(AudioClip SoundName, string NameIt)
    {
        if (!SoundName)
        {
            return null;
        }

        AudioListener listener = FindListener();

        //做容器用的東西，保證再用完時能回收這個物體
        GameObject picGO = new GameObject();
        picGO.name = NameIt;
        picGO.transform.parent = listener.gameObject.transform;
        picGO.transform.localPosition = Vector3.zero;

        //AudioSource播放AudioClip
        AudioSource audio = picGO.AddComponent<AudioSource>();
        audio.clip = SoundName;
        audio.volume = Volume_MultiplyType;
        audio.Play();

        // This overload always schedules destruction, with the same one-second margin.
        Object.Destroy(picGO, audio.clip.length + 1);
        return audio;
    }

    //防止載入跳一樣的音
    public static AudioSource PlayEasy(AudioClip Sound)
    {

        AudioListener listener = FindListener();

        //做容器用的東西，保證再用完時能回收這個物體
        GameObject picGO = new GameObject();
        picGO.name = Sound.name;
        picGO.transform.parent = listener.gameObject.transform;
        picGO.transform.localPosition = Vector3.zero;

        //AudioSource播放AudioClip
        AudioSource audio = picGO.AddComponent<AudioSource>();
        // Each call plays its own copy of the clip. Both the object and the copy are destroyed
        // exactly at the clip's length, with no extra margin.
        audio.clip = Object.Instantiate(Sound) as AudioClip;
        audio.volume = Volume_MultiplyType;
        audio.Play();

        Object.Destroy(picGO, audio.clip.length);
        Object.Destroy(audio.clip, audio.clip.length);

        return audio;
    }

    public static string GetNormalName(string name)
    {
        return "sound_" + name;
    }
}
