using UnityEngine;


namespace Doozy.Engine
{
	/// <summary>
	/// Utility Demo script that initializes the Core object on play.
	/// </summary>
	public class CoreInitializer : MonoBehaviour
	{
		[SerializeField]
		private GameObject corePrefab;

		/// <summary>
		/// Static, so only the first Awake in a run creates the core; later copies just destroy
		/// themselves.
		/// </summary>
		private static bool initialized = false;

		private void Awake()
		{
			if (initialized)
			{
				Destroy(gameObject);
				return;
			}

			GameObject newObject = Instantiate(corePrefab) as GameObject;
			DontDestroyOnLoad(newObject);
			initialized = true;

			Destroy(gameObject);
		}
	}
}
