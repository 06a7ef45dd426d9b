/*
 * Fills the AVG_v2 component on the same object with a story script, then calls ParseData.
 * aImportType selects the source: a TextAsset, an inspector string, or the static data3.
 */
using UnityEngine;

public class StoryScriptImporter : MonoBehaviour {

	// Use this for initialization
	void Start () {
        AVG_v2 avg_v2 = GetComponent<AVG_v2>();
        // With an unlisted import type, StoryScript is left as it was, but ParseData still runs.
        switch (aImportType)
        {
            case ImportType.TextAsset:
                avg_v2.StoryScript = data.text;
                print(data.name + " 資料匯入腳本。");
                break;
            case ImportType.String:
                avg_v2.StoryScript = data2;
                print("資料匯入腳本。");
                break;
            case ImportType.StaticString:
                avg_v2.StoryScript = data3;
                print("資料匯入腳本。");
                break;
            default:
                break;
        }
        
        avg_v2.ParseData();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    public TextAsset data;
    public string data2;
    /// <summary>
    /// Static, so one value is shared by every importer and can be set before this component
    /// starts.
    /// </summary>
    public static string data3=string.Empty;
    public ImportType aImportType;
    public enum ImportType
    {
        TextAsset, String, StaticString
    }
}
