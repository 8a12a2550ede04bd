/*
 * Drives a menu carousel through LevelMenu2D: swipes and keys move between items, and key B
 * launches the selected game when keyboard credits are enabled. Start subscribes to
 * SwipeDetector's static events and OnDestroy removes them, so handlers from a destroyed menu stay
 * detached. When the stored screen type is 2, keyboard input is ignored and Start launches a fixed
 * game through autoBrinde.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

using static GamesManager;
using Skin;

public class MenuControl : MonoBehaviour {

    public Database dbase;
    /// <summary>
    /// Holds the last game parsed from an item name; this field hides Component.name inside this
    /// class.
    /// </summary>
    public GamesManager.GameName name;

    void Start()
    {
        dbase = new Database();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        SwipeDetector.OnSwipeLeft += HandleOnSwipeLeft;
        SwipeDetector.OnSwipeRight += HandleOnSwipeRight;
        if (dbase.GetTipoTela() == 2) {
            autoBrinde();
        }
    }

    void OnDestroy()
    {
        SwipeDetector.OnSwipeLeft -= HandleOnSwipeLeft;
        SwipeDetector.OnSwipeRight -= HandleOnSwipeRight;
    }

    private void HandleOnSwipeLeft()
    {
        LevelMenu2D.I.gotoNextItem();
    }

    public void LoadKiosk()
    {
        SceneManager.LoadScene("Main");
    }

    public void GoToItem(int item)
    {
        LevelMenu2D.I.gotoItem(item);
    }

    private void HandleOnSwipeRight()
    {
        LevelMenu2D.I.gotoBackItem();
    }

    void Update()
    {
        if (dbase.GetTipoTela() != 2)
        {
            if (Input.GetKeyDown(KeyCode.J))
            {
                LevelMenu2D.I.gotoItem(0);
            }
            if (Input.GetKeyDown(KeyCode.M))
            {
                LevelMenu2D.I.gotoItem(10);
            }
            if (Input.GetKeyDown(KeyCode.Y))
            {
                LevelMenu2D.I.gotoBackItem();
            }
            if (Input.GetKeyDown(KeyCode.N))
            {
                LevelMenu2D.I.gotoNextItem();
            }
            if (Input.GetKeyDown(KeyCode.B)) {
                if (dbase.GetCreditosPorTeclado()) {
                    // The item name holds the game and an optional line count separated by a
                    // hyphen, so "Foo-10" gives game Foo with 10 lines. The item index comes from
                    // the saved initialItemNumber preference.
                    string type = LevelMenu2D.I.itemsList[PlayerPrefs.GetInt("initialItemNumber", 0)].name;
                    Debug.Log(type);
                    var split = type.Split('-');
                    if (split.Length > 1)
                    {
                        type = split[0];
                        Skin.Manager.Instance.GameLines = Int32.Parse(split[1]);
                    }
                    else
                    {
                        Skin.Manager.Instance.GameLines = 25; // classico 25 como padrao caso não informe linhas.
                    }
                    // Enum.Parse throws when the name part matches no GamesManager.GameName
                    // member.
                    name = (GamesManager.GameName) Enum.Parse(typeof(GamesManager.GameName), type);
                    Game game = GamesManager.Instance.GetGameByName(name);
                    // Slot games share one scene and are picked through Skin.Manager's
                    // CurrentGame, which is parsed from the same name; other games load their own
                    // scene.
                    if (game.SlotGame)
                    {
                        Skin.Manager.Instance.CurrentGame = (Skin.GameName) Enum.Parse(typeof(Skin.GameName), game.Name.ToString());
                        SceneManager.LoadScene("GameClassico");
                    }
                    else
                    {
                        SceneManager.LoadScene(game.SceneName);
                    }
                }
            }
        }
    }

    public void autoBrinde()
    {
        // The fixed name has no hyphen, so the split always gives one part and the line count
        // falls back to 25. Slot games load GameNovo here, not the GameClassico scene that key B
        // uses.
        string type = "Brinde";
        var split = type.Split('-');
        if (split.Length > 1)
        {
            type = split[0];
            Skin.Manager.Instance.GameLines = Int32.Parse(split[1]);
        }
        else
        {
            Skin.Manager.Instance.GameLines = 25; // classico 25 como padrao caso não informe linhas.
        }
        name = (GamesManager.GameName)Enum.Parse(typeof(GamesManager.GameName), type);
        Game game = GamesManager.Instance.GetGameByName(name);
        if (game.SlotGame)
        {
            Skin.Manager.Instance.CurrentGame = (Skin.GameName)Enum.Parse(typeof(Skin.GameName), game.Name.ToString());
            SceneManager.LoadScene("GameNovo");
        }
        else
        {
            SceneManager.LoadScene(game.SceneName);
        }
    }

}
