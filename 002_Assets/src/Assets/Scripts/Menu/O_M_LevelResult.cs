/*
 * Shows the end-of-level results panel. Counters are revealed one per step with a sound and
 * sparks, then the two score rows count up, and a close press either skips to the final values or
 * leaves the panel. Other code fills the static totals: it first calls ZeroVariable to clear them
 * and take a score baseline, then U_M_LevelResult to add the time bonus and work out the level
 * score. Each frame, Update resolves a click and passes it to O_Clicked, then advances the step
 * machine in O_Steps; both read the shared static step counter. Start looks up the child text
 * objects that the static methods write to.
 */
using UnityEngine;

public class O_M_LevelResult : MonoBehaviour
{
    private string menuChildName = "M_LevelResult/";

    public const string bCloseName = "bClose";
    public const string bRelaxName = "bRelax";

    /// <summary>
    /// Static step counter shared by O_Clicked and O_Steps. At 0 the reveal starts, 1 to 10 reveal
    /// one row each, 11 jumps to 20, and 20 writes every final value once and moves to 21, where
    /// the panel idles. ZeroVariable resets it to 0.
    /// </summary>
    public static int step = 0;
    /// <summary>
    /// Time.time of the last reveal tick, used to space the rows apart.
    /// </summary>
    private float stepTime = 0;
    /// <summary>
    /// Running value shown during a count-up in O_StepVar. It is reset to 0 when each row finishes,
    /// so the next row starts from zero.
    /// </summary>
    private float countedValue;
    private float tempFloatD;
    public GameObject bClose;
    public GameObject bRelax;
    private string clickedName;

    /// <summary>
    /// Start fills indices 1 to 4 and U_M_LevelResult uses them; indices 0 and 5 are left empty.
    /// </summary>
    public static GameObject[] princess = new GameObject[6];
    public static GameObject textSeason;
    public static GameObject textLevel;
    public static GameObject textTopCollapse;
    public static GameObject textPiecesDestroyed;
    public static GameObject textCellsDestroyed;
    public static GameObject textBlocksDestroyed;
    public static GameObject textTimeSpent;
    public static GameObject textTimeBonus;
    public static GameObject textCoinsFound;
    public static GameObject textTotalCoins;
    public static GameObject textLevelScore;
    public static GameObject textTotalScore;
    public static float topCollapse;
    public static float piecesDestroyed;
    public static float cellsDestroyed;
    public static float blocksDestroyed;
    public static float timeSpent;
    public static float timeBonus;
    public static float coinsFound;
    public static float totalCoins;
    public static float levelScore;
    public static float totalScore;

    private void Update()
    {
        UMenu.ButtonLight(bClose, 1);
        // Escape counts as a press of the close button. Otherwise the name of whatever the cursor
        // clicked this frame is used, or an empty string that matches no case.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            clickedName = bCloseName;
        }
        else if (O_Cursor.globalClickedObject)
        {
            clickedName = O_Cursor.globalClickedObject.name;
        }
        else
        {
            clickedName = string.Empty;
        }
        // The click is handled before O_Steps runs. A close press that skips to step 20 therefore
        // gets the final values written in the same frame.
        O_Clicked(clickedName);
        O_Steps();
        Utilites.RotateAnimDiam(gameObject, 1);
    }

    public static void O_Clicked(string name)
    {
        switch (name)
        {
            case bCloseName:
                // The first close press during the animation jumps to step 20, which writes all
                // final values at once. A later press, once step is 20 or above, leaves the panel.
                if (step < 20)
                {
                    step = 20;
                }
                else
                {
                    GoNext(O_Menu.M_LevelResult);
                }
                // Clearing the shared clicked object consumes the click, so the next frame does
                // not handle it again.
                O_Cursor.globalClickedObject = null;
                break;
        }
    }

    /// <summary>
    /// Leaves the results panel according to the game mode, then calls Delete.Level for every mode,
    /// including one that matches no case. In Adventure, a finished adventure passes menuGo to
    /// UMenu.MenuOb with "Down" and 99 and sets menu level 99. Otherwise the screen changes, the
    /// adventure menu is refreshed and level 12 is sent. Arcade and TrophyWay reset menuLevel2 and
    /// send menu level 100.
    /// </summary>
    public static void GoNext(GameObject menuGo)
    {
        switch (O_Gameplay.gameMode)
        {
            case "Adventure":
                if (O_Gameplay.endAdventure)
                {
                    UMenu.MenuOb(menuGo, null, "Down", 99);
                    O_Menu.menuLevel = 99;
                }
                else
                {
                    Create.ScreenChange();
                    O_M_Adventure.U_M_Adventure();
                    O_Menu.menu.SendMessage("MenuLevel", 12);
                }
                break;
            case "Arcade":
            case "TrophyWay":
                Create.ScreenChange();
                O_Menu.menuLevel2 = 0;
                O_Menu.menu.SendMessage("MenuLevel", 100);
                break;
        }
        Delete.Level();
    }

    /// <summary>
    /// Moves the reveal by at most one state per call, so each row appears on a later frame than
    /// the one before it.
    /// </summary>
    private void O_Steps()
    {
        switch (step)
        {
            // Step 0 only moves to 1, so the first reveal happens on the next frame.
            case 0:
                step = 1;
                break;
            case 1:
                O_StepVar2(textTopCollapse, topCollapse);
                break;
            case 2:
                O_StepVar2(textPiecesDestroyed, piecesDestroyed);
                break;
            case 3:
                O_StepVar2(textCellsDestroyed, cellsDestroyed);
                break;
            case 4:
                O_StepVar2(textBlocksDestroyed, blocksDestroyed);
                break;
            case 5:
                O_StepVarTime2(textTimeSpent, timeSpent);
                break;
            case 6:
                O_StepVar2(textTimeBonus, timeBonus);
                break;
            case 7:
                O_StepVar2(textCoinsFound, coinsFound);
                break;
            case 8:
                O_StepVar2(textTotalCoins, totalCoins);
                break;
            // Only the two score rows count up; the rows above appear at their final value in a
            // single tick.
            case 9:
                O_StepVar(textLevelScore, levelScore);
                break;
            case 10:
                O_StepVar(textTotalScore, totalScore);
                break;
            // Step 11 moves straight to 20, which rewrites every row with its final value. Rows 1
            // to 10 are already shown by then, so this matters mostly when close skipped ahead.
            case 11:
                step = 20;
                break;
            case 20:
                Utilites.U_Text(textTopCollapse, string.Empty + topCollapse);
                Utilites.U_Text(textPiecesDestroyed, string.Empty + piecesDestroyed);
                Utilites.U_Text(textCellsDestroyed, string.Empty + cellsDestroyed);
                Utilites.U_Text(textBlocksDestroyed, string.Empty + blocksDestroyed);
                Utilites.U_Text(textTimeSpent, TimeToHumanTime(timeSpent));
                Utilites.U_Text(textTimeBonus, string.Empty + timeBonus);
                Utilites.U_Text(textCoinsFound, string.Empty + coinsFound);
                Utilites.U_Text(textTotalCoins, string.Empty + totalCoins);
                Utilites.U_Text(textLevelScore, string.Empty + levelScore);
                // Total score is cast to int here, while the other values are written as plain
                // floats.
                Utilites.U_Text(textTotalScore, string.Empty + (int)totalScore);
                step = 21;
                break;
        }
    }

    /// <summary>
    /// Reveals one row in a single tick. Once more than 0.2 s has passed since the last tick, it
    /// plays a sound, spawns sparks, advances step and writes the floored value. Rows are therefore
    /// at least 0.2 s apart, and a row whose time has not come is retried next frame.
    /// </summary>
    private void O_StepVar2(GameObject textObject, float destination)
    {
        if (Time.time - stepTime > 0.2f)
        {
            stepTime = Time.time;
            O_Audio.soundSource.PlayOneShot(O_Audio.Dev05_P);
            Create.Sparks(textObject, 10);
            step++;
            Utilites.U_Text(textObject, string.Empty + Mathf.Floor(destination));
        }
    }

    /// <summary>
    /// Works like O_StepVar2 but writes the value as minutes and seconds.
    /// </summary>
    private void O_StepVarTime2(GameObject textObject, float destination)
    {
        if (Time.time - stepTime > 0.2f)
        {
            stepTime = Time.time;
            string timeSpentText = TimeToHumanTime(destination);
            O_Audio.soundSource.PlayOneShot(O_Audio.Dev05_P);
            Create.Sparks(textObject, 10);
            step++;
            Utilites.U_Text(textObject, timeSpentText);
        }
    }

    /// <summary>
    /// Formats seconds as mm:ss, zero-padding each part to two digits. Example: 125.7 gives m = 2
    /// and s = floor(5.7) = 5, so "02:05". A value of 6000 seconds or more gives three minute
    /// digits.
    /// </summary>
    private string TimeToHumanTime(float destination)
    {
        float m = Mathf.Floor(destination / 60f);
        float s = Mathf.Floor(destination - m * 60f);
        string mString = string.Empty + m;
        if (mString.Length == 1)
        {
            mString = "0" + mString;
        }
        string sString = string.Empty + s;
        if (sString.Length == 1)
        {
            sString = "0" + sString;
        }
        return mString + ":" + sString;
    }

    /// <summary>
    /// Counts the displayed value up to destination in about ten ticks at least 0.07 s apart, with
    /// a click sound per tick and a finishing sound and sparks on the last one. Example: 250 rises
    /// by 25 per tick: 25, 50, … 250. Small values use a step of 1, so 4 takes four ticks. A
    /// destination of 0 or below is clamped on the first tick and finishes at once.
    /// </summary>
    private void O_StepVar(GameObject textObject, float destination)
    {
        if (Time.time - stepTime > 0.07f)
        {
            stepTime = Time.time;
            // A fractional step, such as 25.5 for 255, is kept in countedValue and floored only
            // for display: 25, 51, 76 … 255.
            float increment = destination / 10f;
            if (increment < 1f)
            {
                increment = 1f;
            }
            countedValue = countedValue + increment;
            // The clamp makes the last tick land exactly on destination, which the equality test
            // below needs in order to end the row.
            if (countedValue > destination)
            {
                countedValue = destination;
            }
            string countedText = string.Empty + (int)Mathf.Floor(countedValue);
            if (countedValue == destination)
            {
                O_Audio.soundSource.PlayOneShot(O_Audio.Dev05_EN);
                Create.Sparks(textObject, 10);
                // Reset so the next counted row starts from zero.
                countedValue = 0;
                step++;
            }
            else
            {
                O_Audio.soundSource.PlayOneShot(O_Audio.menu_MC);
            }
            Utilites.U_Text(textObject, countedText);
        }
    }

    private void O_StepVarTime(GameObject textObject, float destination)
    {
        float increment = destination / 10f;
        if (increment < 1f)
        {
            increment = 1f;
        }
        countedValue = countedValue + increment;
        if (countedValue > destination)
        {
            countedValue = destination;
        }
        float m = Mathf.Floor(countedValue / 60f);
        float s = Mathf.Floor(countedValue - m * 60f);
        string mString = string.Empty + m;
        if (mString.Length == 1)
        {
            mString = "0" + mString;
        }
        string sString = string.Empty + s;
        if (sString.Length == 1)
        {
            sString = "0" + sString;
        }
        string mAndS = mString + ":" + sString;
        if (countedValue == destination)
        {
            O_Audio.soundSource.PlayOneShot(O_Audio.Dev05_EN);
            Create.Sparks(textObject, 10);
            countedValue = 0f;
            step++;
        }
        else
        {
            O_Audio.soundSource.PlayOneShot(O_Audio.Piets01P);
        }
        Utilites.U_Text(textObject, mAndS);
    }


    /// <summary>
    /// Clears all totals and row texts and rewinds step to 0, so O_Steps replays the reveal from
    /// the start. levelScore is set to the player's current rounded-up score as a baseline that
    /// U_M_LevelResult later subtracts from.
    /// </summary>
    public static void ZeroVariable()
    {
        topCollapse = 0f;
        piecesDestroyed = 0f;
        cellsDestroyed = 0f;
        blocksDestroyed = 0f;
        timeSpent = 0f;
        timeBonus = 0f;
        coinsFound = 0f;
        totalCoins = 0f;
        levelScore = Mathf.Ceil(O_Gameplay.playerScore);
        totalScore = 0f;
        step = 0;
        Utilites.U_Text(textTopCollapse, string.Empty);
        Utilites.U_Text(textPiecesDestroyed, string.Empty);
        Utilites.U_Text(textCellsDestroyed, string.Empty);
        Utilites.U_Text(textBlocksDestroyed, string.Empty);
        Utilites.U_Text(textTimeSpent, string.Empty);
        Utilites.U_Text(textTimeBonus, string.Empty);
        Utilites.U_Text(textCoinsFound, string.Empty);
        Utilites.U_Text(textTotalCoins, string.Empty);
        Utilites.U_Text(textLevelScore, string.Empty);
        Utilites.U_Text(textTotalScore, string.Empty);
    }

    /// <summary>
    /// Fills the totals at the end of a level, reports the level end through CallNativeCode, and
    /// sets the episode icon, season label and level label. It relies on ZeroVariable having stored
    /// the starting score in levelScore.
    /// </summary>
    public static void U_M_LevelResult()
    {
        CallNativeCode.FA_EndLevel(O_Gameplay.gameMode, 1, (uint) O_M_BG.episode, (uint) O_Level.curLevel);
        // The time bonus is the time bar scale in whole tenths times 100. A scale of 0.37 gives
        // floor(3.7) = 3, so 300 points, which are added to the player's score before the level
        // score is taken.
        timeBonus = Mathf.Floor(O_M_Console.scaleTimeBar * 10f) * 100f;
        O_Gameplay.playerScore += timeBonus;
        Player.GameplayToPlayer();
        // Example: a baseline of 1200 and a score of 1850 after the bonus give a level score of
        // 650 and a total of 1850.
        levelScore = Mathf.Ceil(O_Gameplay.playerScore) - levelScore;
        totalScore = Mathf.Ceil(O_Gameplay.playerScore);
        totalCoins = O_Gameplay.amountCouns;
        int princessIndex;
        // Episodes 1 to 3 pick their own icon; any other episode, including 5, uses icon 4.
        switch (O_M_BG.episode)
        {
            case 1:
                princessIndex = 1;
                break;
            case 2:
                princessIndex = 2;
                break;
            case 3:
                princessIndex = 3;
                break;
            default:
                princessIndex = 4;
                break;
        }
        // Only the chosen icon gets HS_Diam with true and a white, opaque colour; the other three
        // get false.
        for (int iconLoop = 1; iconLoop <= 4; iconLoop++)
        {
            if (iconLoop == princessIndex)
            {
                Utilites.HS_Diam(princess[iconLoop], true);
                princess[iconLoop].GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 1f);
            }
            else
            {
                Utilites.HS_Diam(princess[iconLoop], false);
            }
        }

        string textSeasonString = string.Empty;
        // An episode outside 1 to 5 leaves the season label empty.
        switch (O_M_BG.episode)
        {
            case 1:
                textSeasonString = (string)text.tips["seasonSPRING"];
                break;
            case 2:
                textSeasonString = (string)text.tips["seasonSUMMER"];
                break;
            case 3:
                textSeasonString = (string)text.tips["seasonAUTUMN"];
                break;
            case 4:
                textSeasonString = (string)text.tips["seasonWINTER"];
                break;
            case 5:
                textSeasonString = (string)text.tips["seasonSnowQueen"];
                break;
        }
        Utilites.U_Text(textSeason, textSeasonString);


        // Works out the level number within the episode: Adventure episodes hold 15 levels, Arcade
        // and TrophyWay 20. Example: Adventure level 37 in episode 3 gives 37 - 30 = 7, shown
        // after the episode prefix as "3-7". Any other mode leaves 0.
        float episodeLevel = 0f;
        switch (O_Gameplay.gameMode)
        {
            case "Adventure":
                episodeLevel = O_Level.curLevel - (O_M_BG.episode - 1) * 15;
                break;
            case "Arcade":
                episodeLevel = O_Level.curLevel - (O_M_BG.episode - 1) * 20;
                break;
            case "TrophyWay":
                episodeLevel = O_Level.curLevel - (O_M_BG.episode - 1) * 20;
                break;
        }
        Utilites.U_Text(textLevel, (string)text.tips["textEpisode"] + O_M_BG.episode + "-" + episodeLevel);
    }


    /// <summary>
    /// Writes the localized caption texts onto the panel's labels, each keyed by child name and
    /// text key.
    /// </summary>
    private void AllText()
    {
        Utilites.SetText(bCloseName, gameObject, "buttonDone");
        Utilites.SetText("textTopCollapse", gameObject, "textTopCollapse");
        Utilites.SetText("textGemsDestroyed", gameObject, "textGemsDestroyed");
        Utilites.SetText("textCellsDestroyed", gameObject, "textCellsDestroyed");
        Utilites.SetText("textBlocksDestroyed", gameObject, "textBlocksDestroyed");
        Utilites.SetText("textTimeSpent", gameObject, "textTimeSpent");
        Utilites.SetText("textTimeBonus", gameObject, "textTimeBonus");
        Utilites.SetText("textCoinsFound", gameObject, "textCoinsFound");
        Utilites.SetText("textTotalCoins", gameObject, "textTotalCoins");
        Utilites.SetText("textLevelScore", gameObject, "textLevelScore");
        Utilites.SetText("textTotalScore", gameObject, "textTotalScore");
    }


    /// <summary>
    /// Centres the panel, sets the captions and finds the buttons and child objects. The static
    /// text fields that the static methods write to are filled here.
    /// </summary>
    private void Start()
    {
        transform.localPosition = new Vector3(0f, 0f, 0f);
        AllText();
        bClose = UMenu.SetButton(gameObject, string.Empty, bCloseName);
        bRelax = UMenu.SetButton(gameObject, menuChildName, bRelaxName);
        // bRelax is looked up and then destroyed, so only the close button remains.
        Destroy(bRelax);
        // Icons are looked up under M_LevelResult as Princ01 to Princ04, filling princess indices
        // 1 to 4.
        for (int princessLoop = 1; princessLoop <= 4; princessLoop++)
        {
            princess[princessLoop] = gameObject.transform.Find(menuChildName + "Princ0" + princessLoop).gameObject;
        }

        textLevel = gameObject.transform.Find("textEpisode").gameObject;
        textSeason = gameObject.transform.Find("textSeason").gameObject;
        textTopCollapse = gameObject.transform.Find("textTopCollapse2").gameObject;
        textPiecesDestroyed = gameObject.transform.Find("textPiecesDestroyed2").gameObject;
        textCellsDestroyed = gameObject.transform.Find("textCellsDestroyed2").gameObject;
        textBlocksDestroyed = gameObject.transform.Find("textBlocksDestroyed2").gameObject;
        textTimeSpent = gameObject.transform.Find("textTimeSpent2").gameObject;
        textTimeBonus = gameObject.transform.Find("textTimeBonus2").gameObject;
        textCoinsFound = gameObject.transform.Find("textCoinsFound2").gameObject;
        textTotalCoins = gameObject.transform.Find("textTotalCoins2").gameObject;
        textLevelScore = gameObject.transform.Find("textLevelScore2").gameObject;
        textTotalScore = gameObject.transform.Find("textTotalScore2").gameObject;
    }
}
