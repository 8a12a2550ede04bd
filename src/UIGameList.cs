/*
 * Handles clicks on game entries. The clicked name is split into a game name and a line count and
 * matched against the configured games. The matched game's scene is then loaded directly on
 * devices with more than 1500 MB of system memory, and through LowMemoryLoader otherwise.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class UIGameList : MonoBehaviour
{
    [Serializable]
    public class Game {
        public GamesManager.GameName name;
        public Transform root;
        public bool messageAtRight;
        public int prizeLines = 25;

    }

    [SerializeField] private UIGameLockedMessage uiGameLockedMessage;
    [SerializeField] private float messageOffset;
    [SerializeField] private GameObject uiPadlockPrefab;
    [SerializeField] private List<Game> games;

    private const int LOW_MEMORY_SIZE = 1500;

    public void GameClicked(string gameName) {

        Debug.Log( gameName );

        // Clicks are ignored while the level menu is moving.
        if (LevelMenu2D.I.isMoving)
            return;

        // A name like "Name-20" sets GameLines to 20 and looks up "Name", while a name without '-'
        // sets GameLines to 25. GameLines is set before the lookup, so it changes even when no
        // game matches.
        string[] gameSplit = gameName.Split( '-');
        if (gameSplit.Length > 1) {
            gameName = gameSplit[0];
            Skin.Manager.Instance.GameLines = int.Parse( gameSplit[ 1 ] );
        } else {
            Skin.Manager.Instance.GameLines = 25;
        }

        Game game = this.games.Find( g => g.name.ToString().Equals( gameName ) );
        if (game == null) {
            return;
        }

        GamesManager.Game gameInfo = GamesManager.Instance.GetGameByName( game.name );
        string scene = gameInfo.SceneName;

        Debug.Log( scene + Skin.Manager.Instance.GameLines );

        if (gameInfo.SlotGame)
            Skin.Manager.Instance.CurrentGame = (Skin.GameName) Enum.Parse(typeof(Skin.GameName),gameInfo.Name.ToString());

        if (SystemInfo.systemMemorySize > LOW_MEMORY_SIZE)
            SceneManager.LoadScene(scene);
        else
            LowMemoryLoader.Load(scene);
    }
}
