/*
 * Flashes a white image forever: Start runs as a coroutine that begins transparent and flips alpha
 * between 0 and 1 every interval seconds, 2 by default.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace EvbeVia.TorveRo.UI.Jackpot
{
	public class SpotLights : MonoBehaviour
	{
		[SerializeField]
		private float interval = 2f;

		private Image image;

		private void Awake()
		{
			image = GetComponent<Image>();
		}

		private IEnumerator Start()
		{
			while (true)
			{
				image.color = new Color(1f, 1f, 1f, 0f);
				yield return new WaitForSeconds(interval);
				image.color = new Color(1f, 1f, 1f, 1f);
				yield return new WaitForSeconds(interval);
			}
		}
	}
}
