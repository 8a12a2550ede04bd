/*
 * Adds a CurtainClose event to the animation-end notifier, raised by a private method only when
 * there are subscribers.
 */
using System;
using Beebyte.Obfuscator;

namespace EvbeVia.TorveRo.UI.Jackpot
{
	public class PresentationAnimationNotifier : AnimationEndNotifier
	{
		public event Action OnCurtainClose;

		[SkipRename]
		private void RaiseCurtainClose()
		{
			if (this.OnCurtainClose != null)
			{
				this.OnCurtainClose();
			}
		}
	}
}
