/*
 * Tracks one 15-cell bingo card laid out as three rows of five, stored column by column so that
 * row r holds indices r, r+3, r+6, r+9 and r+12. check receives a drawn number and marks the cell
 * whose text matches it. pisca then updates each row's near-complete or complete state, and
 * checkPremio recomputes the extra value and the main prize. Cell looks go through
 * ctlSilver.setState and the vm array, which doPiscada toggles every 0.3 s once Start runs. Reset
 * clears the per-round flags so the card can be reused.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class CartelaSilver : MonoBehaviour {


    public AudioSource bingo;
    public AudioSource umalinha;
    public AudioSource duaslinha;
    public bool pagouAcumulado = false;
    public AudioSource acumulado;

    /// <summary>
    /// Set by setAcumulado and paid instead of the full-card prize when isAcumulado is true.
    /// </summary>
    private int valorAcumulado;
    /// <summary>
    /// Recomputed from zero on each checkPremio call as 30, 3, 1 or 0, depending on how many rows
    /// are done and whether another row is one cell short; read through valorExtra.
    /// </summary>
    private int extraPrice;
    public bool saiExtra = false;

    public Text[] num;
    public GameObject[] ped;
    public ctlSilver[] ctl;
    public Animation anim;

    public int premio = 0;
    /// <summary>
    /// True while the row has four of five cells marked; set in pisca, cleared by notifica when the
    /// row completes, and cleared by checkPremio on a full card.
    /// </summary>
    bool piscando_l1 = false;
    bool piscando_l2 = false;
    bool piscando_l3 = false;

    /// <summary>
    /// Set once a row has all five cells marked; they stay true until Reset and drive both the
    /// prize and the sounds.
    /// </summary>
    bool fez_linha1 = false;
    bool fez_linha2 = false;
    bool fez_linha3 = false;
    bool fez_cheia  = false;

    bool notificou1 = false;
    bool notificou2 = false;
    bool notificou3 = false;
    bool notificou4 = false;

    /// <summary>
    /// Guard the two-row sound for each pair of rows: rows 1 and 2, rows 1 and 3, and rows 3 and 2.
    /// </summary>
    bool notDupla1 = false;
    bool notDupla2 = false;
    bool notDupla3 = false;
    bool notTrip  = false;
    bool notBingo = false;
    bool notAcumulado = false;

    public bool isAcumulado = false;

    private bool[] fullPatern = { true, true, true, true, true,
								  true, true, true, true, true,
								  true, true, true, true, true };

    private bool[] curPatern = { false, false, false, false, false,
								 false, false, false, false, false,
								 false, false, false, false, false };

    /// <summary>
    /// Cell indices in row order, row 1 first; used only by simula.
    /// </summary>
    int[] fullPaternIndex = { 0, 3, 6, 9, 12, 1, 4, 7, 10, 13, 2, 5, 8, 11, 14 };

    /// <summary>
    /// Cell indices of each row under the column-major layout drawn below Reset.
    /// </summary>
    int[] l1p = { 0, 3, 6, 9, 12 };
    int[] l2p = { 1, 4, 7, 10, 13 };
    int[] l3p = { 2, 5, 8, 11, 14 };

    /// <summary>
    /// Prize for one row, two rows and a full card; the full-card value is replaced by
    /// valorAcumulado when isAcumulado is set.
    /// </summary>
    int[] premios = { 4, 100, 1000 }; //U, D, T

    /// <summary>
    /// Cells that doPiscada blinks; setPos sets an entry, while setMarcado and setFeito clear it.
    /// </summary>
    bool[] vm = new bool[15];


    /// <summary>
    /// Lets a caller wait until none of the four prize sounds is playing.
    /// </summary>
    public bool anySound() {
        return umalinha.isPlaying || duaslinha.isPlaying || acumulado.isPlaying || bingo.isPlaying;
    }

    void notifica() {

        // Skipped once all three rows are done, so the full-card case is left to the sounds in
        // checkPremio.
        if (!fez_linha1 || !fez_linha2 || !fez_linha3) {

            // Each newly completed row plays umalinha once and ends that row's near-complete
            // state; e.g. completing row 2 after row 1 plays umalinha for row 2 and then duaslinha
            // for the 1-2 pair in the same call.
            if (fez_linha1 && !notificou1) {
                notificou1 = true;
                umalinha.Play();
                piscando_l1 = false;
            }

            if (fez_linha2 && !notificou2) {
                notificou2 = true;
                umalinha.Play();
                piscando_l2 = false;
            }

            if (fez_linha3 && !notificou3) {
                notificou3 = true;
                umalinha.Play();
                piscando_l3 = false;
            }

            if (fez_linha1 && fez_linha2 && !notDupla1) {
                notDupla1 = true;
                duaslinha.Play();
            }

            if (fez_linha1 && fez_linha3 && !notDupla2) {
                notDupla2 = true;
                duaslinha.Play();
            }

            if (fez_linha3 && fez_linha2 && !notDupla3) {
                notDupla3 = true;
                duaslinha.Play();
            }
        }
    }

    /// <summary>
    /// Stores the argument as it is, so passing true turns the accumulated prize on.
    /// </summary>
    public void desativaAcumulado(bool bativa) {
        isAcumulado = bativa;
    }
    public void setAcumulado(int acu) {
        valorAcumulado = acu;
    }

    /// <summary>
    /// Clears round state and repaints all 15 cells as normal with black text; isAcumulado,
    /// valorAcumulado, sIndex and the blink phase are kept.
    /// </summary>
    public void Reset() {
        pagouAcumulado = false;
        premio = 0;
        extraPrice = 0;
        saiExtra = false;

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

        fez_linha1 = false;
        fez_linha2 = false;
        fez_linha3 = false;
        fez_cheia = false;

        for (int i = 0; i < 15; ++i) {
            setNormal(i);
            curPatern[i] = false;
            num[i].color = Color.black;
        }
        // setNormal does not touch vm, so replacing the array is what stops a leftover highlighted
        // cell from blinking.
        vm = new bool[15];

    }
    /*  0,  3,  6,  9,  12
        1,  4,  7, 10,  13
        2,  5,  8, 11,  14
    
    */

    public void pisca() {

        //Linha1
        int cc = 0;
        // Counts marked cells in row 1: four means exactly one cell is missing, and five means the
        // row is done.
        for (int i = 0; i < 5; ++i) {
            if (curPatern[l1p[i]]) {
                cc++;
            }
        }
        // The piscando guard makes the highlight happen once; with four marked there is exactly
        // one unmarked cell, and the loop finds it.
        if (cc == 4 && !piscando_l1) {
            piscando_l1 = true;

            for (int i = 0; i < 5; ++i) {
                if (!curPatern[l1p[i]]) {
                    setPos(l1p[i]);
                    break;
                }
            }


        } else if (cc == 5) {
            // Repaints the whole row as done on every call once it is complete, but notifica runs
            // only until the row has been announced.
            for (int i = 0; i < 5; ++i) {
                setFeito(l1p[i]);
            }
            fez_linha1 = true;
            if (!notificou1) notifica();
        }

        //Linha 2
        cc = 0;
        for (int i = 0; i < 5; ++i) {
            if (curPatern[l2p[i]]) {
                cc++;
            }
        }
        if (cc == 4 && !piscando_l2) {
            piscando_l2 = true;

            for (int i = 0; i < 5; ++i) {
                if (!curPatern[l2p[i]]) {
                    setPos(l2p[i]);
                    break;
                }
            }


        } else if (cc == 5) {
            for (int i = 0; i < 5; ++i) {
                setFeito(l2p[i]);
            }
            fez_linha2 = true;
            if (!notificou2) notifica();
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

            for (int i = 0; i < 5; ++i) {
                if (!curPatern[l3p[i]]) {
                    setPos(l3p[i]);
                    break;
                }
            }


        } else if (cc == 5) {
            for (int i = 0; i < 5; ++i) {
                setFeito(l3p[i]);
            }
            fez_linha3 = true;
            if (!notificou3) notifica();
        }
    }


    //Marcou Cheia
    public bool marcouCheia() {

        // Element-wise comparison with the all-true pattern, so this is true only when all 15
        // cells are marked.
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


    public void setNum(int pedra, int numero) {
        // check formats the drawn number the same way, so matching depends on this exact text.
        num[pedra].text = numero.ToString(string.Empty);
    }

    int sIndex = 0;
    /// <summary>
    /// Each call marks the next cell in row order (0, 3, 6, 9, 12, then 1, 4, ...) by feeding its
    /// own text back through check.
    /// </summary>
    void simula() {

        string n = num[fullPaternIndex[sIndex]].text;

        check(int.Parse(n));

        sIndex++;
    }

    public void check(int n) {

        string nn = n.ToString(string.Empty);

        // Stops at the first matching cell, so a number shown twice marks only one cell; a number
        // not on the card changes nothing and skips pisca and checkPremio.
        for (int i = 0; i < 15; ++i) {
            if (num[i].text == nn) {
                setMarcado(i);
                curPatern[i] = true;
                num[i].color = Color.white;
                pisca();
                checkPremio();
                break;
            }
        }
    }


    //Define o Valor do premio
    public void checkPremio() {

        // Example: row 1 done and row 3 at four marked gives 3; rows 1 and 2 done with row 3 at
        // four gives 30; no row done with any row at four gives 1.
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

        // Same test as marcouCheia; once it passes, fez_cheia stays set and every cell is
        // repainted as done.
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

        // fez_cheia persists until Reset, so any later checkPremio call in the same round replays
        // the sound and sets premio again.
        if (fez_cheia == true) {
            if (isAcumulado) {
                acumulado.Play();
                pagouAcumulado = true;
                premio = valorAcumulado;
            } else {
                bingo.Play();
                premio = premios[2];
            }

            // Clears the near-complete flags so that later temExtra and checkPremio calls see no
            // row that is one cell short.
            piscando_l1 = false;
            piscando_l2 = false;
            piscando_l3 = false;
        } else if ((fez_linha1 && fez_linha2) ||
                     (fez_linha1 && fez_linha3) ||
                     (fez_linha3 && fez_linha2)) {
            // Two rows pay premios[1] = 100 and one row pays premios[0] = 4; e.g. rows 1 and 3
            // done gives 100.
            premio = premios[1];
        } else if (fez_linha1 || fez_linha2 || fez_linha3) {
            premio = premios[0];
        } else {
            premio = 0;
        }
    }

    public int valorExtra() {
        return extraPrice;
    }

    /// <summary>
    /// saiExtra latches: once a row is done while another is one cell short, it stays true until
    /// Reset, even after that second row completes.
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

    public int Ganho() {
        return premio;
    }


    /// <summary>
    /// The parameter num hides the num text array inside these helpers.
    /// </summary>
    public void setNormal(int num) {
        ctl[num].setState(States.NORMAL);

    }

    public void setMarcado(int num) {
        vm[num] = false;
        ctl[num].setState(States.MARCADO);

    }

    public void setFeito(int num) {
        vm[num] = false;
        ctl[num].setState(States.FEITO);

    }

    /// <summary>
    /// Named nums so the num text array stays reachable; the highlighted cell gets white text and
    /// joins the blink cycle through vm.
    /// </summary>
    public void setPos(int nums) {
        vm[nums] = true;
        ctl[nums].setState(States.POS);
        num[nums].color = Color.white;

    }

    bool cvm = false;
    /// <summary>
    /// Runs every 0.3 s and switches each vm cell between the amarelo animator state with white
    /// text and silverNormal with black text, so a highlighted cell flashes with a 0.6 s period.
    /// </summary>
    void doPiscada() {

        if (!cvm) {
            for (int i = 0; i < 15; ++i) {
                if (vm[i]) {
                    ped[i].GetComponent<Animator>().Play("amarelo", 0);
                    num[i].color = Color.white;
                }
            }
            cvm = true;
        } else {
            for (int i = 0; i < 15; ++i) {
                if (vm[i]) {
                    ped[i].GetComponent<Animator>().Play("silverNormal", 0);
                    num[i].color = Color.black;
                }
            }
            cvm = false;
        }
    }

    /// <summary>
    /// Coroutine that optionally plays bingo and then yields a 3.417 s wait, so a caller that
    /// yields on it is held for that long whether or not the sound played.
    /// </summary>
    public IEnumerator showCoin(bool bshow) {
        if(bshow)bingo.Play();
        yield return new WaitForSeconds(3.417f);
    }

    void Start() {
        InvokeRepeating("doPiscada", 0f, 0.3f);
        // Replaces the inspector-assigned ctl and num entries with components found on each ped
        // object, so ped, ctl and num each need 15 slots.
        for (int i = 0; i < 15; ++i) {
            ctl[i] = ped[i].GetComponent<ctlSilver>();
            num[i] = ped[i].GetComponentInChildren<Text>();
        }

    }

    public void sync() {
        for (int i = 0; i < 15; ++i) {
            ctl[i].sync();
        }
    }

}
