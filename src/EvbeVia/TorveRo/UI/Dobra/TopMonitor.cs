/*
 * Shows the current card and, on demand, a result card with a win or lose image; setting a new
 * card hides any previous result. Dimmed uses the CanvasGroup cached in Awake, so it must not be
 * set before Awake runs.
 */
using EvbeVia.TorveRo.Gameplay.Dobra;
using UnityEngine;
using UnityEngine.UI;

namespace EvbeVia.TorveRo.UI.Dobra
{
	public class TopMonitor : MonoBehaviour
	{
		[SerializeField]
		private Card backgroundCard;

		[SerializeField]
		private GameObject resultRoot;

		[SerializeField]
		private Card resultCard;

		[SerializeField]
		private Image resultImage;

		[SerializeField]
		private Sprite resultWinSprite;

		[SerializeField]
		private Sprite resultLoseSprite;

		private CanvasGroup canvasGroup;

		private const float DIMMED_ALPHA = 0.5f;

		public CardConfiguration CardConfiguration => backgroundCard.CurrentConfiguration;

		/// <summary>
		/// Write-only: true sets alpha to 0.5, false restores full opacity.
		/// </summary>
		public bool Dimmed
		{
			set
			{
				canvasGroup.alpha = (value ? 0.5f : 1f);
			}
		}

		private void Awake()
		{
			canvasGroup = GetComponent<CanvasGroup>();
		}

		public void SetCard(CardConfiguration configuration)
		{
			backgroundCard.Set(configuration);
			resultRoot.SetActive(value: false);
		}

		public void ShowResult(CardConfiguration configuration, bool win)
		{
			resultCard.Set(configuration);
			resultImage.sprite = (win ? resultWinSprite : resultLoseSprite);
			resultRoot.SetActive(value: true);
		}
	}
}
