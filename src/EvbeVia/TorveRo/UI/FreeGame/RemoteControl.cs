/*
 * Animates a remote control that points at free-game slots one after another. Show takes a queue
 * of line and row targets and reveals the remote. Once its entry animation ends, a coroutine turns
 * the remote toward each target's row, presses it to start that slot's TV, blinks it, then moves
 * to the next target. After the last target it hides the remote, starts the TV fade-outs and calls
 * the finish callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EvbeVia.TorveRo.UI.FreeGame
{
	public class RemoteControl : MonoBehaviour
	{
		public struct SlotInfo
		{
			public int line;
			public int row;
		}

		[Serializable]
		public class Orientation
		{
			public Sprite off;
			public Sprite on;
		}

		[SerializeField]
		private SlotsController slotsController;

		[SerializeField]
		private SoundPlayer soundPlayer;

		[SerializeField]
		private GameObject root;

		[SerializeField]
		private Image image;

		[SerializeField]
		private float rotateInterval;

		[SerializeField]
		private float blinkInterval;

		[SerializeField]
		private List<Orientation> orientations;

		/// <summary>
		/// Index into orientations for the row the remote points at; it starts at 2 for each
		/// sequence, so the list needs entries for index 2 and for every target row.
		/// </summary>
		private int current;

		private SlotInfo target;

		private Queue<SlotInfo> targets;

		private Action onFinish;

		private void Awake()
		{
			root.GetComponent<AnimationEndNotifier>().OnAnimationEnd += Remote_OnAnimationEnd;
		}

		public void Show(Queue<SlotInfo> targets, Action onFinish = null)
		{
			this.targets = targets;
			// The queue must hold at least one target, because Dequeue throws on an empty queue.
			target = this.targets.Dequeue();
			this.onFinish = onFinish;
			root.SetActive(value: true);
			soundPlayer.PlayOneShot("freegame-remote-control-enter");
		}

		private void Remote_OnAnimationEnd()
		{
			StartCoroutine(AnimationProcess());
		}

		private IEnumerator AnimationProcess()
		{
			current = 2;
			image.sprite = orientations[current].off;
			while (true)
			{
				yield return StartCoroutine(Rotate());
				yield return StartCoroutine(Blink());
				if (targets.Count > 0)
				{
					target = targets.Dequeue();
					continue;
				}
				yield return new WaitForSeconds(0.6f);
				StopAllCoroutines();
				root.SetActive(value: false);
				slotsController.StartFreeGameTVFadeOuts(delegate
				{
					if (onFinish != null)
					{
						onFinish();
					}
					// Cleared after the call, so the callback runs once per Show.
					onFinish = null;
				});
			}
		}

		private IEnumerator Rotate()
		{
			if (target.row == current)
			{
				yield break;
			}
			do
			{
				// Moves one row per step and waits between steps but not after the last. From 2 to
				// row 0 it shows row 1, waits, then shows row 0.
				current = ((target.row > current) ? (current + 1) : (current - 1));
				image.sprite = orientations[current].off;
				if (current != target.row)
				{
					yield return new WaitForSeconds(rotateInterval);
				}
			}
			while (current != target.row);
		}

		private IEnumerator Blink()
		{
			soundPlayer.PlayOneShot("freegame-remote-control-press");
			slotsController.StartFreeGameTV(target.line, target.row);
			yield return new WaitForSeconds(blinkInterval);
			// Four toggles that start from the off sprite end on the off sprite again. Each wait
			// stops early if current no longer matches the target row.
			int toggleRemainder = 4;
			while (toggleRemainder > 0)
			{
				float timePassed = 0f;
				while (timePassed < blinkInterval && current == target.row)
				{
					yield return null;
					timePassed += Time.deltaTime;
				}
				if (current != target.row)
				{
					break;
				}
				Orientation orientation = orientations[current];
				image.sprite = ((image.sprite == orientation.on) ? orientation.off : orientation.on);
				toggleRemainder--;
			}
		}
	}
}
