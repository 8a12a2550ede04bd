/*
 * Copies the background, roleta and stop sprites from the game config on every config update, then
 * resizes the stop Image to its new sprite's native size.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Skin
{
    public class RoletaChanger : Changer
    {
        [SerializeField] private SpriteRenderer background;
        [SerializeField] private SpriteRenderer roleta;
        [SerializeField] private Image stop;

        protected override void OnGameConfigUpdate(GameConfig gameConfig)
        {
            background.sprite = gameConfig.Roleta.Background;
            roleta.sprite = gameConfig.Roleta.Roleta;
            stop.sprite = gameConfig.Roleta.Stop;
            
            stop.SetNativeSize();
        }
    }
}
