/*
 * Keeps a ten-row high-score table of player, game mode and score, stores it in a plist file, and
 * shows it on screen. Start finds the row text objects and calls InitScores. InitScores sets
 * default rows, then loads the file or, if none exists, writes the defaults to it. Before each
 * display U_M_Scores runs DimCompare, which merges the current player's arcade, adventure and
 * trophy-way scores into the table and keeps it sorted from highest to lowest. All arrays use
 * indices 1 to 10, leaving element 0 unused.
 */
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class O_M_Scores : MonoBehaviour
{
    public const string bCloseName = "bClose";

    public GameObject  bClose, bOk;
    public static GameObject[] textN = new GameObject[11];
    public static GameObject[] textPlayer = new GameObject[11];
    public static GameObject[] textGameMode = new GameObject[11];
    public static GameObject[] textMaxScore = new GameObject[11];

    public static string pathToFile;

    /// <summary>
    /// Staging table for the plist, keyed "player1" through "maxScore10".
    /// </summary>
    public static Hashtable scoresHash = new Hashtable();

    public static string[] player = new string[11];
    public static string[] gameMode = new string[11];
    public static int[] maxScore = new int[11];

    void Update()
    {
        UMenu.ButtonLight(bClose, 1);

        if (O_Cursor.globalClickedObject)
        {
            O_Clicked(O_Cursor.globalClickedObject.name);
        }
    }

    void O_Clicked(string name)
    {
        switch (name)
        {
            case bCloseName:
               UMenu.MenuOb(O_Menu.M_Scores, O_Menu.M_Menu, "Left", 1);
               O_Cursor.globalClickedObject = null;
               break;
        }
    }

    /// <summary>
    /// Bubble sort into descending score order, moving each row's player and mode along with its
    /// score. Pass n2 compares rows 1 to 10 - n2 with the row below, so the first pass sinks the
    /// lowest score to row 10 and the tenth pass compares nothing. Equal scores are not swapped, so
    /// tied rows keep their order.
    /// </summary>
    public static void DimTransformation()
    {
        int swapScore = 0;
        string swapMode = string.Empty;
        string swapPlayer = string.Empty;
        for (int n2 = 1; n2 <= 10; n2++) {
            for (int n = 1; n <= 10 - n2; n++) {
                if (maxScore[n] < maxScore[n + 1]) {
                    swapScore = maxScore[n];
                    swapMode = gameMode[n];
                    swapPlayer = player[n];
                    maxScore[n] = maxScore[n+1];
                    gameMode[n] = gameMode[n+1];
                    player[n] = player[n+1];
                    maxScore[n+1] = swapScore;
                    gameMode[n+1] = swapMode;
                    player[n+1] = swapPlayer;
                }
            }
        }
    }

    /// <summary>
    /// For each mode, a row the current player already holds in that mode is raised if the new
    /// score is higher. Otherwise the score replaces row 10 when it is at least row 10's score.
    /// Sorting after each mode keeps row 10 the lowest before the next mode is tested. Example with
    /// default rows 10000 down to 5000: an unlisted arcade score of 6000 replaces the 5000 row, and
    /// the sort moves it to row 9, above 5500.
    /// </summary>
    public static void DimCompare()
    {
        string textTopScoresGameMode1 = (string)text.tips["textTopScoresGameMode1"];
        string textTopScoresGameMode2 = (string)text.tips["textTopScoresGameMode2"];
        string textTopScoresGameMode3 = (string)text.tips["textTopScoresGameMode3"];
        string playerName = O_Menu.playerName[O_Menu.currentPlayer];
        bool arcadeNotListed = true, adventureNotListed = true, trophyWayNotListed = true;

        DimTransformation();

        for (int i = 1; i <= 10; i++) {
            // A row counts as this player's only when both the profile name and the mode label
            // text are equal.
            if (playerName == player[i] && textTopScoresGameMode1 == gameMode[i]) {
                arcadeNotListed = false;
                if (Player.arcadeScore > maxScore[i]) maxScore[i] = Player.arcadeScore;
            }
            if (playerName == player[i] && textTopScoresGameMode2 == gameMode[i]) {
                adventureNotListed = false;
                if (Player.adventureScore > maxScore[i]) maxScore[i] = Player.adventureScore;
            }
            if (playerName == player[i] && textTopScoresGameMode3 == gameMode[i]) {
                trophyWayNotListed = false;
                if (Player.trophywayScore > maxScore[i]) maxScore[i] = Player.trophywayScore;
            }
        }

        // Using >= lets a score equal to the lowest row take its place.
        if(Player.arcadeScore >= maxScore[10] && arcadeNotListed) {
            maxScore[10] = Player.arcadeScore;
            gameMode[10] = textTopScoresGameMode1;
            player[10] = O_Menu.playerName[O_Menu.currentPlayer];
        }

        DimTransformation();

        if (Player.adventureScore >= maxScore[10] && adventureNotListed) {
            maxScore[10] = Player.adventureScore;
            gameMode[10] = textTopScoresGameMode2;
            player[10] = O_Menu.playerName[O_Menu.currentPlayer];
        }

        DimTransformation();

        if (Player.trophywayScore >= maxScore[10] && trophyWayNotListed) {
            maxScore[10] = Player.trophywayScore;
            gameMode[10] = textTopScoresGameMode3;
            player[10] = O_Menu.playerName[O_Menu.currentPlayer];
        }

        DimTransformation();
    }

    public static void U_M_Scores()
    {
        DimCompare();

        for (int i = 1; i <= 10; i++)
        {
            // Row numbers come from the loop index, not from stored data.
            Utilites.U_Text(textN[i], (string.Empty + i));
            Utilites.U_Text(textPlayer[i], player[i]);
            Utilites.U_Text(textGameMode[i], gameMode[i]);
            Utilites.U_Text(textMaxScore[i], (string.Empty + maxScore[i]));
        }
    }

    void AllText()
    {
        Utilites.SetText(bCloseName, this.gameObject, "buttonClose");
        Utilites.SetText("textTitle",      this.gameObject, "textTopScores");
        Utilites.SetText("textPlayer",     this.gameObject, "textPlayer");
        Utilites.SetText("textGameMode",   this.gameObject, "textGameMode");
        Utilites.SetText("textMaxScore",   this.gameObject, "textMaxScore");
    }

    void Start()
    {
        this.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f); ;
        Utilites.SetAnimDiam(this.gameObject);

        AllText();

        bClose = UMenu.SetButton(this.gameObject, string.Empty, bCloseName);
        for (int i = 1; i <= 10; i++) 
        {
            textN[i] = this.gameObject.transform.Find("text" + i).gameObject;
            textPlayer[i] = this.gameObject.transform.Find("textPlayer" + i).gameObject;
            textGameMode[i] = this.gameObject.transform.Find("textGameMode" + i).gameObject;
            textMaxScore[i] = this.gameObject.transform.Find("textMaxScore" + i).gameObject;
        }

        InitScores();
    }

    public static void S_Scores()
    {
        for (int i = 1; i <= 10; i++)
        {
            Utilites.HashSet(scoresHash, "player" + i, player[i]);
            Utilites.HashSet(scoresHash, "gameMode" + i, gameMode[i]);
            Utilites.HashSet(scoresHash, "maxScore" + i, maxScore[i]);
        }
        
        // pathToFile is set in InitScores, so saving assumes Start has already run.
        PListSerializer.SavePlistToFile(pathToFile, scoresHash);
    }

    public static void L_Scores()
    {
        // A missing file is created from the rows in memory, which at startup are the defaults
        // from InitScores.
        if (System.IO.File.Exists(pathToFile))
        {
            PListSerializer.LoadPlistFromFile(pathToFile, scoresHash);
            for (int i = 1; i <= 10; i++)
            {
                player[i] = (string)scoresHash["player" + i];
                gameMode[i] = (string)scoresHash["gameMode" + i];
                maxScore[i] = (int)scoresHash["maxScore" + i];
            }
        }
        else S_Scores();
    }

    void InitScores()
    {
        for (int i = 1; i <= 10; i++)
        {
            player[i] = (string)text.tips["textTopScoresPlayer" + i];
            gameMode[i] = (string)text.tips["textTopScoresGameMode2"];
            // Defaults step down by 500, from 10000 in row 1 to 5000 in row 10, and every row is
            // labelled with the adventure mode text.
            maxScore[i] = 10500 - i * 500;
        }
        pathToFile = O_Menu.pathConfig + "/Scores.plist";
        L_Scores();
    }
}
