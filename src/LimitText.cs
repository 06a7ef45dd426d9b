using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Typewriter text: reveals OriginText at ShowOneTextPerSecond characters per second, on unscaled
/// time so it still runs while the game is paused.
/// </summary>
public class LimitText : DALLETROBase
{
	public string OriginText;
	public LockFloat ShowOutLenth;
	public float ShowOneTextPerSecond = 5;
	public Text Shower;
	public int CheckedIndex;
	public bool Over
	{
		get
		{
			return ShowOutLenth.V == ShowOutLenth.max;
		}
	}

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
		// The bounds are reset each frame because OriginText can change through SetNewText.
		ShowOutLenth.min = 0;
		ShowOutLenth.max = OriginText.Length;
		ShowOutLenth.V += Time.unscaledDeltaTime * ShowOneTextPerSecond;
		var id = (int)ShowOutLenth.V;
		var shown = OriginText.Substring (0, id);
		if (CheckedIndex < id) {
			for(int i =CheckedIndex;i<id;i++){
				if(OriginText[i]=='\n'||OriginText[i]==' '){
					// Newlines and spaces give a free extra character, so blanks do not slow the
					// reveal.
					ShowOutLenth.V++;
				}
			}
			// Each character is checked only once, so a blank is not counted again on later
			// frames.
			CheckedIndex = id;
		}
		Shower.text = shown;
	}
	/// <summary>
	/// Starts the new text from its first character.
	/// </summary>
	public void SetNewText(string Text){
		OriginText=Text;
		ShowOutLenth.V=0;
		CheckedIndex=0;
	}
	public void ShowFullText(){
		ShowOutLenth.V=ShowOutLenth.max;
	}
}
