// Stand-in of the Level Menu 2D add-on (not the real one): a carousel of menu items with a current
// item, next/back/goto moves that take a short time (isMoving meanwhile; moves asked for then are
// ignored) and a click dispatch that raises onItemClick. Nothing is drawn. The current item is kept
// in the PlayerPrefs key "initialItemNumber", where the menu starts again.
using System;
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T mInstance;

    public static T I
    {
        get
        {
            if (!mInstance) mInstance = FindObjectOfType<T>();
            return mInstance;
        }
    }
}

public class LevelMenu2D : Singleton<LevelMenu2D>
{
    public GameObject[] itemsList;
    public bool isBounded;
    public bool showNextBackButtons = true;
    public GameObject nextButtonObject;
    public GameObject backButtonObject;
    public float moveTime = 0.25f;

    public bool isMoving { get; private set; }
    public int CurrentItem { get; private set; }

    /// <summary>The index and object of a clicked item.</summary>
    public event Action<int, GameObject> onItemClick;

    float moveEnd;

    void Awake()
    {
        CurrentItem = Mathf.Clamp(PlayerPrefs.GetInt("initialItemNumber", 0), 0, Math.Max(0, itemsList.Length - 1));
    }

    void Update()
    {
        if (isMoving && Time.time >= moveEnd) isMoving = false;
    }

    public void gotoNextItem() { gotoItem(CurrentItem + 1); }

    public void gotoBackItem() { gotoItem(CurrentItem - 1); }

    public void gotoItem(GameObject item) { gotoItem(indexOf(item)); }

    public void gotoItem(int item)
    {
        if (isMoving || item < 0 || item >= itemsList.Length || item == CurrentItem) return;
        CurrentItem = item;
        PlayerPrefs.SetInt("initialItemNumber", item);
        isMoving = true;
        moveEnd = Time.time + moveTime;
    }

    public int indexOf(GameObject item) { return Array.IndexOf(itemsList, item); }

    public void dispatchCurrentItemClick(int item, GameObject itemObject)
    {
        if (onItemClick != null) onItemClick(item, itemObject);
    }
}
