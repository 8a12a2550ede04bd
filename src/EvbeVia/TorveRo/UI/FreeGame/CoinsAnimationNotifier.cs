/*
 * Adds a HideBackground event to the animation-end notifier, raised through RaiseHideBackground
 * only when there are subscribers.
 */
using Beebyte.Obfuscator;
using System;

namespace EvbeVia.TorveRo.UI.FreeGame
{
	public class CoinsAnimationNotifier : AnimationEndNotifier
	{
		public event Action OnHideBackground;

		[SkipRename]
		public void RaiseHideBackground()
		{
			if (this.OnHideBackground != null)
			{
				this.OnHideBackground();
			}
		}
	}
}
