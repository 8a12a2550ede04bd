/*
 * Plays a looping roll of skin sprites on this object's SpriteRenderer. Awake takes the sprite
 * list from the current game config and hides the renderer. StartAnimation shows it and cycles
 * frames from a random start every 0.05 seconds, and StopAnimation ends the loop and hides it
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Roll : MonoBehaviour {
    private const float ANIMATION_SPRITE_INTERVAL = 0.05f;

    public List<Sprite> Sprites { private get; set; }

    private SpriteRenderer spriteRenderer;
    private int currentSpriteIndex;
    private Coroutine animationCoroutine;

    private void Awake() {
        spriteRenderer = GetComponent<SpriteRenderer>();
        Sprites = Skin.Manager.Instance.CurrentGameConfig.Rolls;
        spriteRenderer.enabled = false;
    }

    public void StartAnimation() {
        spriteRenderer.enabled = true;

        // The random start makes rolls begin on different frames. Sprites must not be empty, since
        // the index is taken modulo its count.
        currentSpriteIndex = UnityEngine.Random.Range(0, Sprites.Count);
        animationCoroutine = StartCoroutine(AnimationProcess());
    }

    private IEnumerator AnimationProcess() {
        while (true) {
            spriteRenderer.sprite = Sprites[currentSpriteIndex];
            currentSpriteIndex = (currentSpriteIndex + 1) % Sprites.Count;

            yield return new WaitForSeconds(ANIMATION_SPRITE_INTERVAL);
        }
    }

    public void StopAnimation() {
        if (animationCoroutine == null) {
            Debug.LogWarning("Roll animation is not running");

            return;
        }

        StopCoroutine(animationCoroutine);
        animationCoroutine = null;
        spriteRenderer.enabled = false;
    }
}
