using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class cartelaFarao : MonoBehaviour
{
    public AudioSource bingo, umalinha, duaslinha, treslinha, acumulado;
    public bool pagouAcumulado;
    public UnityEngine.UI.Text[] num;
    public GameObject[] ped;
    public Ctrl[] ctl;
    public AngelScript angel;
    private int valorAcumulado;
    public GameObject drop;
    public Animation anim;
    private int extraPrice;
    public bool saiExtra;
    public int premio;
    public bool meladoBingo;
    public bool piscando_l1, piscando_l2, piscando_l3;
    public bool fez_linha1, fez_linha2, fez_linha3, fez_cheia;
    public bool notificou1, notificou2, notificou3, notificou4;
    public bool notDupla1, notDupla2, notDupla3;
    public bool notTrip, notBingo;
    public bool notAcumulado;
    /// <summary>
    /// Compared with curPatern to detect a full card, which means all 15 cells are marked.
    /// </summary>
    public bool[] fullPatern = new bool[] {
		true,true,true,true,true,
		true,true,true,true,true,
		true,true,true,true,true
	};
    public bool[] curPatern = new bool[15];
    public int[] l2p = new int[] {
		0,8,9,13,14
	};
    public int[] l3p = new int[] {
		4,5,11,12,14
	};
    /// <summary>
    /// Prize by tier: index 0 for one line, 1 for two lines, 2 for three lines, and 3 for a full
    /// card when the accumulated prize is off.
    /// </summary>
    public int[] premios = new int[] { 4, 70, 200, 1000 };
    /// <summary>
    /// vm[i] is true while cell i is the missing cell of a line and should blink.
    /// </summary>
    private bool[] vm = new bool[15];
    private bool isAcumulado;
    /// <summary>
    /// Toggles on each doPiscada tick so flagged cells switch colour every 0.3 s.
    /// </summary>
    private bool cvm;

    void notifica()
    {
        // The angel goes to state 1 on every call, before any sound is chosen.
        StartCoroutine(angel.setState(1));

        if (fez_linha1 && !notificou1)
        {
            notificou1 = true;
            umalinha.Play();
        }

        if (fez_linha2 && !notificou2)
        {
            notificou2 = true;
            umalinha.Play();
        }

        if (fez_linha3 && !notificou3)
        {
            notificou3 = true;
            umalinha.Play();
        }

        // Each pair of lines has its own flag, so every two-line combination plays its sound once
        // per round.
        if (fez_linha1 && fez_linha2 && !notDupla1)
        {
            notDupla1 = true;
            duaslinha.Play();
        }

        if (fez_linha1 && fez_linha3 && !notDupla2)
        {
            notDupla2 = true;
            duaslinha.Play();
        }

        if (fez_linha3 && fez_linha2 && !notDupla3)
        {
            notDupla3 = true;
            duaslinha.Play();
        }

        // Three lines stop the two-line sound before the three-line one starts.
        if (fez_linha1 && fez_linha2 && fez_linha3 && !notTrip)
        {
            notTrip = true;
            duaslinha.Stop();
            treslinha.Play();
        }

        if (fez_cheia && !notBingo)
        {
            notBingo = true;
            StartCoroutine(angel.setState(2));
        }
    }

    public bool anySound()
    {
        return umalinha.isPlaying || duaslinha.isPlaying || treslinha.isPlaying || acumulado.isPlaying || bingo.isPlaying;
    }

    public void desativaAcumulado(bool bativa)
    {
        // The argument is stored as is: true makes a full card pay valorAcumulado in checkPremio.
        isAcumulado = bativa;
    }

    public void setAcumulado(int acu)
    {
        valorAcumulado = acu;
    }

    public void Reset()
    {
        pagouAcumulado = false;
        premio = 0;
        meladoBingo = false;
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
        // Resets all 15 cells, so num and ctl need at least 15 entries.
        for (int v = 0; v < 15; v++)
        {
            setNormal(v);
            curPatern[v] = false;
            num[v].color = Color.black;
        }
        vm = new bool[] {
		false,false,false,false,false,
		false,false,false,false,false,
		false,false,false,false,false
		};
    }

    //Linhas 0,1,2,3,4;0,8,9,13,14;4,5,11,12,14
    public void pisca()
    {
        // PRIMEIRA LINHA
        int sum = 0;
        for (int i = 0; i < 5; i++)
        {
            if (curPatern[i])
                sum++;
        }

        // Exactly four marked and not yet blinking flags the first unmarked cell, once per round,
        // because piscando_l1 stays set until Reset. Example: with 0, 1, 3 and 4 marked, cell 2
        // blinks.
        if (sum == 4 && !piscando_l1)
        {
            piscando_l1 = true;
            for (int i = 0; i < 5; i++)
            {
                if (!curPatern[i])
                {
                    setPos(i);
                    break;
                }
            }
        }
        else if (sum == 5)
        {
            // setFeito also clears vm, so completing the line stops its missing cell from
            // blinking.
            for (int i = 0; i < 5; i++)
                setFeito(i);
            fez_linha1 = true;
            if (!notificou1)
                notifica();
        }
        // SEGUNDA LINHA
        sum = 0;
        for (int i = 0; i < 5; i++)
        {
            // Counts through the index list, so a line is any five positions, not just a row.
            if (curPatern[l2p[i]])
                sum++;
        }

        if (sum == 4 && !piscando_l2)
        {
            piscando_l2 = true;
            for (int i = 0; i < 5; i++)
            {
                if (!curPatern[l2p[i]])
                {
                    setPos(l2p[i]);
                    break;
                }
            }
        }
        else if (sum == 5)
        {
            for (int i = 0; i < 5; i++)
                setFeito(l2p[i]);
            fez_linha2 = true;
            if (!notificou2)
                notifica();
        }

        // TERCEIRA LINHA
        sum = 0;
        for (int i = 0; i < 5; i++)
        {
            if (curPatern[l3p[i]])
                sum++;
        }

        if (sum == 4 && !piscando_l3)
        {
            piscando_l3 = true;

            for (int i = 0; i < 5; i++)
            {
                if (!curPatern[l3p[i]])
                {
                    setPos(l3p[i]);
                    break;
                }
            }
        }
        else if (sum == 5)
        {
            for (int i = 0; i < 5; i++)
                setFeito(l3p[i]);
            fez_linha3 = true;
            if (!notificou3)
                notifica();
        }
    }

    public bool marcouCheia()
    {
        // The full-card sound runs through notifica only while notificou4 is false.
        if (curPatern.SequenceEqual(fullPatern))
        {
            if (!notificou4)
                notifica();
            return true;
        }
        else
            return false;
    }

    public bool marcouLinha_1()
    {
        // Reads the marks directly, unlike pisca, which keeps fez_linha flags.
        if (curPatern[0] && curPatern[1] && curPatern[2] && curPatern[3] && curPatern[4])
            return true;
        else
            return false;
    }

    public bool marcouLinha_2()
    {
        if (curPatern[0] && curPatern[8] && curPatern[9] && curPatern[13] && curPatern[14])
            return true;
        else
            return false;
    }

    public bool marcouLinha_3()
    {
        if (curPatern[4] && curPatern[5] && curPatern[11] && curPatern[12] && curPatern[14])
            return true;
        else
            return false;
    }

    public void setNum(int pedra, int numero) //Define o numero dos pedestais
    {
        num[pedra].text = numero.ToString();
    }

    public void check(int n) //Verifica se o numero sorteado é válido
    {
        // Matches on each cell's displayed text, and the break marks only the first match. A
        // number found on no cell changes nothing.
        string tst = n.ToString();
        for (int i = 0; i < 15; i++)
        {
            if (num[i].text == tst)
            {
                setMarcado(i); //Flega o (x)
                curPatern[i] = true; //Marca a cartela
                pisca(); //vai piscar a linha, caso esteja completa ou no fim da cartela fazer as verificações
                checkPremio(); //CHECA O PREMIO
                break; //sai do for
            }
        }
    }

    public void checkPremio() //Verifica o premio e o extra
    {
        // The extra is recomputed from scratch on every mark.
        extraPrice = 0;
        if (fez_linha1 && fez_linha2 && piscando_l3)
        {
            if ((curPatern[10] && curPatern[7] && !curPatern[6]) ||
                (!curPatern[10] && curPatern[7] && curPatern[6]) ||
                (curPatern[10] && !curPatern[7] && curPatern[6]))
            {
                extraPrice = 30;
                meladoBingo = true;
            }
            else if (!fez_linha3)
                extraPrice = 10;
        }
        else if ((fez_linha1 && fez_linha2 && piscando_l3) ||
                (fez_linha1 && fez_linha3 && piscando_l2) ||
                (fez_linha2 && fez_linha3 && piscando_l1))
            extraPrice = 10;
        else if (fez_linha1 && piscando_l2 ||
                fez_linha1 && piscando_l3 ||
                fez_linha2 && piscando_l1 ||
                fez_linha2 && piscando_l3 ||
                fez_linha3 && piscando_l1 ||
                fez_linha3 && piscando_l2)
            extraPrice = 3;
        else if (piscando_l1 || piscando_l2 || piscando_l3)
            extraPrice = 1;

        // True once all 15 cells are marked, the same test as marcouCheia. showCoin is started
        // each time this passes.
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
            curPatern[14] == fullPatern[14]
            )
        {
            print("Cartela Cheia");
            StartCoroutine(showCoin(true));
            fez_cheia = true;
            for (int i = 0; i < 15; i++)
                setFeito(i);
        }

        if (fez_cheia)
        {
            if (isAcumulado)
            {
                treslinha.Stop();
                acumulado.Play();
                pagouAcumulado = true;
                premio = valorAcumulado;
            }
            else
            {
                treslinha.Stop();
                bingo.Play();
                premio = premios[3];
            }
        }
        else if (fez_linha1 && fez_linha2 && fez_linha3)
            premio = premios[2];
        else if ((fez_linha1 && fez_linha2) || (fez_linha1 && fez_linha3) || (fez_linha3 && fez_linha2))
            premio = premios[1];
        else if (fez_linha1 || fez_linha2 || fez_linha3)
            premio = premios[0];
        else
            premio = 0;
    }

    public int valorExtra()
    {
        return extraPrice;
    }

    public bool temExtra() //tem extra
    {
        // saiExtra only ever becomes true here and stays true until Reset.
        if ((fez_linha1 && piscando_l2) ||
            (fez_linha1 && piscando_l3) ||
            (fez_linha2 && piscando_l1) ||
            (fez_linha2 && piscando_l3) ||
            (fez_linha3 && piscando_l1) ||
            (fez_linha3 && piscando_l2) ||
            (meladoBingo)
            )
            saiExtra = true;

        return saiExtra;
    }

    public int Ganho()
    {
        return premio;
    }

    public void setNormal(int num)
    {
        ctl[num].setState(0);
    }

    public void setMarcado(int num1)
    {
        ctl[num1].setState(1);
        vm[num1] = false;
        num[num1].color = Color.white;
    }

    public void setFeito(int num)
    {
        vm[num] = false;
        ctl[num].setState(2);
    }

    public void setPos(int num1)
    {
        // The state 255 cell also turns its number white, like a marked cell.
        vm[num1] = true;
        ctl[num1].setState(255);
        num[num1].color = Color.white;
    }

    /// <summary>
    /// Called every 0.3 s by InvokeRepeating in Start. A flagged cell alternates red and yellow,
    /// one full cycle every 0.6 s.
    /// </summary>
    private void doPiscada()
    {
        if (!cvm)
        {
            for (int i = 0; i < 15; i++)
            {
                if (vm[i])
                {
                    ped[i].GetComponent<Animator>().Play("vermelho", 0);
                }
            }
            cvm = true;
        }
        else
        {
            for (int i = 0; i < 15; i++)
            {
                if (vm[i])
                {
                    ped[i].GetComponent<Animator>().Play("amarelo", 0);
                }
            }
            cvm = false;
        }
    }

    public IEnumerator showCoin(bool bshow)
    {
        drop.SetActive(bshow);
        if(isAcumulado)
        {
            // The coin drop shows for 33 s on an accumulated prize and 17 s otherwise. Passing
            // false hides it at once but still waits.
            yield return new WaitForSeconds(33);
        }
        else
        {
            yield return new WaitForSeconds(17);
        }
        drop.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        drop.SetActive(false);

        // Fills ctl from ped, so the cells in ped and ctl line up by index; both need at least 15
        // entries.
        for (int i = 0; i < 15; i++)
            ctl[i] = ped[i].GetComponent<Ctrl>();

        // A delay of 0 makes the first blink tick run immediately.
        InvokeRepeating("doPiscada",0, .3f);
    }
}
