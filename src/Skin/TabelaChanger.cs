/*
 * Keeps the tabela renderer's sprite in line with the game's line count: a config update stores
 * the config's tabela list, and each LateUpdate strips the first three characters of the current
 * sprite name and swaps the sprite according to GameLines.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Skin
{
    public class TabelaChanger : Changer
    {
        [SerializeField] private SpriteRenderer tabela;
        [SerializeField] private Sprite lines20;
        [SerializeField] private Sprite lines30;
        
        [SerializeField] private List<Sprite> tabelas;

        protected override void OnGameConfigUpdate(GameConfig gameConfig)
        {
            tabelas = gameConfig.Tabela.Tabelas;
        }

        private void LateUpdate()
        {
            string currentName = tabela.sprite.name.Substring(3, tabela.sprite.name.Length - 3);
            
            // Only 20, 25 and 30 are handled, and any other count leaves the sprite alone. At 25
            // the sprite becomes the list entry whose name contains the stripped name, or null if
            // no entry matches.
            switch (Manager.Instance.GameLines)
            {
                case 20:
                    if (currentName.Equals("tabela2"))
                        tabela.sprite = lines20;
                    break;
                case 25:
                    Sprite newSprite = tabelas.Find(sprite => sprite.name.Contains(currentName));
                    tabela.sprite = newSprite;
                    break;
                case 30:
                    if (currentName.Equals("tabela3x"))
                        tabela.sprite = lines30;
                    break;
            }
        }
    }
}
