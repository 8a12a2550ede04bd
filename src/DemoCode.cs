/*
 * Shows in the icon text whatever Unifont returns for the typed name.
 */
using UnityEngine;
using UnityEngine.UI;

public class DemoCode : MonoBehaviour 
{
	public InputField field;
	public Text icon;

	public void SetIcon()
	{
		icon.text = Unifont.FindByName(field.text);
	}
}
