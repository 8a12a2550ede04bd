/*
 * Opens the game menu directly when the device reports more than 1500 MB of memory. Otherwise it
 * loads either the slot-only menu or the full menu, chosen by the EnableCardGames preference,
 * through LowMemoryLoader.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace EvbeVia
{
	public class MenuButton : MonoBehaviour
	{
		private const int LOW_MEMORY_SIZE = 1500;
		
		public void OnClick()
		{
			if (SystemInfo.systemMemorySize > LOW_MEMORY_SIZE)
			{
				SceneUtils.LoadGameMenu();
			}
			else
			{
				// The default of 1 means card games count as enabled until the preference is
				// stored otherwise.
				bool enableCardGames = PlayerPrefs.GetInt("EnableCardGames", 1) == 1;
				string sceneName = !enableCardGames ? "GameMenuSlot" : "GameMenu";
				
				LowMemoryLoader.Load(sceneName);
			}
		}
	}
}
