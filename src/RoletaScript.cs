/*
 * Runs a bonus wheel. Start fetches the prize, the scene objects and the winning slot from
 * GeneratorNew2, and Update reads the stop input, redraws the prize and starts rodaRoleta each
 * frame. The wheel turns 20 degrees per frame until parar is set. It then snaps to the slot's
 * angle, multiplies the prize and reports it to MainScript. After a delay it destroys the wheel
 * objects and leaves through an exit name chosen by scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class RoletaScript : MonoBehaviour {
    public Database dbase;
    public int rBonus;
    public int premio, aposta;
    public GameObject roleta;
    public bool parar, rodando;
    public Text txtPremio;
    public MainScript main;
    /// <summary>
    /// Static, so a stop request made through Parar is seen by onKey on the next frame. Sai resets
    /// it for the next wheel.
    /// </summary>
    public static bool stopPress;
    public GeneratorNew2 gen;
    private InterfaceController interfController;

    /// <summary>
    /// The winning slot index, drawn in Start. NumRoleta turns it into both the payout multiplier
    /// and the final angle.
    /// </summary>
    public int nextInt = 99;

    // Use this for initialization
    void Start() {
        interfController = new InterfaceController();
        gen = GeneratorNew2.GetInstance();
        dbase = new Database();
        // At 24 frames per second, the 20-degree step in rodaRoleta spins the wheel at about 480
        // degrees per second.
        Application.targetFrameRate = 24;
        roleta = GameObject.Find("roleta");
        main = GameObject.Find("Main Camera").GetComponent<MainScript>();
        rodando = true;
        txtPremio = GameObject.Find("TextPremio (2)").GetComponent<Text>();
        premio = main.GetPremio();
        // The outcome is fixed here, before any spinning, so the moment the player stops does not
        // change the result.
        nextInt = calculaRoleta();
        txtPremio.text = premio.ToString();
    }

    private int calculaRoleta() {
        return gen.GenerateRoleta();
    }

    private void drawText() {
        txtPremio.text = premio.ToString();
    }

    public IEnumerator rodaRoleta() {
        // Update starts a new coroutine every frame, so the spinning branch runs synchronously
        // once per frame. The rodando flag lets only the first coroutine after the stop take the
        // landing path.
        if (!parar) {
            roleta.transform.Rotate(0, 0, 20);
        } else if (rodando) {
            rodando = false;
            Vector3 v = roleta.transform.eulerAngles;
            v.z = NumRoleta();
            roleta.transform.eulerAngles = v;
            // A short pause on the final angle before the payout is shown.
            yield return new WaitForSeconds(0.2f);
            paga();
        }
    }

    /// <summary>
    /// Replaces the prize with the rBonus computed by NumRoleta and then clears rBonus, so the
    /// payout is applied once.
    /// </summary>
    public void paga() {
        premio = rBonus;
        txtPremio.text = premio.ToString();
        rBonus = 0;
        main.SetPremio(premio);
        StartCoroutine(Sai());
    }

    public IEnumerator Sai() {
        yield return new WaitForSeconds(2.5f);
        variaveis.curScene = variaveis.mainScene;
        GameObject[] allObjects = GameObject.FindGameObjectsWithTag("roleta");
        foreach (GameObject go in allObjects) {
            Destroy(go);
        }
        stopPress = false;
        // The name passed to ExitRoleta depends on the scene name MainScript reports, with
        // "roleta" used for any other scene.
        if (main.nomeDaCena == "Tiger")
            main.ExitRoleta("roletaTiger");
        else if (main.nomeDaCena == "Duende") {
            main.ExitRoleta("roletaBonusDuende");
        } else if (main.nomeDaCena == "AmazoniaFantasy") {
            main.ExitRoleta("roletaSapo");
        } else {
            main.ExitRoleta("roleta");
        }
    }

    void Parar() {
        stopPress = true;
    }
    public void onKey() {
        // Column 10 of the interface table, for the current interface type, holds the stop key.
        // Either that key or stopPress sets parar.
        if (Input.GetKeyDown(interfController.interf[dbase.GetTipoInterf(), 10]))
            parar = true;
        if (stopPress)
            parar = true;
    }

    public float NumRoleta() {
        // The payout is the prize times (slot index + 1), and slots are 15 degrees apart. For
        // example, premio 10 with nextInt 3 gives rBonus 40 and z 45. Indices outside 0–23 leave z
        // at 0 but still scale rBonus.
        rBonus = premio * (nextInt + 1);
        float z = 0f;
        switch (nextInt) {
        case 0:
            z = 0;
            break;
        case 1:
            z = 15;
            break;
        case 2:
            z = 30;
            break;
        case 3:
            z = 45;
            break;
        case 4:
            z = 60;
            break;
        case 5:
            z = 75;
            break;
        case 6:
            z = 90;
            break;
        case 7:
            z = 105;
            break;
        case 8:
            z = 120;
            break;
        case 9:
            z = 135;
            break;
        case 10:
            z = 150;
            break;
        case 11:
            z = 165;
            break;
        case 12:
            z = 180;
            break;
        case 13:
            z = 195;
            break;
        case 14:
            z = 210;
            break;
        case 15:
            z = 225;
            break;
        case 16:
            z = 240;
            break;
        case 17:
            z = 255;
            break;
        case 18:
            z = 270;
            break;
        case 19:
            z = 285;
            break;
        case 20:
            z = 300;
            break;
        case 21:
            z = 315;
            break;
        case 22:
            z = 330;
            break;
        case 23:
            z = 345;
            break;
        }

        return z;
    }

    // Update is called once per frame
    void Update() {
        onKey();
        drawText();
        StartCoroutine(rodaRoleta());
    }
}
