/*
 * Shows one grid tile: UpdateSprite picks a figure sprite by index, and StartAnimaSlots and
 * StopAnimaSlots switch its first child on and off as an animated highlight with a sound.
 */
using UnityEngine;

public class SlotRasp : MonoBehaviour
{

    public ScriptMainRasp scriptMainRasp;
    private SpriteRenderer spr;
    public Sprite[] sprites;
    public AudioSource audioPlay;

    public GameObject slotsBorda;

    // Use this for initialization
    void Start()
    {
        // ScriptMainRasp passes indices 0-9 into this array. sprites and slotsBorda are set only
        // here, so the other methods need Start to have run first.
        sprites = Resources.LoadAll<Sprite>("Raspadinha/01_slots");
        scriptMainRasp = FindObjectOfType(typeof(ScriptMainRasp)) as ScriptMainRasp;
        audioPlay = GameObject.Find("Sons").GetComponent<AudioSource>();
        slotsBorda = transform.GetChild(0).gameObject;
        slotsBorda.GetComponent<Animator>().enabled = false;
        slotsBorda.SetActive(false);
    }

    public void UpdateSprite(int n)
    {

        Sprite s = sprites[n];
        gameObject.GetComponent<SpriteRenderer>().sprite = s;

    }

    public void StartAnimaSlots()
    {
        slotsBorda.SetActive(true);
        slotsBorda.GetComponent<Animator>().enabled = true;
        // Shares the Sons AudioSource with ScriptMainRasp, so this replaces whatever clip that
        // source was set to.
        audioPlay.clip = scriptMainRasp.efeitos[0];
        audioPlay.Play();
    }

    public void StopAnimaSlots()
    {
        if (slotsBorda.activeSelf)
        {
            slotsBorda.GetComponent<Animator>().enabled = false;
            slotsBorda.SetActive(false);
            
        }
    }
}
