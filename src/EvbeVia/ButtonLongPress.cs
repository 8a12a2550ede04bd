/*
 * Raises onLongPress once the pointer has stayed down on this object for holdTime seconds; lifting
 * the pointer or leaving the object first cancels the scheduled call.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace EvbeVia
{
    public class ButtonLongPress : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
    {
        [SerializeField]
        [Tooltip("How long must pointer be down on this object to trigger a long press")]
        private float holdTime = 1f;

        public UnityEvent onLongPress = new UnityEvent();

        public void OnPointerDown(PointerEventData eventData)
        {
            // Invoke finds the method by its string name, so renaming OnLongPress breaks the
            // timer.
            Invoke("OnLongPress", holdTime);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            CancelInvoke("OnLongPress");
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            CancelInvoke("OnLongPress");
        }

        private void OnLongPress()
        {
            onLongPress.Invoke();
        }
    }
}
