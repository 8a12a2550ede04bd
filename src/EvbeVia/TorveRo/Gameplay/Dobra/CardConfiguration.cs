/*
 * Holds one card as a suit and a number, without validation.
 */
using UnityEngine;

namespace EvbeVia.TorveRo.Gameplay.Dobra
{
    public class CardConfiguration
    {
        public Suit suit;
        public int number;
    }
}
