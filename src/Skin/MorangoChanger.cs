/*
 * Applies the config's background and sprite list on each config update, then every frame after
 * other updates swaps each item's sprite for a matching one from that list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Skin
{
    public class MorangoChanger : Changer
    {
        [SerializeField] private SpriteRenderer background;
        [SerializeField] private List<SpriteRenderer> items;
        
        private List<Sprite> spritesheet;
        
        protected override void OnGameConfigUpdate(GameConfig gameConfig)
        {
            background.sprite = gameConfig.Morango.Background;
            spritesheet = gameConfig.Morango.Spritesheet;
        }

        private void LateUpdate()
        {
            for (int i = 0; i < items.Count; i++)
            {
                // Drops the first three characters of the sprite name, so "abcStar" matches any
                // sheet sprite whose name contains "Star"; Find returns null when none matches.
                string currentName = items[i].sprite.name.Substring(3, items[i].sprite.name.Length - 3);
                Sprite newSprite = spritesheet.Find(sprite => sprite.name.Contains(currentName));
                items[i].sprite = newSprite;
            }
        }
    }
}
