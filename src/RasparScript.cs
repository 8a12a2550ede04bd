/*
 * Fades a scratch cover while the player drags the held mouse across it, and plays a scratch
 * sound. Once the cover's alpha drops below 0.5, AbreRasp notifies ScriptMainRasp.calcpre and
 * destroys the cover; ScriptMainRasp.jogar also calls AbreRasp to open covers at once.
 */
using UnityEngine;
using System;

public class RasparScript : MonoBehaviour
{
    public ScriptMainRasp scriptMain;
    public SpriteRenderer spriteRendererToErase;
    public Camera cam;

    public float apagamentoSpeed = 0.1f;

    private bool estaRaspado;

	void Start ()
	{
		cam = GameObject.Find("tabCam").GetComponent<Camera>();
		scriptMain = FindObjectOfType (typeof(ScriptMainRasp)) as ScriptMainRasp;
        estaRaspado = false;

	}

    void Update()
    {



        // Erasing needs movement on both mouse axes in the same frame; at the default speed of 0.1
        // an opaque cover needs just over 5 s of such dragging to drop below 0.5.
        if (IsMouseOverSprite() && Input.GetAxis("Mouse X") != 0 && Input.GetAxis("Mouse Y") != 0 && Input.GetMouseButton(0) && !estaRaspado)
        {
            Color spriteColor = spriteRendererToErase.color;
            spriteColor.a -= apagamentoSpeed * Time.deltaTime;
            spriteColor.a = Mathf.Clamp01(spriteColor.a);
            spriteRendererToErase.color = spriteColor;

            if (!gameObject.GetComponent<AudioSource>().isPlaying)
            {
                gameObject.GetComponent<AudioSource>().clip = scriptMain.efeitos[1];
                gameObject.GetComponent<AudioSource>().Play();
            }


            if (spriteRendererToErase.color.a < 0.5f)
            {
                AbreRasp();

            }
        }
        if (!Input.GetMouseButton(0))
        {
            gameObject.GetComponent<AudioSource>().Stop();
        }
    }


    public void AbreRasp()
    {
        Debug.Log("Teste Jogar");
        spriteRendererToErase.color = new Color(0, 0, 0, 0);
        scriptMain.calcpre();
        // Keeps Update from opening this cover again before the deferred Destroy removes it at the
        // end of the frame.
        estaRaspado = true;

        if (gameObject != null)
        {
            Destroy(gameObject);
        }
    }

    bool IsMouseOverSprite()
    {
        // The world point is flattened to z = 0 before the bounds test.
        Vector2 mousePosition = cam.ScreenToWorldPoint(Input.mousePosition);
        return spriteRendererToErase.bounds.Contains(mousePosition);
    }
}
