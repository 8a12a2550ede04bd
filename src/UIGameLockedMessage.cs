/*
 * Shows a locked-game message with the required level at a screen position, then fades it out and
 * hides it. Each Show stops any running fade and restarts the timing.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class UIGameLockedMessage : MonoBehaviour
{
	private const string MESSAGE = "Atinja o nível #level para desbloquear esse jogo";

	[SerializeField] private float showTime;
	[SerializeField] private float hideTime;
	[SerializeField] private Text message;

	private bool initialized;
	private RectTransform rectTransform;
	private CanvasGroup canvasGroup;

	private Coroutine hideProcess;

	private void Initialize() {
		rectTransform = transform as RectTransform;
		canvasGroup = GetComponent<CanvasGroup>();
		initialized = true;
	}

	public void Show(int level, Vector2 position, bool leftPivot) {
		if (!initialized)
			Initialize();

		if (hideProcess != null)
			StopCoroutine(hideProcess);

		message.text = MESSAGE.Replace("#level", level.ToString());
		// With leftPivot set, the pivot sits on the right edge, so the message extends to the left
		// of position.
		rectTransform.pivot = leftPivot ? new Vector3(1, .5f) : new Vector3(0, .5f);
		rectTransform.position = position;
		canvasGroup.alpha = 1;
		gameObject.SetActive(true);

		hideProcess = StartCoroutine(HideProcess());
	}

	private IEnumerator HideProcess() {
		yield return new WaitForSeconds(showTime);

		var hideSpeed = 1/hideTime;
		// i grows by deltaTime / hideTime each frame, so the fade lasts about hideTime seconds.
		// For example, a hideTime of 0.5 gives steps of 2 × deltaTime.
		for (var i = 0f; i < 1F; i += hideSpeed * Time.deltaTime) {
			canvasGroup.alpha = Mathf.Lerp(1, 0, i);
			yield return null;
		}

		gameObject.SetActive(false);
		hideProcess = null;
	}
}
