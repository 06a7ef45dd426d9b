/*
 * Runs a 3-by-3 grid dodge minigame while the main table's Playing flag is off; the player steps
 * between cells with the arrow keys. Bombs are scheduled on each PutDanger firing, either one
 * random cell at a time or from quizzes whose cell groups are drawn in random order. Bomb receives
 * a detonated cell and ends the game as a loss when it is the player's cell. After NeedQuiz
 * quizzes, the game waits for every pending cell and then ends as a win. GameOver restores the
 * saved time and, one second later, resumes the table and destroys this object.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Skill_Jiugongge : DALLETROBase
{
    GameTable2 table;
    public DangerBox[] DangerBoxz;
    public float Speed = 10;
    public int PlayerX;
    public int PlayerY;
    public GameObject Player;
    public bool Moving;
    public List<Quiz> Quizz = new List<Quiz>();
    public int NeedQuiz = 3;
    public Trigger.Time PutDanger;
    public Color WaitToBombColor;
    public Color NormalColor;
    public BombMode aBombMode;
    Quiz nowQuiz;
    public int TheQuiz;
    public enum BombMode { OneOneRandom, QuizPutter }
    public bool WaitForEnd;
    public bool PlayerDead;
    public int poCount;
    public Sprite DeadSprite;
    public Image PlayerImage;
    public Animator PlayerAnimator;
    private void OnEnable()
    {
        table = GameTable2.Table;
        table.aPlayerHelperAI.aGameHelperz.CreateInfomation("大逃殺吧!");
        // Read from t.total here; GameOver writes it back into t.myTotal.
        startTime = t.total;
        // Cleared here and set back to true only by GameOver's delayed callback.
        table.Playing = false;
        nowQuiz = null;
        WaitForEnd = false;

    }
    void Update()
    {
        PlayerWalk();
        if (!WaitForEnd)
        {
            DangerLogic();
        }
        else
        {
            // The gameover flag stops the win path from calling GameOver a second time, or after a
            // loss has already ended the game.
            if (!gameover)
            {
                if (WaitAllBombOver())
                {
                    print("win");
                    GameOver();
                }
            }

        }

    }

    /// <summary>
    /// Returns true when no cell is still waiting to explode, which includes an empty array.
    /// </summary>
    bool WaitAllBombOver()
    {
        bool R = true;
        foreach (var item in DangerBoxz)
        {
            if (item.WaitToBombIs)
            {
                R = false;
                break;
            }
        }
        return R;
    }

    void DangerLogic()
    {
        if (PutDanger.Trigger())
        {
            switch (aBombMode)
            {
                case BombMode.OneOneRandom:
                    // In this mode a cell already counting down is skipped, so a firing can
                    // schedule nothing.
                    DangerBox dbox = stochastic.Child(DangerBoxz);
                    if (!dbox.WaitToBombIs)
                        dbox.SetBombAfter(6);
                    break;
                case BombMode.QuizPutter:
                    // A firing with no current quiz only draws one, and its groups start on later
                    // firings. With Quizz empty and fewer than NeedQuiz quizzes finished, this
                    // mode keeps idling.
                    if (nowQuiz == null)//沒題目了
                    {
                        if (Quizz.Count > 0)//有題目就取一題
                        {
                            nowQuiz = stochastic.Child(Quizz);
                            Quizz.Remove(nowQuiz);
                        }
                    }
                    else
                    {
                        // Draws and removes one group per firing, so a quiz with three groups
                        // takes three firings. SetBomb entries index DangerBoxz, the same array
                        // PlayerWalk reads at PlayerX + 3 * PlayerY.
                        Quiz.Po currentPo = stochastic.Child(nowQuiz.PoZ);
                        nowQuiz.PoZ.Remove(currentPo);
                        for (int i = 0; i < currentPo.SetBomb.Length; i++)
                        {
                            var box = DangerBoxz[currentPo.SetBomb[i]];
                            box.SetBombAfter(nowQuiz.Interval);
                            poCount++;
                        }
                        if (nowQuiz.PoZ.Count == 0)
                        {
                            poCount = 0;
                            nowQuiz = null;
                            TheQuiz++;
                            if (TheQuiz >= NeedQuiz)
                            {
                                WaitForEnd = true;
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
        }

    }
    bool gameover;
    /// <summary>
    /// poCount is decremented before the gameover check, so explosions after the end still count
    /// down.
    /// </summary>
    public void Bomb(DangerBox dbox)
    {
        poCount--;
        if (!gameover)
        {
            // Compares against the player's target cell, which changes as soon as a step starts,
            // not when the player arrives.
            if (dbox.X == PlayerX && dbox.Y == PlayerY)
            {
                table.PlayerBeHit(0, 1, 2);
                table.aWoman.PrettyHurt();
                PlayerDead = true;
                print("dead");
                GameOver();
                // Runs after GameOver, which only schedules the teardown, so the HP cut to 20%
                // still applies.
                table.aPlayerInfomation.HP.V *= 0.2f;
            }
        }
    }
    float startTime;
    float endTime;
    void GameOver()
    {
        gameover = true;
        t.myTotal = startTime;
        synchronous.CallAfterTime(synchronous.behaviour, () =>
        {
            table.Playing = true;
            Destroy(gameObject);
        }, 1);
    }
    void PlayerWalk()
    {


        // Input is read only between steps, so one key press commits a full move to the next cell.
        if (!Moving)//不移動時
        {
            if (!PlayerDead)
            {
                if (Input.GetKey(KeyCode.RightArrow))
                {
                    Moving = true;
                    PlayerX++;
                }
                else if (Input.GetKey(KeyCode.LeftArrow))
                {
                    Moving = true;
                    PlayerX--;
                }
                else if (Input.GetKey(KeyCode.UpArrow))
                {
                    Moving = true;
                    PlayerY--;
                }
                else if (Input.GetKey(KeyCode.DownArrow))
                {
                    Moving = true;
                    PlayerY++;
                }
            }
            else
            {
                PlayerAnimator.enabled = false;
                PlayerImage.sprite = DeadSprite;
            }

            // Clamps to 0..2. A press toward an edge still sets Moving, but the move targets the
            // current cell and ends on the same frame.
            PlayerX = vc.Lock(PlayerX, 0, 2);
            PlayerY = vc.Lock(PlayerY, 0, 2);
        }
        if (Moving)
        {
            // Cells are stored row by row: column 2, row 1 is index 2 + 3 * 1 = 5.
            DangerBox nowDangerBox = DangerBoxz[PlayerX + 3 * PlayerY];
            Player.transform.position = Vector2.MoveTowards(Player.transform.position, nowDangerBox.transform.position, Speed * t.delta);
            // Exact equality works because MoveTowards returns the target itself once the
            // remaining distance fits within one step.
            if (Equals((Vector2)Player.transform.position,  (Vector2)nowDangerBox.transform.position))
            {
                Moving = false;
            }
        }
    }
}
/// <summary>
/// 給大逃殺吧使用的題目
/// </summary>
[System.Serializable]
public class Quiz
{ 
    /// <summary>
    /// One group of cells bombed together when drawn; SetBomb holds indexes into
    /// Skill_Jiugongge.DangerBoxz.
    /// </summary>
    [System.Serializable]
    public class Po
    {
        public int[] SetBomb;
    }

    public List<Po> PoZ = new List<Po>();
    /// <summary>
    /// Passed to SetBombAfter for every cell in every group of this quiz.
    /// </summary>
    public float Interval = 0.5f;
}
