/*
 * Shows the top, middle or bottom part of a slot entry and can flash its win animation. Awake
 * records the starting y scale, caches the SpriteRenderer and loads the entry list from the
 * current game config. Setting Sprites or SpriteIndex then redraws the part that matches this
 * slot's position. The win animation alternates AnimationA and AnimationB of the current entry
 * until it is stopped, and Square switches between a square scale and the recorded height.
 */
using System.Collections;
using System.Collections.Generic;
using Skin;
using UnityEngine;

public class Slot : MonoBehaviour
{
    private const float WIN_ANIMATION_ANIMATION_INTERVAL = 0.2f;

    public enum Position
    {
        Top,
        Middle,
        Bottom
    }

    [SerializeField] private Position position;

    private List<SlotSprites> sprites;
    private float originalHeight;

    private SpriteRenderer spriteRenderer;
    private int spriteIndex;
    private Coroutine winAnimationCoroutine;


    public List<SlotSprites> Sprites
    {
        set
        {
            sprites = value;
            UpdateSprite();
        }
    }

    public int SpriteIndex
    {
        set
        {
            // Values at or past the list size are logged and ignored, so the current index and
            // sprite stay as they were.
            if (value >= sprites.Count)
            {
                Debug.LogError("value must be smaller than Sprites.Count");
                return;
            }

            spriteIndex = value;
            UpdateSprite();
        }
    }

    public Sprite Sprite
    {
        get => spriteRenderer.sprite;
        set => spriteRenderer.sprite = value;
    }

    public bool Square
    {
        set
        {
            // True copies the x scale into y; false restores the y scale recorded in Awake.
            Vector3 localScale = transform.localScale;

            if (value)
                localScale.y = localScale.x;
            else
                localScale.y = originalHeight;
            
            transform.localScale = localScale;
        }
    }

    private void Awake()
    {
        originalHeight = transform.localScale.y;
        spriteRenderer = GetComponent<SpriteRenderer>();
        Sprites = Manager.Instance.CurrentGameConfig.Slots;
    }

    public void StartWinAnimation()
    {
        // Stopping any earlier coroutine first ensures only one animation runs on a slot at a
        // time.
        if (winAnimationCoroutine != null)
            StopWinAnimation();

        winAnimationCoroutine = StartCoroutine(WinAnimationProcess());
    }

    private IEnumerator WinAnimationProcess()
    {
        SlotSprites slotSprites = sprites[spriteIndex];

        Sprite = slotSprites.AnimationA;
        
        while (true)
        {
            yield return new WaitForSeconds(WIN_ANIMATION_ANIMATION_INTERVAL);
            // The sprite toggles every 0.2 s; after StopWinAnimation it stays on whichever frame
            // was shown last, until UpdateSprite runs again.
            if (Sprite == slotSprites.AnimationA)
                Sprite = slotSprites.AnimationB;
            else
                Sprite = slotSprites.AnimationA;
        }
        
    }

    public void StopWinAnimation()
    {
        if (winAnimationCoroutine == null)
            return;

        StopCoroutine(winAnimationCoroutine);
        winAnimationCoroutine = null;
    }

    private void UpdateSprite()
    {
        SlotSprites slotSprites = sprites[spriteIndex];

        if (position == Position.Top)
            Sprite = slotSprites.Top;
        else if (position == Position.Middle)
            Sprite = slotSprites.Middle;
        else
            Sprite = slotSprites.Bottom;
    }
}
