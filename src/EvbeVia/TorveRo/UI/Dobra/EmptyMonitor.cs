/*
 * Caches its Animator on Awake, fires the Open trigger on request, and relays the end of that
 * animation to subscribers of OnOpenAnimationEnd.
 */
using Beebyte.Obfuscator;
using System;
using UnityEngine;

namespace EvbeVia.TorveRo.UI.Dobra
{
	public class EmptyMonitor : MonoBehaviour
	{
		private Animator animator;

		public event Action OnOpenAnimationEnd;

		private void Awake()
		{
			animator = GetComponent<Animator>();
		}

		public void StartOpenAnimation()
		{
			animator.SetTrigger("Open");
		}

		[SkipRename]
		private void RaiseOnOpenAnimationEnd()
		{
			if (this.OnOpenAnimationEnd != null)
			{
				this.OnOpenAnimationEnd();
			}
		}
	}
}
