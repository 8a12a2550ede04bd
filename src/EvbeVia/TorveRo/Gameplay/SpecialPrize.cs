/*
 * A Prize subtype with no members of its own; only its type sets it apart.
 */
using UnityEngine;

namespace EvbeVia.TorveRo.Gameplay
{
    public class SpecialPrize : Prize
    {
    }
}
