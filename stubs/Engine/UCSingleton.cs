// Stand-in of the add-on base class UC_Singleton that DownloadPopup derives from. Nothing here
// reaches its instance, so it only holds the type.
using UnityEngine;

public class UC_Singleton<T> : MonoBehaviour where T : MonoBehaviour { }
