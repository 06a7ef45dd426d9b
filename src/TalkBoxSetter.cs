/*
 * In Awake, before any Start runs, assigns the TalkBox its script, loaded through data from
 * talkData/ plus the static WantImportTalkBoxData name. The default name is shop, so TalkBox's
 * Start parses that script unless another name is set first.
 */
using UnityEngine;

public class TalkBoxSetter : DALLETROBase {
    const string ParentPath = "talkData";
    public static string WantImportTalkBoxData = "shop";
    public TalkBox aTalkBox;
    void Awake() {
       aTalkBox.StoryScript = data.GetText(ParentPath  + "/" + WantImportTalkBoxData);
    }

    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
