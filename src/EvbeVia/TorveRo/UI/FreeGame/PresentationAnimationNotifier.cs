/*
 * Extends the animation-end notifier with two more events, ChangeBackground and StartReveal, each
 * raised by its own public method and skipped when nobody has subscribed.
 */
using Beebyte.Obfuscator;
using System;

namespace EvbeVia.TorveRo.UI.FreeGame
{
	public class PresentationAnimationNotifier : AnimationEndNotifier
	{
		public event Action OnChangeBackground;

		public event Action OnStartReveal;

		[SkipRename]
		public void RaiseChangeBackground()
		{
			if (this.OnChangeBackground != null)
			{
				this.OnChangeBackground();
			}
		}

		[SkipRename]
		public void RaiseStartReveal()
		{
			if (this.OnStartReveal != null)
			{
				this.OnStartReveal();
			}
		}
	}
}
