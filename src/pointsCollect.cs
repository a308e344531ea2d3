/*
 * Tracks the score, the TNT stage banner and a timed ten-cup keg round, and turns results into
 * saved credits. Most methods branch on the PlayerPrefs key "selectedLevel". Levels 0 and 1 keep
 * the spinning bullseye island, level 2 spawns the keg cups and starts a timer, and -1 is only
 * scored in gameOver. whichMode writes that key and sets up the island, while receivePoints and
 * cupScored feed results in. gameOver and endGamePong save high scores, report to other scene
 * objects by SendMessage and count credits into "myCredits" one at a time.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class pointsCollect : UnityEngine.MonoBehaviour
{
    public UnityEngine.UI.Text pointstxt;

    public UnityEngine.UI.Text endPointsTxt;

    public UnityEngine.RectTransform levelTNTTxt;

    /// <summary>
    /// Displayed score. receivePoints raises it by one per counting step rather than all at once,
    /// so it lags the awarded total while the animation runs.
    /// </summary>
    public int points;

    /// <summary>
    /// Static total shared by every instance. receivePoints adds the full award, bonus included,
    /// before its counting delay, and resetPoints clears it.
    /// </summary>
    [NonSerialized]
    public static int staticPoints;

    public bool isWindMode;

    /// <summary>
    /// Score per credit step in gameOver. Points are integer-divided by it, so it must not be zero.
    /// </summary>
    public int creditDivider;

    /// <summary>
    /// Credits being paid out. gameOver and endGamePong each set it, count it into "myCredits" and
    /// then clear it to zero.
    /// </summary>
    public int creditEarnedInt;

    public UnityEngine.UI.Text creditsEarned;

    public UnityEngine.GameObject islandMesh;

    public UnityEngine.GameObject kegCups;

    public UnityEngine.UI.Text timeUI;

    public UnityEngine.UI.Text cupsLeftUI;

    public UnityEngine.Material[] islandGreen;

    public UnityEngine.Material[] islandBullseye;

    /// <summary>
    /// True only while a keg round runs. Update advances the timer display and listens for the J
    /// key only while it is set.
    /// </summary>
    bool startKegTimer;

    /// <summary>
    /// TNT stage shown in the level banner. It starts at 1 and is put back to 1 by
    /// animateTNTLevelTxtStart and gameOver.
    /// </summary>
    private int currentTNTLvl;

    /// <summary>
    /// Label placed before the remaining-cup count. It is set through translateCupsLeft.
    /// </summary>
    private string cupsLeft;

    private int min;

    private int sec;

    private int fraction;

    private float timecount;

    private float starttime;

    private int scoredCups;

    private float finalTime;

    /// <summary>
    /// Credit factor: 2 when the PlayerPrefs int "53" is 1, otherwise 1. It is read in Start and
    /// again in whichMode.
    /// </summary>
    private System.Int32
        multiplier;

    /// <summary>
    /// Streak counter for consecutive 5-point hits. -1 means no streak, so the first bullseye
    /// raises it to 0 and earns no bonus.
    /// </summary>
    [NonSerialized]
    public static int bullseyeMultiplier;

    /// <summary>
    /// Banner text cached before any stage number is appended. Each banner is rebuilt as this text,
    /// a space and the number, instead of growing on the previous one.
    /// </summary>
    private string levelString;

    public UnityEngine.Transform kegCupSpawnPos;

    /// <summary>
    /// Stores the localized cups-left label. It only shows after the next refresh of cupsLeftUI.
    /// </summary>
    public virtual void translateCupsLeft(string translation)
    {
        this.cupsLeft = translation;
    }

    /// <summary>
    /// Shows a score of 0, sets the credit factor and starts the TNT stage at 1.
    /// </summary>
    public virtual void Start()
    {
        this.points = 0;
        this.pointstxt.text = points.ToString("f0");
        currentTNTLvl = 1;

        if (UnityEngine.PlayerPrefs.GetInt("53") == 1)
        {
            this.multiplier = 2;
        }
        else
        {
            this.multiplier = 1;
        }

        levelString = this.levelTNTTxt.gameObject.GetComponent<UnityEngine.UI.Text>().text;
    }

    public virtual void Awake()
    {
        // Level 0 is forced first, so the resetKegCups call below only removes leftover cups and
        // never spawns a new set.
        UnityEngine.PlayerPrefs.SetInt("selectedLevel", 0);
        resetKegCups();
        bullseyeMultiplier = - 1;
    }

    public virtual void Update()
    {
        if ( this.startKegTimer )
        {
            // Example: a timecount of 125.37 gives min 2, sec 5 and fraction 3 (tenths), shown as
            // 02:05:03.
            this.timecount = UnityEngine.Time.time - starttime;
            this.min = (int)(timecount / 60);
            this.sec = (int)(timecount % 60);
            this.fraction = (int)((timecount * 10) % 10);
            this.timeUI.text = string.Format("{00:00}:{1:00}:{2:00}", min, sec, fraction);
        }

        // J ends a running keg round early through the same coroutine that scoring the tenth cup
        // starts.
        if (this.startKegTimer && UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.J))
        {
            StartCoroutine(this.endGamePong());
        }
    }

    /// <summary>
    /// Re-reads the banner label into levelString. Call it when the label text changes, before a
    /// stage number is appended.
    /// </summary>
    public virtual void UpdateLevelString()
    {
        this.levelString = this.levelTNTTxt.gameObject.GetComponent<UnityEngine.UI.Text>().text;
    }

    /// <summary>
    /// Applies a chosen level: it stores the level, sets wind mode for level 0 only and reshapes
    /// the island to match.
    /// </summary>
    public virtual void whichMode(int level)
    {
        if (UnityEngine.PlayerPrefs.GetInt("53") == 1)
        {
            this.multiplier = 2;
        }
        else
        {
            this.multiplier = 1;
        }

        UnityEngine.PlayerPrefs.SetInt("selectedLevel", level);

        if (level == 0)
        {
            this.isWindMode = true;
        }
        else
        {
            this.isWindMode = false;
        }

        // Levels 0 and 1 restart the island spin, remove any keg cups and stop the timer.
        if (UnityEngine.PlayerPrefs.GetInt("selectedLevel") < 2 && UnityEngine.PlayerPrefs.GetInt("selectedLevel") >= 0)
        {
            this.islandMesh.SendMessage("restartRotate");
            UnityEngine.GameObject g = UnityEngine.GameObject.Find("KegCups");
            if (g != null)
            {
                UnityEngine.Object.Destroy(g);
            }

            this.islandMesh.GetComponent<UnityEngine.MeshRenderer>().materials = this.islandBullseye;
            this.startKegTimer = false;
        }
        else
        {
            // Every other level halts the iTween spin and sets the y angle to 360 so the island
            // rests at a fixed angle with green materials. Only level 2 goes on to spawn cups.
            iTween.Stop(this.islandMesh);
            UnityEngine.Vector3 angles = this.islandMesh.transform.localEulerAngles;
            angles.y = 360;
            this.islandMesh.transform.localEulerAngles = angles;
            this.islandMesh.GetComponent<UnityEngine.MeshRenderer>().materials = this.islandGreen;

            if (UnityEngine.PlayerPrefs.GetInt("selectedLevel") == 2)
            {
                UnityEngine.GameObject g = UnityEngine.GameObject.Find("KegCups");

                if (g != null)
                {
                    UnityEngine.Object.Destroy(g);
                }

                // The clone is renamed "KegCups" because every method here that removes the cups
                // looks them up by that name with GameObject.Find.
                g = UnityEngine.Object.Instantiate(this.kegCups, this.kegCupSpawnPos.position, UnityEngine.Quaternion.identity);
                g.name = "KegCups";
                this.startKegTimer = true;
                this.starttime = UnityEngine.Time.time;
                this.scoredCups = 0;
                // A round has ten cups, so a fresh round shows the label followed by 10.
                this.cupsLeftUI.text = this.cupsLeft + ": " + (10 - this.scoredCups);
            }
        }
    }

    /// <summary>
    /// Restarts a keg round in place when level 2 is selected. Other levels only lose any spawned
    /// cups.
    /// </summary>
    public virtual void resetKegCups()
    {
        //Destroy kegCups if currently spawned
        UnityEngine.GameObject g = UnityEngine.GameObject.Find("KegCups");

        if (g != null)
        {
            UnityEngine.Object.Destroy(g);        
        }

        if (UnityEngine.PlayerPrefs.GetInt("selectedLevel") == 2)
        {
            this.scoredCups = 0;
            this.islandMesh.GetComponent<UnityEngine.MeshRenderer>().materials = this.islandGreen;
            g = UnityEngine.Object.Instantiate(this.kegCups, this.kegCupSpawnPos.position, UnityEngine.Quaternion.identity);
            g.name = "KegCups";
            this.cupsLeftUI.text = this.cupsLeft + ": " + (10 - this.scoredCups);
            this.startKegTimer = true;
            this.starttime = UnityEngine.Time.time;
        }
    }

    /// <summary>
    /// Returns the island to its home look: cups removed, bullseye materials back and spin
    /// restarted.
    /// </summary>
    public virtual void resetHome()
    {
        UnityEngine.GameObject g = UnityEngine.GameObject.Find("KegCups");

        if (g != null)
        {
            UnityEngine.Object.Destroy(g);
        }

        this.islandMesh.GetComponent<UnityEngine.MeshRenderer>().materials = this.islandBullseye;
        this.islandMesh.SendMessage("restartRotate");
    }

    /// <summary>
    /// Advances the TNT stage banner. It only acts in level 1 outside wind mode.
    /// </summary>
    public virtual void animateTNTLevelTxt()
    {

        if (!this.isWindMode && UnityEngine.PlayerPrefs.GetInt("selectedLevel") == 1)
        {
            currentTNTLvl = currentTNTLvl + 1;
            // Turning the object off and on around the jump to x -625 resets it at the left before
            // it slides across to x 625.
            this.levelTNTTxt.gameObject.SetActive(false);
            this.levelTNTTxt.transform.localPosition = new UnityEngine.Vector3(- 625, 0, 0);
            this.levelTNTTxt.gameObject.SetActive(true);
            this.levelTNTTxt.gameObject.GetComponent<UnityEngine.UI.Text>().text = levelString + " " + currentTNTLvl;

            // Reaching stage 12 sends Level12 to the GameCenterBT object, which must exist in the
            // scene.
            if (currentTNTLvl == 12)
            {
                UnityEngine.GameObject g = UnityEngine.GameObject.Find("GameCenterBT");
                g.SendMessage("Level12");
            }

            // The 1.2 s delay is the same as the wait in receivePoints before points start
            // counting.
            LeanTween.move(this.levelTNTTxt, new UnityEngine.Vector3(625, 0, 0), 1.25f).setDelay(1.2f);
        }
    }

    /// <summary>
    /// Starts the banner at stage 1. LeanTween.cancel first stops any slide still running from
    /// animateTNTLevelTxt, so the new slide starts from the left.
    /// </summary>
    public virtual void animateTNTLevelTxtStart()
    {
        if ( !this.isWindMode && UnityEngine.PlayerPrefs.GetInt("selectedLevel") == 1)
        {
            LeanTween.cancel(this.levelTNTTxt.gameObject);
            currentTNTLvl = 1;
            this.levelTNTTxt.gameObject.SetActive(false);
            this.levelTNTTxt.transform.localPosition = new UnityEngine.Vector3(- 625, 0, 0);
            this.levelTNTTxt.gameObject.SetActive(true);
            this.levelTNTTxt.gameObject.GetComponent<UnityEngine.UI.Text>().text = levelString + " " + currentTNTLvl;
            LeanTween.move(this.levelTNTTxt, new UnityEngine.Vector3(625, 0, 0), 1.25f);
        }
    }

    //Add Points To Scoreboard
    public virtual System.Collections.IEnumerator receivePoints(int recPoints)
    {
        // Coroutine that awards recPoints. Each call also advances the TNT banner, which does
        // nothing outside level 1.
        this.animateTNTLevelTxt();

        // A 5 is a bullseye: consecutive ones grow the bonus, and any other value ends the streak.
        // Example: three bullseyes in a row award 5, then 10 (5 + 5×1), then 15 (5 + 5×2).
        if (recPoints == 5)
        {
            bullseyeMultiplier++;
            recPoints = recPoints + ((recPoints * bullseyeMultiplier));
        }
        else
        {
            bullseyeMultiplier = - 1;
        }

        staticPoints += recPoints;

        yield return new UnityEngine.WaitForSeconds(1.2f);

        int i = 0;

        // Counts up one point every 0.1 s with a scale pop and a sound, so a 15-point award takes
        // about 1.5 s after the 1.2 s wait.
        while (i < recPoints)
        {
            this.pointstxt.transform.localScale = new UnityEngine.Vector3(1.25f, 1.25f, 1.25f);
            this.points = this.points + 1;
            this.pointstxt.text = points.ToString("f0");
            LeanTween.scale(this.pointstxt.gameObject, new UnityEngine.Vector3(1, 1, 1), 0.1f).setEase(LeanTweenType.easeInOutElastic);
            this.GetComponent<UnityEngine.AudioSource>().Play();
            yield return new UnityEngine.WaitForSeconds(0.1f);
            ++i;
        }

        // Both thresholds are checked after every award, so these messages are sent again on each
        // later award.
        if (this.points >= 25)
        {
            UnityEngine.GameObject gameCenter = UnityEngine.GameObject.Find("GameCenterBT");
            gameCenter.SendMessage("twentyfivepointAchievement");
        }

        if (this.points >= 50)
        {
            UnityEngine.GameObject gameCenter = UnityEngine.GameObject.Find("GameCenterBT");
            gameCenter.SendMessage("fiftyfivepointAchievement");
        }

        // recPoints holds the bonus-adjusted value here, so only the first bullseye of a streak
        // passes. The saved flag then stops this from firing again.
        if (recPoints == 5 && UnityEngine.PlayerPrefs.GetInt("hitbullseyeacheivement") < 1)
        {
            UnityEngine.PlayerPrefs.SetInt("hitbullseyeacheivement", 1);
            UnityEngine.GameObject gameCenter = UnityEngine.GameObject.Find("GameCenterBT");
            gameCenter.SendMessage("bullseyeAchievement");
        }
    }

    //Gameover
    public virtual System.Collections.IEnumerator gameOver()
    {
        // Coroutine for the end of a scored round: it saves the high score for the current level,
        // reports it, then pays out credits.
        print("GAMEOVER");
        currentTNTLvl = 1;

        // Levels 0, 1 and -1 each have their own high-score key and leaderboard message. Other
        // levels skip straight to credits.
        if (UnityEngine.PlayerPrefs.GetInt("selectedLevel") == 0)
        {
            if (UnityEngine.PlayerPrefs.GetInt("highscore") < this.points)
            {
                UnityEngine.PlayerPrefs.SetInt("highscore", this.points);
            }

            UnityEngine.GameObject gameCenter = UnityEngine.GameObject.Find("GameCenterBT");
            gameCenter.SendMessage("updateLeaderBoard", this.points);
            UnityEngine.GameObject highScore = UnityEngine.GameObject.Find("HighScore");

            if (highScore != null)
            {

                highScore.GetComponent<UnityEngine.UI.Text>().enabled = true;
                highScore.GetComponent<UnityEngine.UI.Text>().text = "HI " + UnityEngine.PlayerPrefs.GetInt("highscore").ToString("f0");
            }
        }

        if (UnityEngine.PlayerPrefs.GetInt("selectedLevel") == 1)
        {
            if (UnityEngine.PlayerPrefs.GetInt("highscoreTNT") < this.points)
            {
                UnityEngine.PlayerPrefs.SetInt("highscoreTNT", this.points);
            }

            UnityEngine.GameObject gameCenter = UnityEngine.GameObject.Find("GameCenterBT");
            gameCenter.SendMessage("updateLeaderBoardTNT", this.points);
            UnityEngine.GameObject highScore = UnityEngine.GameObject.Find("HighScore");

            if (highScore != null)
            {
                highScore.GetComponent<UnityEngine.UI.Text>().enabled = true;
                highScore.GetComponent<UnityEngine.UI.Text>().text = "HI " + UnityEngine.PlayerPrefs.GetInt("highscoreTNT").ToString("f0");
            }
        }

        if (UnityEngine.PlayerPrefs.GetInt("selectedLevel") == - 1)
        {
            if (UnityEngine.PlayerPrefs.GetInt("highscoreFG") < this.points)
            {
                UnityEngine.PlayerPrefs.SetInt("highscoreFG", this.points);
            }

            UnityEngine.GameObject gameCenter = UnityEngine.GameObject.Find("GameCenterBT");
            gameCenter.SendMessage("updateLeaderBoardFG", this.points);
            UnityEngine.GameObject highScore = UnityEngine.GameObject.Find("HighScore");

            if (highScore != null)
            {
                highScore.GetComponent<UnityEngine.UI.Text>().enabled = true;
                highScore.GetComponent<UnityEngine.UI.Text>().text = "HI " + UnityEngine.PlayerPrefs.GetInt("highscoreFG").ToString("f0");
            }
        }

        this.endPointsTxt.text = this.points.ToString("f0");
        UnityEngine.UI.Text credits = UnityEngine.GameObject.Find("Credits UI").GetComponent<UnityEngine.UI.Text>();
        // Example: 37 points, a divider of 10 and a multiplier of 2 give (37 / 10) × 2 × 2 = 12
        // credits. Below one divider's worth the quotient is 0, so the minimum of 1 below applies.
        this.creditEarnedInt = (((this.points / this.creditDivider) ) * multiplier) * 2;

        if (this.creditEarnedInt < 1)
        {
            this.creditEarnedInt = 1;
        }
        else
        {
            this.creditEarnedInt = (int)UnityEngine.Mathf.Ceil(this.creditEarnedInt);
        }

        // A score of zero overrides that minimum and pays nothing.
        if (this.points == 0)
        {
            this.creditEarnedInt = 0;
        }

        this.creditsEarned.text = this.creditEarnedInt.ToString("f0");
        yield return new UnityEngine.WaitForSeconds(1.4f);
        int i = 0;

        // Runs creditEarnedInt + 1 times. Each pass but the last adds one credit and plays a
        // sound, and the final pass only shows the counter at 0.
        while (i <= this.creditEarnedInt)
        {
            if (i < this.creditEarnedInt)
            {
                UnityEngine.PlayerPrefs.SetInt("myCredits", UnityEngine.PlayerPrefs.GetInt("myCredits") + 1);
                this.GetComponent<UnityEngine.AudioSource>().Play();
            }

            credits.text = UnityEngine.PlayerPrefs.GetInt("myCredits").ToString("f0");
            int creditsSubtracted = this.creditEarnedInt - i;
            this.creditsEarned.text = creditsSubtracted.ToString("f0");
            yield return new UnityEngine.WaitForSeconds(0.05f);
            ++i;
        }

        creditEarnedInt = 0;
    }

    /// <summary>
    /// Clears both the displayed and the static score and ends any bullseye streak.
    /// </summary>
    public virtual void resetPoints()
    {
        this.points = 0;
        this.pointstxt.text = this.points.ToString("f0");
        bullseyeMultiplier = - 1;
        staticPoints = 0;
    }

    //Normal
    public virtual void cupScored()
    {
        // Called once per sunk cup. The tenth cup ends the round; otherwise the object found as
        // "Main Camera" gets resetPlayer for the next throw.
        ++this.scoredCups;
        this.cupsLeftUI.text = this.cupsLeft + ": " + (10 - this.scoredCups);
        print("Destroyed Cup");

        if ( this.scoredCups >= 10 )
        {
            StartCoroutine(this.endGamePong());
        }
        else
        {
            UnityEngine.GameObject g = UnityEngine.GameObject.Find("Main Camera");
            g.SendMessage("resetPlayer");
        }
    }

    //EndGames
    //Normal
    public virtual System.Collections.IEnumerator endGamePong()
    {
        // Coroutine that ends a keg round: it freezes the timer, saves the best time, opens the
        // game-over canvas and pays credits by finish time.
        this.startKegTimer = false;
        // Recomputed from the last timecount Update wrote, so the time shown is the one from the
        // last frame the timer ran.
        this.min = (int)(timecount / 60);
        this.sec = (int)(timecount % 60);
        this.fraction = (int)((timecount * 10) % 10);
        this.timeUI.text = string.Format("{00:00}:{1:00}:{2:00}", min, sec, fraction);

        //Check for high score
        if (UnityEngine.PlayerPrefs.GetFloat("BuddyPongHighScore") == 0)
        {
            // A stored 0 means there is no best time yet, so the first finish is saved.
            UnityEngine.PlayerPrefs.SetFloat("BuddyPongHighScore", timecount);
            UnityEngine.PlayerPrefs.SetFloat("hiMin", min);
            UnityEngine.PlayerPrefs.SetFloat("hiSec", sec);
            UnityEngine.PlayerPrefs.SetFloat("hiFraction", fraction);
        }

        //Compare new score to previous high score
        if (!(timecount > UnityEngine.PlayerPrefs.GetFloat("BuddyPongHighScore")))
        {
            // Lower times win: any time not above the stored best replaces it, and min, sec and
            // fraction are saved alongside it for display.
            UnityEngine.PlayerPrefs.SetFloat("BuddyPongHighScore", timecount);
            UnityEngine.PlayerPrefs.SetFloat("hiMin", min);
            UnityEngine.PlayerPrefs.SetFloat("hiSec", sec);
            UnityEngine.PlayerPrefs.SetFloat("hiFraction", fraction);
        }

        UnityEngine.GameObject highScore = UnityEngine.GameObject.Find("TimeHighScore");

        if (highScore != null)
        {
            highScore.GetComponent<UnityEngine.UI.Text>().enabled = true;
            string highScoreTimeString = string.Format("{00:00}:{1:00}:{2:00}", UnityEngine.PlayerPrefs.GetFloat("hiMin"), UnityEngine.PlayerPrefs.GetFloat("hiSec"), UnityEngine.PlayerPrefs.GetFloat("hiFraction"));
            highScore.GetComponent<UnityEngine.UI.Text>().text = "HI " + highScoreTimeString;
        }

        UnityEngine.GameObject gameCenter = UnityEngine.GameObject.Find("GameCenterBT");
        gameCenter.SendMessage("updateLeaderBoardPong", this.timecount);
        UnityEngine.GameObject ads = UnityEngine.GameObject.Find("Ads_Taltaren");
        ads.SendMessage("autoLoadAd");
        UnityEngine.GameObject gameOverCanvas = UnityEngine.GameObject.Find("NewGameOverCanvas");
        gameOverCanvas.GetComponent<UnityEngine.Canvas>().enabled = true;
        this.endPointsTxt.text = string.Format("{00:00}:{1:00}:{2:00}", min, sec, fraction);
        UnityEngine.GameObject gameOverScript = UnityEngine.GameObject.Find("Script_Controller");
        gameOverScript.SendMessage("slideMenu1");
        UnityEngine.UI.Text credits = UnityEngine.GameObject.Find("Credits UI").GetComponent<UnityEngine.UI.Text>();

        // Credit tiers by finish time, each times multiplier: under 120 s pays 100 and sends
        // tenCupsUnderTwoMinutes, under 180 s pays 60, under 240 s 40, under 300 s 30, and over
        // 300 s 20. Example: 150 s with a multiplier of 2 pays 120.
        if (!(timecount >= 120))
        {
            this.creditEarnedInt = 100 * multiplier;
            gameCenter.SendMessage("tenCupsUnderTwoMinutes");
        }
        else if (!(timecount >= 180))
        {
            this.creditEarnedInt = 60 * multiplier;
        }
        else if (!(timecount >= 240))
        {
            this.creditEarnedInt= 40 * multiplier;
        }
        else if (!(timecount >= 300))
        {
            this.creditEarnedInt = 30 * multiplier;
        }
        else if (!(timecount <= 300))
        {
            this.creditEarnedInt = 20 * multiplier;
        }

        this.creditsEarned.text = this.creditEarnedInt.ToString("f0");
        yield return new UnityEngine.WaitForSeconds(1.4f);
        int i = 0;

        // Same payout loop as in gameOver, one credit every 0.05 s.
        while (i <= this.creditEarnedInt)
        {
            if (i < this.creditEarnedInt)
            {
                UnityEngine.PlayerPrefs.SetInt("myCredits", UnityEngine.PlayerPrefs.GetInt("myCredits") + 1);
                this.GetComponent<UnityEngine.AudioSource>().Play();
            }

            credits.text = UnityEngine.PlayerPrefs.GetInt("myCredits").ToString("f0");
            int creditsSubtracted = this.creditEarnedInt - i;
            this.creditsEarned.text = creditsSubtracted.ToString("f0");
            yield return new UnityEngine.WaitForSeconds(0.05f);
            ++i;
        }

        creditEarnedInt = 0;
    }

    public void Main()
    {
    }
}
