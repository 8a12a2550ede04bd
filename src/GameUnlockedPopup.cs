/*
 * Listens for GamesManager's unlock event, stores the game, shows its sprite and registers itself
 * to appear when a game finishes. The play button raises OnLoadGame, waits one frame and loads the
 * game's scene; the close button clears the game and hides the popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameUnlockedPopup : Popup
{
    [SerializeField] private Image image;

    private GamesManager.Game gameUnlocked;

    public event Action OnLoadGame;

    protected override void Awake()
    {
        base.Awake();

        if(GamesManager.Instance)
        {
            // The subscription is guarded because Instance may be null, and OnDestroy removes it
            // to match.
            GamesManager.Instance.OnGameUnlocked += OnGameUnlocked;
        }
    }

    private void OnDestroy()
    {
        if (GamesManager.Instance)
        {
            GamesManager.Instance.OnGameUnlocked -= OnGameUnlocked;
        }
    }

    private void OnGameUnlocked(GamesManager.Game game)
    {
        gameUnlocked = game;
        image.sprite = gameUnlocked.Image;
        RegisterToShow(PopupManager.TimeToShow.OnGameFinish);
    }

    public void PlayButton()
    {
        StartCoroutine(LoadProcess());
    }

    private IEnumerator LoadProcess()
    {
        if (OnLoadGame != null)  OnLoadGame();
        // Gives OnLoadGame handlers a frame to take effect before the scene is replaced.
        yield return null;
        SceneManager.LoadScene(gameUnlocked.SceneName);
    }

    public void CloseButton()
    {
        gameUnlocked = null;
        Hide();
    }
}
