/*
 * Plays one looping background track on a scene object named "BGM", which sound.Play creates and
 * each member finds again by name. Play fades through the AudioControl on that object. An empty
 * name sets it to Downing. A first track starts silent and set to Uping. A later track is stored
 * as NewSound while the current one goes Downing. StrongPlay skips the fade and swaps, plays or
 * pauses the clip directly. Every path except Play's empty-name fade-out leaves the source
 * looping.
 */
using UnityEngine;

public class BGM
{

    public static readonly string BGMGameObjectName = "BGM";
    public static GameObject BGMObject
    {
        get
        {
            // Goes through scene.Get, which logs and returns null when nothing has this name, so
            // the members below expect the object to exist.
            return scene.Get(BGMGameObjectName);
        }
    }


    public static bool IsAlready
    {
        get
        {
            GameObject bgmObject = BGMObject;
            // True once the playback position has reached the clip's length.
            return (bgmObject.GetComponent<AudioSource>().time >= bgmObject.GetComponent<AudioSource>().clip.length);
        }
    }

    public static AudioControl.State nowState
    {
        get
        {
            return (BGMObject.GetComponent<AudioControl>().NowState);
        }
    }


    //漸弱
    /// <summary>
    /// 字串為空：Down
    /// 不為空：Up
    /// </summary>
    public static void Play(string Name)
    {
        // Checked before anything is created, so later steps know whether this call made the
        // object.
        bool createbefore = !scene.Contains(BGMGameObjectName);
        //存在則不建立
        if (createbefore)
        {
            if (string.IsNullOrEmpty(Name))
            {
                return;
            }
            else
            {
                var should = sound.Play(Name, BGMGameObjectName, false);
                // A fresh source starts muted so the Uping state set below can fade it in.
                should.volume = 0;
            }
        }

        GameObject go = BGMObject;
        AudioControl newControl = sub.Keep<AudioControl>(go);

        //空字串為下降
        if (string.IsNullOrEmpty(Name))
        {
            newControl.NowState = AudioControl.State.Downing;
            return;
        }

        newControl.ChangeVolumePerSecond = 1.0f;

        //建立前，代表剛下降，馬上轉上升
        if (createbefore)
        {
            // Nothing was playing before, so the new track fades straight in without waiting for a
            // fade-out.
            newControl.NowState = AudioControl.State.Uping;
        }
        else
        {
            //有放新歌曲
            if (!string.IsNullOrEmpty(Name))
            {
                // The new clip is stored on the control while the current one goes Downing.
                newControl.NewSound = data.GetMusic(Name);
            }
            newControl.NowState = AudioControl.State.Downing;
        }

        //循環
        go.GetComponent<AudioSource>().loop = true;
    }
    //強制
    public static void StrongPlay(string Name)
    {
        bool createbefore = !scene.Contains(BGMGameObjectName);

        //存在則不建立
        if (createbefore)
        {
            // A newly made source plays at once at Volume_MultiplyType, with no fade.
            sound.Play(Name, BGMGameObjectName, false).loop = true;
            return;
        }

        GameObject go = BGMObject;
        //建立前，代表剛下降，馬上轉上升
        if (!createbefore)
        {
            //有放新歌曲
            if (!string.IsNullOrEmpty(Name))
            {
                go.GetComponent<AudioSource>().clip = (data.GetMusic(Name));
                go.GetComponent<AudioSource>().Play();
            }
            else
            {
                go.GetComponent<AudioSource>().Pause();
            }

            //循環
            go.GetComponent<AudioSource>().loop = true;
        }
    }
}
