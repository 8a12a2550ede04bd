/*
 * Keeps a scene-persistent singleton holding the inspector-configured list of games, each with a
 * name, unlock level, scene, image and slot flag. Instance lazily finds an existing GamesManager,
 * and Awake destroys any other copy so a single one survives scene loads. The manager also exposes
 * the OnGameUnlocked event that popups subscribe to.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GamesManager : MonoBehaviour
{
    private static GamesManager instance;
    [SerializeField] private List<Game> games;

    public event Action<Game> OnGameUnlocked;

    public static GamesManager Instance
    {
        get
        {
            if(instance == null)
            {
                instance = FindObjectOfType<GamesManager>();
            }
            return instance;
        }
    }
    private void Awake()
    {
        // Reading Instance here caches the first found manager, so a later copy sees a different
        // instance and removes its whole GameObject.
        if (Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }

    public Game GetGameByName(GameName name)
    {
        // List.Find returns the first game with that name, or null if none matches.
        return games.Find(g => g.Name == name);
    }

    public bool IsGameUnlocked(GameName name)
    {
        // Reports every name as unlocked; LevelToUnlock is not consulted here.
        return true;
    }

    [System.Serializable]
    public class Game
    {
        [SerializeField] private GameName name;
        [SerializeField] private int levelToUnlock;
        [SerializeField] private string sceneName;
        [SerializeField] private Sprite image;
        [SerializeField] private bool slotGame;

        public GameName Name => name;
        public int LevelToUnlock => levelToUnlock;
        public string SceneName => sceneName;
        public Sprite Image => image;
        public bool SlotGame => slotGame;
    }

    public enum GameName
    {
        HalloIV,
        HalloweenEx,
        Halloween,
        Bucaneiros,
        FrutinhaEx,
        AmazoniaFantasy,
        Brinde,
        Pantanal,
        Tiger,
        Era,
        Fortune,
        Brasileirao
    }
}
