/*
 * Turns a button into a long press: holding the pointer down for 3 seconds calls MainScript.pagaJa
 * once. Releasing resets the timer and the lock, so a later hold can fire again.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BtnPgt : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public MainScript main;
    private bool pressing;
    private bool btnTravado;
    private float pressingTime = 3f;

    public void OnPointerDown(PointerEventData eventData)
    {
        pressing = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        pressing = false;
        pressingTime = 3f;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Needs a scene object named "Main Camera" that carries MainScript.
        main = GameObject.Find("Main Camera").GetComponent<MainScript>();
    }

    // Update is called once per frame
    void Update()
    {
        if (pressing)
        {
            pressingTime -= Time.deltaTime;
        }
        else
        {
            pressingTime = 3f;
            btnTravado = false;
        }

        // btnTravado stops pagaJa repeating on every frame while the button stays held after the
        // timer passes zero.
        if (pressingTime < 0f && !btnTravado)
        {
            btnTravado = true;
            main.pagaJa();
        }
    }
}
