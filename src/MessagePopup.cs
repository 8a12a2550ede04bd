/*
 * A Popup with two write-only properties that set its top and bottom message labels directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessagePopup : Popup
{
	[SerializeField]
	private Text topMessageText;
	[SerializeField]
	private Text bottomMessageText;

	public string TopMessage
	{
		set {
			topMessageText.text = value;
		}
	}

	public string BottomMessage
	{
		set {
			bottomMessageText.text = value;
		}
	}
}
