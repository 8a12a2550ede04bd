/*
 * Tracks a 15-cell bingo card in the same column-major three-by-five layout, with a fourth pattern
 * made of the four corner cells 0, 12, 2 and 14. check marks the cell whose text matches a drawn
 * number. pisca then updates row and corner states and plays their sounds directly, and
 * checkPremio sets the prize and raises flags on varcolorTurbo. Cell looks go through each
 * corFundo Animator's integer state parameter and the xMark objects, while Update mirrors the row
 * flags onto the arrows and line overlays every frame. Start calls reset and then begins the 0.3 s
 * blink cycle in doPiscada.
 */
using System.Linq;
using UnityEngine.UI;
using UnityEngine;

public class CartelaTurbo : MonoBehaviour {

    /// <summary>
    /// Cell texts, indexed like curPatern; check compares the drawn number against them.
    /// </summary>
    public Text[] Numero;
    public Text txtAposta;

    public Animator corTit;
    public Animator[] corFundo;
    /// <summary>
    /// Marked overlay for each cell, shown by setMarcado and hidden again by setFeito and reset.
    /// </summary>
    public GameObject[] xMark;
    /// <summary>
    /// Six arrows, two per row: 0 and 5 for row 1, 1 and 4 for row 2, and 2 and 3 for row 3, as
    /// wired in Update.
    /// </summary>
    public GameObject[] setas;
    /// <summary>
    /// Three row overlays that Update shows while the matching row is done.
    /// </summary>
    public GameObject[] linhas;
    public bool pagouAcumulado = false;

    private int valorAcumulado;
    private int extraPrice;
    public bool saiExtra = false;

    public int[] fullPaternIndex = { 0, 3, 6, 9, 12, 1, 4, 7, 10, 13, 2, 5, 8, 11, 14 };

    public int[] l1p = { 0, 3, 6, 9, 12 };
    public int[] l2p = { 1, 4, 7, 10, 13 };
    public int[] l3p = { 2, 5, 8, 11, 14 };

    /// <summary>
    /// The four corners of the grid drawn below: top-left, top-right, bottom-left and bottom-right.
    /// </summary>
    public int[] cantoPatern = { 0, 12, 2, 14 };

    /// <summary>
    /// Prize for corners, one row, two rows and a full card; checkPremio picks the highest one that
    /// applies.
    /// </summary>
    public int[] premios = { 1, 4, 100, 1000 }; //P,U, D, T
    /*  0,  3,  6,  9,  12
        1,  4,  7, 10,  13
        2,  5,  8, 11,  14
    
    */

    bool cvm = false;

    public int premio = 0;
    /// <summary>
    /// True while a row has four of five cells marked; pisca clears it when the row completes, and
    /// Update shows the row's arrows from it.
    /// </summary>
    public bool piscando_l1 = false;
    public bool piscando_l2 = false;
    public bool piscando_l3 = false;

    public bool fez_linha1 = false;
    public bool fez_linha2 = false;
    public bool fez_linha3 = false;
    public bool fez_cheia = false;
    /// <summary>
    /// Set once all four corners are marked; it pays only when no row is done.
    /// </summary>
    public bool fez_canto = false;
    public bool piscando_canto = false;

    public bool notificoucanto = false;

    public bool notificou1 = false;
    public bool notificou2 = false;
    public bool notificou3 = false;
    public bool notificou4 = false;

    public bool notDupla1 = false;
    public bool notDupla2 = false;
    public bool notDupla3 = false;
    public bool notTrip = false;
    public bool notBingo = false;
    public bool notAcumulado = false;

    public bool isAcumulado = false;

    public AudioSource sndPisca;
    public AudioSource sndCanto;
    public AudioSource sndLinha;
    public AudioSource sndDupla;
    public AudioSource sndBingo;
    public AudioSource sndAcumulado;

    public bool[] fullPatern = { true, true, true, true, true,
								  true, true, true, true, true,
								  true, true, true, true, true };

    public bool[] curPatern = { false, false, false, false, false,
								 false, false, false, false, false,
								 false, false, false, false, false };

    /// <summary>
    /// Cells that doPiscada blinks; setPos sets an entry, while setMarcado and setFeito clear it.
    /// </summary>
    bool[] vm = new bool[15];


    /// <summary>
    /// Forces every cell and arrow animator to the end of its current state; timeScale is 0 during
    /// the loops and is then set to 1, whatever it was before.
    /// </summary>
    public void sync() {
        Time.timeScale = 0f;
        for (int i = 0; i < 15; i++) {


            corFundo[i].ForceStateNormalizedTime(1f);
        }

        for (int i = 0; i < setas.Length; ++i) {
            setas[i].GetComponent<Animator>().ForceStateNormalizedTime(1f);
        }
        Time.timeScale = 1f;
    }

    public void setNum(int pedra, int numero) {
        Numero[pedra].text = numero.ToString(string.Empty);
    }

    /// <summary>
    /// Shows the X and stops blinking but leaves the background state unchanged.
    /// </summary>
    void setMarcado(int n) {
        vm[n] = false;
        xMark[n].SetActive(true);

    }

    void setNormal(int num) {
        // Background state 0 is normal; setFeito uses 2 and setPos uses 255.
        corFundo[num].SetInteger("state", 0);

    }

    public void setFeito(int num) {
        // A done cell drops its X overlay, so completed corners show only the background colour.
        corFundo[num].SetInteger("state", 2);
        vm[num] = false;
        xMark[num].SetActive(false);
    }

    public void setPos(int num) {
        // Text colour is left as it is; the cell blinks only through vm.
        corFundo[num].SetInteger("state", 255);
        vm[num] = true;
    }

    /// <summary>
    /// Every 0.3 s, highlighted cells alternate between amarelo and pink, and all six arrows
    /// alternate between setaAmarela and setaVermelha; Update decides which arrows are visible.
    /// </summary>
    void doPiscada() {

        if (!cvm) {
            for (int i = 0; i < 15; ++i) {
                if (vm[i]) {
                    corFundo[i].GetComponent<Animator>().Play("amarelo", 0);
                }
            }
            for (int i = 0; i < 6; i++) {
                setas[i].GetComponent<Animator>().Play("setaAmarela", 0);
            }
            cvm = true;
        } else {
            for (int i = 0; i < 15; ++i) {
                if (vm[i]) {
                    corFundo[i].GetComponent<Animator>().Play("pink", 0);
                }
                for (int j = 0; j < 6; j++) {
                    setas[j].GetComponent<Animator>().Play("setaVermelha", 0);
                }
            }
            cvm = false;
        }
    }

    public void setAcumulado(int acu) {
        valorAcumulado = acu;
    }

    public void check(int n) {

        string nn = n.ToString(string.Empty);


        // Stops at the first matching cell; a number not on the card changes nothing and skips
        // pisca and checkPremio.
        for (int i = 0; i < 15; ++i) {
            if (Numero[i].text == nn) {
                setMarcado(i);
                curPatern[i] = true;
                pisca();
                checkPremio();
                break;
            }
        }
    }

    public void pisca() {

        //Linha1
        int cc = 0;
        for (int i = 0; i < 5; ++i) {
            if (curPatern[l1p[i]]) {
                cc++;
            }
        }
        // The piscando guard plays sndPisca and highlights once per row; with four marked, the
        // single unmarked cell is the one highlighted.
        if (cc == 4 && !piscando_l1) {
            piscando_l1 = true;

            sndPisca.Play();

            for (int i = 0; i < 5; ++i) {
                if (!curPatern[l1p[i]]) {
                    setPos(l1p[i]);
                    break;

                }
            }


        } else if (cc == 5) {
            // A completed row goes back to the normal background and clears its near-complete
            // flag, so the prize logic counts it as done rather than pending; the line sound plays
            // only once.
            for (int i = 0; i < 5; ++i) {
                setNormal(l1p[i]);
            }
            fez_linha1 = true;
            piscando_l1 = false;
            if (!notificou1) {
                sndLinha.Play();
                notificou1 = true;
            }
        }

        //Linha 2
        cc = 0;
        for (int i = 0; i < 5; ++i) {
            if (curPatern[l2p[i]]) {
                cc++;
            }
        }
        if (cc == 4 && !piscando_l2) {
            sndPisca.Play();

            piscando_l2 = true;

            for (int i = 0; i < 5; ++i) {
                if (!curPatern[l2p[i]]) {
                    setPos(l2p[i]);
                    break;
                }
            }


        } else if (cc == 5) {
            for (int i = 0; i < 5; ++i) {
                setNormal(l2p[i]);
            }
            fez_linha2 = true;
            piscando_l2 = false;
            if (!notificou2) {
                sndLinha.Play();
                notificou2 = true;
            }
        }

        //Linha 3
        cc = 0;
        for (int i = 0; i < 5; ++i) {
            if (curPatern[l3p[i]]) {
                cc++;
            }
        }
        if (cc == 4 && !piscando_l3) {
            piscando_l3 = true;
            sndPisca.Play();

            for (int i = 0; i < 5; ++i) {
                if (!curPatern[l3p[i]]) {
                    setPos(l3p[i]);
                    break;
                }
            }


        } else if (cc == 5) {
            for (int i = 0; i < 5; ++i) {
                setNormal(l3p[i]);
            }
            fez_linha3 = true;
            piscando_l3 = false;
            if (!notificou3) {
                sndLinha.Play();
                notificou3 = true;
            }
        }

        cc = 0;
        // Corners follow the same scheme: three of four highlights the missing corner, and four
        // marks all of them done and plays sndCanto once. Corners run after the rows, so in a
        // completed row the corner cells end in state 2, not 0.
        for (int i = 0; i < 4; ++i) {
            if (curPatern[cantoPatern[i]]) {
                cc++;
            }
        }
        if (cc == 3 && !piscando_canto) {
            piscando_canto = true;
            sndPisca.Play();
            for (int i = 0; i < 4; ++i) {
                if (!curPatern[cantoPatern[i]]) {
                    setPos(cantoPatern[i]);
                    break;
                }
            }
        } else if (cc == 4) {
            for (int i = 0; i < 4; ++i) {
                setFeito(cantoPatern[i]);
            }
            fez_canto = true;
            piscando_canto = false;
            if (!notificoucanto) {
                sndCanto.Play();
                notificoucanto = true;
            }
        }

    }

    public int valorExtra() {
        return extraPrice;
    }

    /// <summary>
    /// saiExtra latches: once a row is done while another is one cell short, it stays true until
    /// reset.
    /// </summary>
    public bool temExtra() {
        if ((fez_linha1 && piscando_l2) ||
            (fez_linha1 && piscando_l3) ||
            (fez_linha2 && piscando_l1) ||
            (fez_linha2 && piscando_l3) ||
            (fez_linha3 && piscando_l1) ||
            (fez_linha3 && piscando_l2)) {
            saiExtra = true;
        }
        return saiExtra;
    }

    /// <summary>
    /// Does nothing; sounds are played directly in pisca and checkPremio.
    /// </summary>
    void notifica() {

    }

    /// <summary>
    /// Shows the bet on txtAposta and passes the same integer to the title animator's state
    /// parameter.
    /// </summary>
    public void setAposta(int ap) {
        txtAposta.text = "APOSTA: " + ap.ToString(string.Empty);
        corTit.SetInteger("state", ap);
    }

    /// <summary>
    /// Sets cell backgrounds straight to state 0, hides Xs, arrows and lines, and clears the
    /// varcolorTurbo flags; isAcumulado, valorAcumulado and the blink phase carry over.
    /// </summary>
    public void reset() {
        pagouAcumulado = false;
        for (int i = 0; i < 15; ++i) {
            xMark[i].SetActive(false);
            corFundo[i].SetInteger("state", 0);
            curPatern[i] = false;
            if (i < 6) {
                setas[i].SetActive(false);
            }
        }
        premio = 0;
        piscando_l1 = false;
        piscando_l2 = false;
        piscando_l3 = false;

        notificou1 = false;
        notificou2 = false;
        notificou3 = false;
        notificou4 = false;

        notDupla1 = false;
        notDupla2 = false;
        notDupla3 = false;
        notTrip = false;
        notBingo = false;

        extraPrice = 0;
        saiExtra = false;
        varcolorTurbo.piscabingo = false;
        varcolorTurbo.piscadupla = false;
        varcolorTurbo.piscalinha = false;
        varcolorTurbo.piscacanto = false;

        fez_linha1 = false;
        fez_linha2 = false;
        fez_linha3 = false;
        fez_cheia = false;
        fez_canto = false;
        piscando_canto = false;
        notificoucanto = false;
        for (int i = 0; i < 3; i++) {
            linhas[i].SetActive(false);
        }

        // setNormal does not touch vm, so replacing the array is what stops leftover blinking.
        vm = new bool[15];
    }
    // Start is called before the first frame update
    void Start() {
        reset();
        InvokeRepeating("doPiscada", 0f, .3f);

    }

    // Update is called once per frame
    void Update() {
        // Runs every frame, so these flags, not the SetActive calls in reset, decide what stays
        // visible; setas needs at least six entries and linhas needs three.
        setas[0].SetActive(piscando_l1);
        setas[5].SetActive(piscando_l1);

        setas[1].SetActive(piscando_l2);
        setas[4].SetActive(piscando_l2);

        setas[2].SetActive(piscando_l3);
        setas[3].SetActive(piscando_l3);

        linhas[0].SetActive(fez_linha1);
        linhas[1].SetActive(fez_linha2);
        linhas[2].SetActive(fez_linha3);
    }

    public bool marcouCheia() {

        // True only when all 15 cells are marked, compared element by element.
        if (curPatern.SequenceEqual(fullPatern)) {
            if (!notificou4) notifica();
            return true;
        } else {
            return false;
        }
    }

    //Marcou Linha 1
    public bool marcouLinha_1() {
        return (curPatern[0] && curPatern[3] && curPatern[6] && curPatern[9] && curPatern[12]);
    }

    //Marcou Linha 2
    public bool marcouLinha_2() {
        return (curPatern[1] && curPatern[4] && curPatern[7] && curPatern[10] && curPatern[13]);
    }

    //Marcou Linha 3
    public bool marcouLinha_3() {
        return (curPatern[2] && curPatern[5] && curPatern[8] && curPatern[11] && curPatern[14]);
    }

    //Define o Valor do premio
    public void checkPremio() {
        // Corners play no part here; e.g. row 2 done and row 1 at four marked gives 3.
        extraPrice = 0;
        if ((fez_linha1 && fez_linha2 && piscando_l3) ||
            (fez_linha1 && fez_linha3 && piscando_l2) ||
            (fez_linha2 && fez_linha3 && piscando_l1)) {
            extraPrice = 30;
        } else if ((fez_linha1 && piscando_l2) ||
                   (fez_linha1 && piscando_l3) ||
                   (fez_linha2 && piscando_l1) ||
                   (fez_linha2 && piscando_l3) ||
                   (fez_linha3 && piscando_l1) ||
                   (fez_linha3 && piscando_l2)) {
            extraPrice = 3;
        } else if (piscando_l1 || piscando_l2 || piscando_l3) {
            extraPrice = 1;
        }

        // Same test as marcouCheia; once it passes, fez_cheia stays set until reset and every cell
        // is repainted as done.
        if (curPatern[0] == fullPatern[0] &&
            curPatern[1] == fullPatern[1] &&
            curPatern[2] == fullPatern[2] &&
            curPatern[3] == fullPatern[3] &&
            curPatern[4] == fullPatern[4] &&
            curPatern[5] == fullPatern[5] &&
            curPatern[6] == fullPatern[6] &&
            curPatern[7] == fullPatern[7] &&
            curPatern[8] == fullPatern[8] &&
            curPatern[9] == fullPatern[9] &&
            curPatern[10] == fullPatern[10] &&
            curPatern[11] == fullPatern[11] &&
            curPatern[12] == fullPatern[12] &&
            curPatern[13] == fullPatern[13] &&
            curPatern[14] == fullPatern[14]) {
            Debug.Log("patern OK");
            fez_cheia = true;
            for (int i = 0; i < 15; ++i) {
                setFeito(i);
            }
        }

        // premios[3] = 1000 is overwritten by valorAcumulado when isAcumulado is set. No
        // near-complete flag needs clearing here, since a full card has already completed every
        // row in pisca. Any later call in the round replays the sound.
        if (fez_cheia == true) {
            premio = premios[3];
            if (!isAcumulado) {
                sndBingo.Play();
            } else {
                premio = valorAcumulado;
                sndAcumulado.Play();
                pagouAcumulado = true;
            }
        } else if ((fez_linha1 && fez_linha2) ||
                     (fez_linha1 && fez_linha3) ||
                     (fez_linha3 && fez_linha2)) {
            premio = premios[2];
            // varcolorTurbo flags are cleared only by reset, so a flag raised by a lower prize
            // stays true after a higher one is reached.
            varcolorTurbo.piscadupla = true;
        } else if (fez_linha1 || fez_linha2 || fez_linha3) {
            premio = premios[1];
            varcolorTurbo.piscalinha = true;
        } else if (fez_canto) {
            // Corners pay premios[0] = 1 only when no row is done; e.g. corners and row 1 both
            // done pays 4 and raises piscalinha.
            premio = premios[0];
            varcolorTurbo.piscacanto = true;
        } else {
            premio = 0;


        }

    }
}
