/*
 * Holds five sprites for one slot entry; Load fills them from a flat array in the order Top,
 * Middle, Bottom, AnimationA, AnimationB and advances the shared index by five, so successive
 * calls read consecutive blocks.
 */
using System;
using UnityEngine;

namespace Skin
{
    [Serializable]
    public class SlotSprites
    {
        public Sprite Top { get; set; }
        public Sprite Middle { get; set; }
        public Sprite Bottom { get; set; }
        public Sprite AnimationA { get; set; }
        public Sprite AnimationB { get; set; }

        public void Load(Sprite[] sprites, ref int index)
        {
            Top = sprites[index++];
            Middle = sprites[index++];
            Bottom = sprites[index++];
            AnimationA = sprites[index++];
            AnimationB = sprites[index++];
        }
    }
}
