using UnityEngine;

namespace Skin
{
    /// <summary>
    /// Base of the screens that take the current game's sprites: at Start it hands the changer the
    /// configuration of the game chosen in the menu.
    /// </summary>
    public abstract class Changer : MonoBehaviour
    {
        protected virtual void Start()
        {
            OnGameConfigUpdate(Manager.Instance.CurrentGameConfig);
        }

        protected abstract void OnGameConfigUpdate(GameConfig gameConfig);
    }
}
