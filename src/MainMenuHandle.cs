using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Shows and hides the About panel.
/// </summary>
public class MainMenuHandle : DALLETROBase {
	public GameObject About;
// Use this for initialization
void Start () {
}
// Update is called once per frame
void Update () {
}
public void ToggleAbout(){
	About.SetActive(!About.activeSelf);
}
}
