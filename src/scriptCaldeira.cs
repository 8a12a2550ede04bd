/*
 * Runs a pick-a-cauldron bonus. Start draws the winning value from GeneratorNew2 and finds the
 * five cauldrons and number displays, and Update lets one key per slot open a cauldron. When the
 * chosen cauldron finishes, onCaldFinish shows its value, opens the rest and starts pagaSai, which
 * counts the bonus into the prize. The other cauldrons then reveal the remaining values in
 * shuffled order. Sai clears the scene objects, then either returns to the main scene or reloads
 * the cauldron scene additively in its isAbobora variant.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class scriptCaldeira : MonoBehaviour {
    /// <summary>
    /// The five values the cauldrons can show. The chosen one becomes valorAberto, and the other
    /// four fill fakes.
    /// </summary>
    public int[] fake;
    public Database dbase = new Database();
    public int aberto;
    public caldCtrl[] caldeira = new caldCtrl[5];
    public numCtrl[] numero = new numCtrl[5];
    public int valorAberto;
    public bool abertos;
    public int proibido;
    public int[] fakes;
    public MainScript main;
    public Text txtPremio, txtCredito, txtBonus;
    public bool abriu;
    public GeneratorNew2 gen;
    public int[] caldPrizesValues = new int[5];
    public bool firstCal = true;
    private InterfaceController interfController;

    // Use this for initialization
    void Start() {
        interfController = new InterfaceController();
        gen = GeneratorNew2.GetInstance();
        abriu = false;
        valorAberto = 0;
        Application.targetFrameRate = 30;
        main = GameObject.Find("Main Camera").GetComponent<MainScript>();
        fake = new int[5] {
            50,
            75,
            100,
            150,
            255
        };

        // The isAbobora variant uses a different set. Both sets hold five distinct values, which
        // preparaFake and the shuffle in onCaldFinish rely on.
        if (variaveis.isAbobora)
            fake = new int[5] {
                150,
            200,
            250,
            500,
            1000 };

        int caldVal;
        if (variaveis.isAbobora)
            caldVal = gen.GenerateCaldeirao(2);
        else
            caldVal = gen.GenerateCaldeirao(1);
        firstCal = true;
        Screen.SetResolution(800, 600, true);
        // caldVal indexes fake, so GenerateCaldeirao must return a value from 0 to 4.
        valorAberto = fake[caldVal];
        for (int i = 0; i < 5; i++) {
            caldeira[i] = GameObject.Find("caldera_" + i).GetComponent<caldCtrl>();
            numero[i] = GameObject.Find("num_" + i).GetComponent<numCtrl>();
        }
    }

    void preparaFake() {
        int n = 0;
        // Exactly four entries remain, because the chosen value matches one of the five distinct
        // values.
        fakes = new int[4];
        for (int i = 0; i < 5; i++) {
            if (fake[i] != valorAberto) {
                fakes[n] = fake[i];
                n++;
            }
        }
        abreResto();
    }

    void abreResto() {
        // isOutros stays set while the unchosen cauldrons play. abreFix clears it only around the
        // chosen cauldron's play call.
        variaveis.isOutros = true;
        for (int i = 0; i < 5; i++) {
            if (i != aberto) {
                caldeira[i].play();
            }
        }
    }

    public IEnumerator onCaldFinish() {
        // firstCal separates the chosen cauldron's finish from the later ones. abertos makes the
        // reveal of the others run only once, whichever of them finishes first.
        if (firstCal) {
            firstCal = false;
            numero[aberto].setValor(valorAberto, false);
            preparaFake();
            StartCoroutine(pagaSai());
        } else if (!abertos) {
            abertos = true;
            int vv = 0;
            List<int> lst = new List<int>();

            // Draws random fakes until all four are taken, which gives a shuffled order. The loop
            // ends only because the four values are distinct.
            while (lst.Count < 4) {
                int n = fakes[Random.Range(0, 4)];
                if (!lst.Contains(n)) {
                    lst.Add(n);
                }
            }

            if (!variaveis.isAbobora)
                yield return new WaitForSeconds(0.75f);
            else
                yield return new WaitForSeconds(3.083f);

            // vv walks lst while i skips the opened slot, so the four unopened displays get the
            // four shuffled values.
            for (int i = 0; i < 5; i++) {
                if (i != aberto) {
                    numero[i].setValor(lst[vv], false);
                    vv++;
                }
            }
        }
    }

    public IEnumerator Sai(int n) {
        if (variaveis.isAbobora)
            yield return new WaitForSeconds(5f);
        else
            yield return new WaitForSeconds(2.5f);
        // Removes every object tagged "caldeirao" before returning to the main scene or loading
        // the next round.
        GameObject[] allObjects = GameObject.FindGameObjectsWithTag("caldeirao");
        foreach (GameObject go in allObjects) {
            Destroy(go);
        }
        abriu = false;
        // Zero returns to the main scene. Any other n reloads the cauldron scene additively as the
        // isAbobora variant.
        if (n == 0) {
            variaveis.curScene = variaveis.mainScene;
            main.ExitCaldeirao(n, "caldeirao");
        } else {
            variaveis.isAbobora = true;
            variaveis.curScene = variaveis.caldeiraoScene;
            UnityEngine.SceneManagement.SceneManager.LoadScene("caldeirao", UnityEngine.SceneManagement.LoadSceneMode.Additive);
        }
    }

    public IEnumerator pagaSai() {
        int n2;
        // The value 255 skips the payout and goes to Sai with a nonzero code. Any other value is
        // paid out.
        if (valorAberto != 255) {
            // Counts the bonus into the prize in shrinking chunks every 0.05 seconds, keeping
            // caldBonus at the amount left. For example, i = 75 pays 50, 10, 10 and then five
            // steps of 1.
            int i = valorAberto * variaveis.caldBonus;
            int premio = main.GetPremio();

            while (true) {
                if (i > 500) {
                    n2 = 500; //valor base

                } else if (i > 100) {
                    n2 = 100; //valor base
                } else if (i > 50) {
                    n2 = 50; //valor base
                } else if (i > 10) {
                    n2 = 10; //valor base
                } else {
                    n2 = 1; //valor base
                }

                try {
                    premio += n2;
                    i -= n2;
                    variaveis.caldBonus = i;
                    main.SetPremio(premio);
                    // Checked before the wait, so no delay follows the last chunk.
                    if (i < 1) {
                        break;
                    }
                    yield return new WaitForSeconds(0.05f);
                } finally {
                }
            }
            StartCoroutine(Sai(0));
        } else {
            StartCoroutine(Sai(255));
        }
    }

    /// <summary>
    /// Returns true only when entry np equals proibido. The loop reads indices 0–4, so
    /// prefakepremio needs at least five entries, and an np outside that range gives false.
    /// </summary>
    public bool notFound(List<int> prefakepremio, int np) {
        bool c = false;
        for (int i = 0; i < 5; i++) {
            if (prefakepremio[i] == proibido && i == np) {
                return true;
            }
        }
        return c;
    }

    private void drawTexts() {
        txtCredito.text = main.credito.ToString();
        txtPremio.text = main.GetPremio().ToString();
        txtBonus.text = variaveis.caldBonus.ToString();
    }

    void abre(int n) {
        StartCoroutine(abreFix(n));
    }

    IEnumerator abreFix(int n) {

        // abriu allows only one pick per round and stays set until Sai clears it. This also stops
        // Update from reading more slot keys.
        if (!abriu) {
            abriu = true;
            yield return new WaitForSeconds(0.1f);
            GameObject.Find("soundEscolha").GetComponent<AudioSource>().Play();
            // isOutros is false only while the chosen cauldron's play call runs.
            variaveis.isOutros = false;
            caldeira[n].play();
            variaveis.isOutros = true;
            aberto = n;
        }

    }

    // Update is called once per frame
    void Update() {
        drawTexts();
        if (!abriu) {
            // Columns 1–5 of the interface table hold the keys for cauldrons 0–4. The else-if
            // chain acts on at most one key per frame.
            if (Input.GetKeyDown(interfController.interf[dbase.GetTipoInterf(), 1]))
                abre(0);
            else if (Input.GetKeyDown(interfController.interf[dbase.GetTipoInterf(), 2]))
                abre(1);
            else if (Input.GetKeyDown(interfController.interf[dbase.GetTipoInterf(), 3]))
                abre(2);
            else if (Input.GetKeyDown(interfController.interf[dbase.GetTipoInterf(), 4]))
                abre(3);
            else if (Input.GetKeyDown(interfController.interf[dbase.GetTipoInterf(), 5]))
                abre(4);
        }
    }

}
