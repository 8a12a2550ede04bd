/*
 * Each LateUpdate, which Unity runs after animations are applied, swaps every child
 * SpriteRenderer's sprite for the sprite of the same name in the Resources sheet "Games/" +
 * spriteSheetName.
 */
using System;
using UnityEngine;

public class ReSkinAnimation : MonoBehaviour {
    public string spriteSheetName;

    void LateUpdate() {
        Sprite[] sprites = Resources.LoadAll<Sprite>("Games/" + spriteSheetName);

        SpriteRenderer[] renderers = GetComponentsInChildren<SpriteRenderer>();
        for (int i = 0; i < renderers.Length; i++) {
            SpriteRenderer renderer = renderers[i];
            string spriteName = renderer.sprite.name;

            Sprite sprite = Array.Find(sprites, (item) => item.name == spriteName);
            // Renderers whose sprite name has no match in the sheet keep their current sprite.
            if (sprite)
                renderer.sprite = sprite;
        }
    }
}
