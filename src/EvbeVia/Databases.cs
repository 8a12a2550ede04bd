using UnityEngine;
using EvbeVia.TorveRo;

namespace EvbeVia
{
    public class Databases : MonoBehaviour
    {
        private static Databases instance;

        /// <summary>
        /// Found lazily on first use, and found again after the cached object is destroyed. With
        /// none in the scene, Player and TorveRo throw.
        /// </summary>
        private static Databases Instance
        {
            get
            {
                if (!instance)
                {
                    instance = FindObjectOfType<Databases>();
                }
                return instance;
            }
        }

        [SerializeField]
        private PlayerDatabase player;
        [SerializeField]
        private EvbeVia.TorveRo.Database torveRo;

        public static PlayerDatabase Player
        {
            get { return Instance.player; }
        }

        public static EvbeVia.TorveRo.Database TorveRo
        {
            get { return Instance.torveRo; }
        }
    }
}
