/*
 * Fills the end-of-battle screen from the finished Game. Start picks the win or lose face and
 * text, OnEnable shows max combo and end time, and Update counts each icon score up toward its
 * final value. After WaitTimeLength, a tip appears. Any key then returns to the map or, for the
 * ending special, loads the epilogue talk data and opens the story scene.
 */
using UnityEngine;
using UnityEngine.UI;
public class EndShow : DALLETROBase
{
	public Game mainGame;
	public Text TimeText;
	public Text ArcherText;
	public Text HeartText;
	public Text MagicText;
	public Text SaberText;
	public Text ThiefText;
	public Text MaxComboText;
	public float ArcherScore,HeartScore,MagicScore,SaberScore,ThiefScore;
	public string FormatText = "0000";
	public float Speed = 100;
	public Text WinOrLoseText;
	public Sprite WinFace;
	public Sprite LoseFace;
	public Image WinOrLoseFace;
	public string WinText = "Win";
	public string LoseText = "Lose";
	public float WaitTimeLength = 3;
	public float DisableKeyTime;
	public GameObject Tip;
	void Start ()
	{
		// Update ignores key presses until t.total reaches this moment.
		DisableKeyTime = t.total + WaitTimeLength;
		// Any other result leaves the face and text as they were set in the scene.
		switch (mainGame.finalWinOrLose)
		{
			case Game.WinOrLose.Win:
			WinOrLoseFace.sprite = WinFace;
			WinOrLoseText.text = WinText;
			break;
			case Game.WinOrLose.Lose:
			WinOrLoseFace.sprite = LoseFace;
			WinOrLoseText.text = LoseText;
			break;		
		}
	}
	void OnEnable ()
	{
		MaxComboText.text = GameTable2.Table.aComboSystem.MaxCombo.ToString("0");
		TimeText.text = mainGame.TimeEnd.ToString("0");
	}
	void Update ()
	{
		// Each score moves at most Speed * t.delta per frame toward its counter. With Speed 100
		// and a counter of 250, t.delta must add up to 2.5 before the display settles.
		ArcherScore = Mathf.MoveTowards(ArcherScore,mainGame.Counter[TouchIcon.IconType.archer],t.delta * Speed);
		HeartScore = Mathf.MoveTowards(HeartScore, mainGame.Counter[TouchIcon.IconType.heart], t.delta * Speed);
		MagicScore = Mathf.MoveTowards(MagicScore, mainGame.Counter[TouchIcon.IconType.magic], t.delta * Speed);
		SaberScore = Mathf.MoveTowards(SaberScore, mainGame.Counter[TouchIcon.IconType.saber], t.delta * Speed);
		ThiefScore = Mathf.MoveTowards(ThiefScore, mainGame.Counter[TouchIcon.IconType.thief], t.delta * Speed);
		ArcherText.text = ArcherScore.ToString(FormatText);
		HeartText.text = HeartScore.ToString(FormatText);
		MagicText.text = MagicScore.ToString(FormatText);
		SaberText.text = SaberScore.ToString(FormatText);
		ThiefText.text = ThiefScore.ToString(FormatText);
		
		if (t.total >= DisableKeyTime)
		{
			if (!Tip.activeSelf)
			{
				Tip.SetActive(true);
			}
            if (Input.anyKey)
            {
                switch (Game.aSpecial)
                {
                    case Game.Special.none:
                        scene.Go("map");
                        break;
                    case Game.Special.ending:
                        StoryScriptImporter.data3 = data.GetText("talkData/尾聲").text;
                        scene.Go("AVG001");
                        break;
                }
            }
		}
	}
}
