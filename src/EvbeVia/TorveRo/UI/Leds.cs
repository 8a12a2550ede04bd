/*
 * Builds a rectangular border of LED images from four corner LEDs and animates it in one of two
 * ways: two light runs chasing around the border, or all LEDs blinking together. Each Set method
 * switches only when the mode actually changes, stopping the current coroutine before it starts
 * the new one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EvbeVia.TorveRo.UI
{
	public class Leds : MonoBehaviour
	{
		public class LedLine
		{
			public int first;

			public int last;
		}

		private enum State
		{
			None,
			Running,
			Blinking
		}

		[SerializeField]
		private GameObject topLeft;

		[SerializeField]
		private GameObject topRight;

		[SerializeField]
		private GameObject bottomLeft;

		[SerializeField]
		private GameObject bottomRight;

		private List<Image> leds;

		/// <summary>
		/// Two runs of 25 lit LEDs, starting at index 0 and at index 61; their first and last
		/// indexes advance as the animation runs and keep their values when the mode changes.
		/// </summary>
		private List<LedLine> ledLines;

		private State currentState;

		[SerializeField]
		private float runningInterval = 0.03f;

		[SerializeField]
		private float blinkingInterval = 0.03f;

		private void Awake()
		{
			leds = new List<Image>();
			ledLines = new List<LedLine>
			{
				new LedLine
				{
					first = 0,
					last = 24
				},
				new LedLine
				{
					first = 61,
					last = 85
				}
			};
			CreateLeds();
		}

		private void CreateLeds()
		{
			// Spacing divides the corner-to-corner distance into 40 columns and 22 rows, so each
			// edge gets its starting corner plus clones up to one step before the next corner.
			float width = topRight.transform.position.x - topLeft.transform.position.x;
			float height = topRight.transform.position.y - bottomRight.transform.position.y;
			int columns = 40;
			int rows = 22;
			float stepX = width / (float)columns;
			float stepY = height / (float)rows;
			// The list runs clockwise from the top-left corner: 40 LEDs along the top, 22 down the
			// right, 40 back along the bottom and 22 up the left, 124 in all. The runs index into
			// this order, and each clone shares its corner's parent.
			leds.Add(topLeft.GetComponent<Image>());
			float coordinate = topLeft.transform.position.x;
			for (int i = 2; i <= columns; i++)
			{
				Vector3 position = new Vector3(coordinate += stepX, topLeft.transform.position.y, topLeft.transform.position.z);
				leds.Add(Object.Instantiate(topLeft, position, topLeft.transform.rotation, topLeft.transform.parent).GetComponent<Image>());
			}
			leds.Add(topRight.GetComponent<Image>());
			coordinate = topRight.transform.position.y;
			for (int j = 2; j <= rows; j++)
			{
				Vector3 position2 = new Vector3(topRight.transform.position.x, coordinate -= stepY, topRight.transform.position.z);
				leds.Add(Object.Instantiate(topRight, position2, topRight.transform.rotation, topRight.transform.parent).GetComponent<Image>());
			}
			leds.Add(bottomRight.GetComponent<Image>());
			coordinate = bottomRight.transform.position.x;
			for (int k = 2; k <= columns; k++)
			{
				Vector3 position3 = new Vector3(coordinate -= stepX, bottomRight.transform.position.y, bottomRight.transform.position.z);
				leds.Add(Object.Instantiate(bottomRight, position3, bottomRight.transform.rotation, bottomRight.transform.parent).GetComponent<Image>());
			}
			leds.Add(bottomLeft.GetComponent<Image>());
			coordinate = bottomLeft.transform.position.y;
			for (int l = 2; l <= rows; l++)
			{
				Vector3 position4 = new Vector3(bottomLeft.transform.position.x, coordinate += stepY, bottomLeft.transform.position.z);
				leds.Add(Object.Instantiate(bottomLeft, position4, bottomLeft.transform.rotation, bottomLeft.transform.parent).GetComponent<Image>());
			}
		}

		public void SetRunning()
		{
			if (currentState != State.Running)
			{
				StopAllCoroutines();
				StartCoroutine(RunningProcess());
			}
		}

		private IEnumerator RunningProcess()
		{
			currentState = State.Running;
			leds.ForEach(delegate(Image led)
			{
				led.enabled = false;
			});
			foreach (LedLine ledLine in ledLines)
			{
				for (int i = ledLine.first; i <= ledLine.last; i++)
				{
					leds[i].enabled = true;
				}
			}
			while (true)
			{
				yield return new WaitForSeconds(runningInterval);
				for (int j = 0; j < ledLines.Count; j++)
				{
					LedLine ledLine2 = ledLines[j];
					leds[ledLine2.first].enabled = false;
					// Each tick turns off a run's first LED and lights the one after its last,
					// wrapping by the LED count; with 124 LEDs, a run that ends at 123 next lights
					// index 0.
					ledLine2.first = (ledLine2.first + 1) % leds.Count;
					ledLine2.last = (ledLine2.last + 1) % leds.Count;
					leds[ledLine2.last].enabled = true;
				}
			}
		}

		public void SetBlinking()
		{
			if (currentState != State.Blinking)
			{
				StopAllCoroutines();
				StartCoroutine(BlinkingProcess());
			}
		}

		private IEnumerator BlinkingProcess()
		{
			currentState = State.Blinking;
			// All LEDs start off and then flip together, so the border is either entirely on or
			// entirely off.
			leds.ForEach(delegate(Image led)
			{
				led.enabled = false;
			});
			while (true)
			{
				yield return new WaitForSeconds(blinkingInterval);
				leds.ForEach(delegate(Image led)
				{
					led.enabled = !led.enabled;
				});
			}
		}
	}
}
