/*
 * On Awake, creates an EventSystem with a standalone input module if the scene has none, so UI
 * input works.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventSystemChecker : MonoBehaviour 
{

    void Awake ()
    {
        if(FindObjectOfType<EventSystem>() == false)
        {
            GameObject go = new GameObject("EventSystem");
            go.AddComponent<EventSystem>();
            go.AddComponent<StandaloneInputModule>().forceModuleActive = true;
        }
    }

}
