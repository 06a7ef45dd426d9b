/*
 * Edits the story script in an InputField. Start loads the text kept in StoryScriptImporter.data3,
 * and RunStory stores the edited text there and reloads the active scene so the script runs again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class AVG_v2Editor : MonoBehaviour
{

    public InputField Editor;
    void Start ()
    {
		if (!string.IsNullOrEmpty(StoryScriptImporter.data3))
        {
            Editor.text = StoryScriptImporter.data3;
        }
	}
	
	void Update () {
	
	}
    public void RunStory()
    {
        StoryScriptImporter.data3 = Editor.text;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
