/*
 * Tracks one 15-cell bingo card through a round and works out what it pays. Each drawn number goes
 * to check, which marks the matching cell and runs checkPremio. checkPremio tests the prize
 * patterns from the full card down to a single line, and each marcou method flags a pattern that
 * is one cell short. calculaPremio then rebuilds the total prize from the fez flags, and
 * calculaExtra adds the near-miss extras. The round state (curPatern, the fez flags, pbs,
 * premioMelado and conta) lives in fields that only Reset clears. A repeating doPiscada call
 * blinks the near-miss cells, and coroutines animate the blocks that are won.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CartelaSB : MonoBehaviour
{
    /// <summary>
    /// One label per prize tier, indexed 0 to 11 like premios. ligaBloco turns a label red when
    /// that tier is won, and Reset and limpaCor turn it back to white.
    /// </summary>
    public Text[] txtPremios;
    /// <summary>
    /// One text per cell, holding the prize that marking that cell would complete. posPremio parses
    /// and sums these texts, so each one must stay empty or hold an integer.
    /// </summary>
    public Text[] txtPosP;
    /// <summary>
    /// One entry per prize tier. Reset touches indices 0 to 11. Near-miss cells go to pisca and
    /// remove, and won blocks go to desligaBloco.
    /// </summary>
    public miniPShow[] miniPremio;
    /// <summary>
    /// Shown by check while melada is true. Hidden when the full card completes, on Awake and on
    /// Reset.
    /// </summary>
    public GameObject coracao;
    public GameObject linha1;
	public GameObject linha2;
	public GameObject linha3;
	public GameObject perimetro;
	public GameObject duploTriangulo;
    public GameObject mw;
    public GameObject m;
    public GameObject w;
    public GameObject quadrado;
    public GameObject vduplo;
    public GameObject triangulo;
    public GameObject triangulo2;
    public GameObject cruz;
    public GameObject v1;
    public GameObject v2;
    /// <summary>
    /// Multiplier for every prize and extra in this class. It starts at 1 and only setAposta
    /// changes it.
    /// </summary>
    private int aposta = 1;
    /// <summary>
    /// Base prize per tier: 0 single line, 1 V or V2, 2 cruz, 3 triangulo, 4 double V, 5 quadrado,
    /// 6 M or W, 7 double line, 8 MW, 9 double triangle, 10 perimeter, 11 full card.
    /// </summary>
    private int[] premios = new int[] { 3, 3, 8, 10, 40, 40, 100, 100, 200, 500, 750, 1500 };
    /// <summary>
    /// Amount per tier that calculaExtra adds to extraPrice while that tier is one cell short.
    /// Tiers 0 and 1 are never summed, because the loop starts at 2.
    /// </summary>
    private int[] extras = new int[] { 0, 0, 1, 1, 2, 2,  3,   3,   8,   16,  25,  50 };
    /// <summary>
    /// Fractional factors per tier, used only by calculaAdicional with the same tier indexing.
    /// </summary>
    private float[] adcional = new float[] { 0, 0, 0.3f, 0.3f, 0.4f, 0.4f, 0.5f, 0.5f, 0.5f, 1f, 1f, 3f };
    /// <summary>
    /// Per tier, the position of the missing cell inside that tier's pattern array (not the cell
    /// number); -1 means none is recorded. The marcou methods look up this position with
    /// Array.IndexOf to decide whether to flash a cell or withdraw it.
    /// </summary>
    public int[] pbs = new int[] { -1, -1, -1, -1, -1, -1, 
                                   -1, -1, -1, -1, -1, -1};
    public AudioSource sndBaixo;
    public AudioSource sndMedio;
    public AudioSource sndBingo;
    public AudioSource sndAcumulado;
    public AudioSource sndPerimetro;
    public AudioSource sndDW;
    public AudioSource sndDuploTriangulo;
    public AudioSource sndMW;
    public AudioSource sndLinhaDupla;
    public AudioSource sndM;
    public AudioSource sndW;
    /// <summary>
    /// Recomputed for every ball: checkPremio sets it to zero, then calculaExtra sums into it.
    /// </summary>
    public int extraPrice;
    /// <summary>
    /// Latched to true by temExtra and cleared only by Reset.
    /// </summary>
    public bool saiExtra;

    /// <summary>
    /// Set when the full card pays acumulado instead of the regular full-card prize.
    /// </summary>
    public bool pagouAcumulado;
    public Text txtPremio;
    /// <summary>
    /// One object per cell; animaBloco scales these to pulse a won block.
    /// </summary>
    public GameObject[] pedras;
    /// <summary>
    /// Cell number texts. check matches a drawn number by comparing its string with these texts.
    /// </summary>
    public Text[] num;
    /// <summary>
    /// One animator per cell, driven through the states normal, preto, vm, piscap1 and piscap2.
    /// </summary>
    public Animator[] numBG;
    public Animator cartelaAnim;
    /// <summary>
    /// Cells that doPiscada blinks. pisca sets an entry, and ligaBloco clears it once the cell's
    /// block is won.
    /// </summary>
    private bool[] vm = new bool[15];
    /// <summary>
    /// Paid in place of premios[11] when the card fills within 30 balls and isAcumulado is true.
    /// </summary>
    private int acumulado;
    private bool piscaGanho;
    /// <summary>
    /// Per tier, true while that pattern is exactly one cell short and false once it completes.
    /// calculaExtra reads it.
    /// </summary>
    private bool[] premioMelado = new bool[12];
    /// <summary>
    /// Total prize after the latest ball. It is rebuilt from zero on each checkPremio call, never
    /// accumulated across balls.
    /// </summary>
    private int premio;
    /// <summary>
    /// Cells marked so far this round.
    /// </summary>
    private bool[] curPatern = new bool[15];
    /// <summary>
    /// All 15 cells grouped by line: line r holds cells r, r+3, r+6, r+9 and r+12, the same as
    /// l1Patern to l3Patern. simulacc also walks the card in this order.
    /// </summary>
    private int[] fullPatern = new int[] { 0, 3, 6, 9, 12,  1, 4, 7, 10, 13,   2, 5, 8, 11, 14 };
    private int[] perimetroPatern = new int[] { 0, 3, 6, 9, 12,  1, 13,  2, 5, 8, 11, 14 };
    private int[] dTrianguloPatern = new int[] { 0, 3, 6, 9, 12,  4, 10,  2, 5, 8, 11, 14 };
    /// <summary>
    /// Exactly the union of mPatern and wPatern, so finishing MW means M and W are both finished
    /// too.
    /// </summary>
    private int[] mwPatern = new int[] { 0,  6, 12,  1,  4, 10,  13,  2, 8, 14 };
    private int[] l1Patern = new int[] { 0, 3, 6, 9, 12 };
    private int[] l2Patern = new int[] { 1, 4, 7, 10, 13 };
    private int[] l3Patern = new int[] { 2, 5, 8, 11, 14 };
    private int[] mPatern = new int[] { 0, 1,  2,  4,  8, 10, 12, 13, 14 };
    private int[] wPatern = new int[] { 0, 1,  2,  4,  6, 10, 14, 13, 12 };
    /// <summary>
    /// Shares cells 4 and 10 with vPatern. The two together make the double V.
    /// </summary>
    private int[] v2Patern = new int[] { 6, 4, 10, 2, 14 };
    /// <summary>
    /// Together with l1Patern this gives the cells that checkPremio counts as triangulo2.
    /// </summary>
    private int[] vPatern = new int[] { 0, 12, 4, 10, 8 };
    private int[] cruzPatern = new int[] { 6, 1, 4, 7, 10, 13, 8 };
    private int[] triPatern = new int[] { 6, 4, 10, 2, 5, 8, 11, 14 };
    private int[] quadPatern = new int[] { 3, 6, 9, 4, 10, 5, 8, 11 };
    /// <summary>
    /// Number of check calls since Reset, counting numbers that are not on the card. Thresholds of
    /// 30 switch the acumulado payout and the animation styles.
    /// </summary>
    private int conta;
    private bool isAcumulado;
    /// <summary>
    /// Phase toggle that makes doPiscada alternate between its two looks.
    /// </summary>
    private bool cvm;
    private bool fez1;
    private bool fez2;
    private bool fez3;
    private bool fezV;
    private bool fezV2;
    private bool fezCruz;
    private bool fezDuploV;
    private bool fezTriangulo;
    private bool fezTriangulo2;
    private bool fezQuadrado;
    private bool fezM;
    private bool fezW;
    private bool fezDupla;
    private bool fezMW;
    private bool fezDuploTriangulo;
    private bool fezPerimetro;
    private bool fezCheia;
    /// <summary>
    /// Set when the full card is one cell short. Completing the card does not clear it; only Reset
    /// does.
    /// </summary>
    private bool melada;
    /// <summary>
    /// Next position in fullPatern for simulacc. Reset leaves it unchanged.
    /// </summary>
    private int sIndex;
    
    private void Awake()
    {
        // Keeps the heart hidden from the first frame, before any Reset runs.
        coracao.SetActive(false);
    }
    
    /// <summary>
    /// Reports melada, which is true once the full card has been one cell short this round.
    /// </summary>
    public bool filar()
    {
        return this.melada;
    }
    
    public int Ganho()
    {
        return this.premio;
    }
    
    /// <summary>
    /// Latches rather than reflects the current value. With aposta 2 and extraPrice 4 it returns
    /// true and keeps returning true after extraPrice falls, until Reset.
    /// </summary>
    public bool temExtra()
    {
        if (this.extraPrice > this.aposta)
        {
            this.saiExtra = true;
        }
        return this.saiExtra;
    }
    
    /// <summary>
    /// Stores the flag as given: true makes checkPremio pay acumulado for a card filled within 30
    /// balls, and false turns that off.
    /// </summary>
    public void desativaAcumulado(bool bativa)
    {
        this.isAcumulado = bativa;
    }
    
    public void setAcumulado(int acu)
    {
        this.acumulado = acu;
    }
    
    private void setNormal(int n)
    {
        this.numBG[n].Play("normal", 0);
    }
    
    /// <summary>
    /// Checks ten of the audio sources; sndDW is not among them.
    /// </summary>
    public bool anySound()
    {
        return this.sndBaixo.isPlaying || this.sndMedio.isPlaying || this.sndBingo.isPlaying || this.sndAcumulado.isPlaying || this.sndPerimetro.isPlaying || this.sndDuploTriangulo.isPlaying || this.sndMW.isPlaying || this.sndLinhaDupla.isPlaying || this.sndM.isPlaying || this.sndW.isPlaying;
    }

    /// <summary>
    /// Clears the round: marks, fez flags, near-miss tracking, counters and visuals. aposta,
    /// acumulado, isAcumulado, the cell numbers and sIndex are kept. Unity also calls a method
    /// named Reset in the editor when the component is added or reset.
    /// </summary>
    public void Reset()
    {
        // InvokeRepeating does not replace an earlier repeat, so the running doPiscada repeat is
        // cancelled here. Without this, each Reset would add another 0.3 s blink.
        base.CancelInvoke("doPiscada");
        this.pagouAcumulado = false;
        this.coracao.SetActive(false);
        this.vm = new bool[15];
        this.extras = new int[] { 0, 0, 1, 1, 2, 2,  3,   3,   8,   16,  25,  50 };
        this.premioMelado = new bool[12];
        this.pbs = new int[] { -1, -1, -1, -1, -1, -1, 
                               -1, -1, -1, -1, -1, -1};
        this.curPatern = new bool[15];
        // The first 12 of these 15 indices also address the per-tier arrays, so miniPremio and
        // txtPremios need at least 12 entries.
        for (int i = 0; i < 15; i++)
        {
            this.setNormal(i);
            this.num[i].color = Color.black;
            this.txtPosP[i].text = string.Empty;
            if (i < 12)
            {
                this.miniPremio[i].reset();
                this.txtPremios[i].color = Color.white;
            }
        }
        this.conta = 0;
        this.premio = 0;
        this.saiExtra = false;
        this.fez1 = false;
        this.fez2 = false;
        this.fez3 = false;
        this.fezV = false;
        this.fezV2 = false;
        this.fezCruz = false;
        this.fezDuploV = false;
        this.fezTriangulo = false;
        this.fezQuadrado = false;
        this.fezTriangulo2 = false;
        this.fezM = false;
        this.fezW = false;
        this.fezDupla = false;
        this.fezMW = false;
        this.fezDuploTriangulo = false;
        this.fezPerimetro = false;
        this.fezCheia = false;
        this.melada = false;
        this.escondeLinhas();
        this.extraPrice = 0;
        this.txtPremio.text = string.Empty;
        // Restarts the blink that was cancelled above, with its first call immediate.
        base.InvokeRepeating("doPiscada", 0, 0.3f);
    }
    
    /// <summary>
    /// Restores only the look of cells and tier labels; marks and flags stay. vm is untouched, so
    /// flagged cells start blinking again on the next doPiscada tick.
    /// </summary>
    public void limpaCor()
    {
        for (int i = 0; i < 15; i++)
        {
            this.setNormal(i);
            this.num[i].color = Color.black;
            this.txtPosP[i].text = string.Empty;
            if (i < 12)
            {
                this.miniPremio[i].reset();
                this.txtPremios[i].color = Color.white;
            }
        }
    }
    
    private void escondeLinhas()
    {
        this.linha1.SetActive(false);
        this.linha2.SetActive(false);
        this.linha3.SetActive(false);
        this.perimetro.SetActive(false);
        this.duploTriangulo.SetActive(false);
        this.mw.SetActive(false);
        this.m.SetActive(false);
        this.w.SetActive(false);
        this.quadrado.SetActive(false);
        this.vduplo.SetActive(false);
        this.triangulo.SetActive(false);
        this.triangulo2.SetActive(false);
        this.cruz.SetActive(false);
        this.v1.SetActive(false);
        this.v2.SetActive(false);
    }
    
    /// <summary>
    /// Shows all three line overlays and resets every miniPremio, including the full-card one.
    /// </summary>
    private void showLinhasBingo()
    {
        this.linha1.SetActive(true);
        this.linha2.SetActive(true);
        this.linha3.SetActive(true);
        for (int i = 0; i < this.miniPremio.Length; i++)
        {
            this.miniPremio[i].reset();
        }
    }
    
    /// <summary>
    /// Counts marked cells over all 15. Unlike the other tiers, it claims a missing cell without
    /// any pbs lookup. It runs on every ball until the card is full, so the near-miss steps repeat
    /// on each ball. Example: with cell 4 the only one unmarked, k is 6 (cell 4 is the seventh
    /// entry of fullPatern), so pbs[11] becomes 6 and txtPosP[4] shows 1500 times aposta.
    /// </summary>
    public bool marcouCheia()
    {
        int num = 0;
        for (int i = 0; i < this.fullPatern.Length; i++)
        {
            if (this.curPatern[this.fullPatern[i]])
            {
                num++;
            }
        }
        if (num == this.fullPatern.Length - 1)
        {
            for (int k = 0; k < this.fullPatern.Length; k++)
            {
                if (!this.curPatern[this.fullPatern[k]])
                {
                    this.pbs[11] = k;
                    this.pisca(this.fullPatern[k], 11);
                    int num2 = this.premios[11] * this.aposta;
                    this.txtPosP[this.fullPatern[k]].text = num2.ToString();
                    break;
                }
            }
            this.premioMelado[11] = true;
            this.melada = true;
        }
        // Completion clears only the tier flag. melada stays true.
        if (this.fullPatern.Length == num)
        {
            this.premioMelado[11] = false;
        }
        return this.fullPatern.Length == num;
    }
    
    /// <summary>
    /// Same scheme as the other single-pattern tiers: count the marked cells of the pattern. If
    /// exactly one is missing, set premioMelado for the tier and locate the missing cell at pattern
    /// position k. Either flash that cell with the tier's prize or withdraw it, depending on pbs.
    /// The method returns true only when every cell of the pattern is marked.
    /// </summary>
    public bool marcouPerimetro()
    {
        int num = 0;
        for (int i = 0; i < this.perimetroPatern.Length; i++)
        {
            if (this.curPatern[this.perimetroPatern[i]])
            {
                num++;
            }
        }
        if (num == this.perimetroPatern.Length - 1)
        {
            this.premioMelado[10] = true;
            for (int k = 0; k < this.perimetroPatern.Length; k++)
            {
                if (!this.curPatern[this.perimetroPatern[k]])
                {
                    // Array.IndexOf gives the lowest tier slot holding k, or -1 when no slot does,
                    // and -1 never exceeds the tier. Example: if pbs[11] alone holds 3 and the
                    // perimeter is missing its position 3, IndexOf returns 11, which is greater
                    // than 10, so the cell is withdrawn.
                    if (System.Array.IndexOf<int>(this.pbs, k) > 10)
                    {
                        this.removepisca(this.perimetroPatern[k], 10);
                        return false;
                    }
                    // Recording k here lets later checks by lower tiers find this position at slot
                    // 10.
                    this.pbs[10] = k;
                    int num2 = this.premios[10] * this.aposta;
                    this.txtPosP[this.perimetroPatern[k]].text = num2.ToString();
                    this.pisca(this.perimetroPatern[k], 10);
                    break;
                }
            }
        }
        if (this.perimetroPatern.Length == num)
        {
            this.premioMelado[10] = false;
        }
        return this.perimetroPatern.Length == num;
    }
    
    /// <summary>
    /// Double-triangle tier 9, with the same near-miss scheme as marcouPerimetro.
    /// </summary>
    public bool marcoudTriangulo()
    {
        int num = 0;
        for (int i = 0; i < this.dTrianguloPatern.Length; i++)
        {
            if (this.curPatern[this.dTrianguloPatern[i]])
            {
                num++;
            }
        }
        if (num == this.dTrianguloPatern.Length - 1)
        {
            this.premioMelado[9] = true;
            for (int k = 0; k < this.dTrianguloPatern.Length; k++)
            {
                if (!this.curPatern[this.dTrianguloPatern[k]])
                {
                    if (System.Array.IndexOf<int>(this.pbs, k) > 9)
                    {
                        this.removepisca(this.dTrianguloPatern[k], 9);
                        return false;
                    }
                    this.pbs[9] = k;
                    int num2 = this.premios[9] * this.aposta;
                    this.txtPosP[this.dTrianguloPatern[k]].text = num2.ToString();
                    this.pisca(this.dTrianguloPatern[k], 9);
                    break;
                }
            }
        }
        if (this.dTrianguloPatern.Length == num)
        {
            this.premioMelado[9] = false;
        }
        return this.dTrianguloPatern.Length == num;
    }

    /// <summary>
    /// MW tier 8, with the same near-miss scheme.
    /// </summary>
    public bool marcouMW()
    {
        int num = 0;
        for (int i = 0; i < this.mwPatern.Length; i++)
        {
            if (this.curPatern[this.mwPatern[i]])
            {
                num++;
            }
        }
        if (num == this.mwPatern.Length - 1)
        {
            this.premioMelado[8] = true;
            for (int k = 0; k < this.mwPatern.Length; k++)
            {
                if (!this.curPatern[this.mwPatern[k]])
                {
                    if (System.Array.IndexOf<int>(this.pbs, k) > 8)
                    {
                        this.removepisca(this.mwPatern[k], 8);
                        return false;
                    }
                    this.pbs[8] = k;
                    int num2 = this.premios[8] * this.aposta;
                    this.txtPosP[this.mwPatern[k]].text = num2.ToString();
                    this.pisca(this.mwPatern[k], 8);
                    break;
                }
            }
        }
        if (this.mwPatern.Length == num)
        {
            this.premioMelado[8] = false;
        }
        return this.mwPatern.Length == num;
    }
    
    /// <summary>
    /// Shares tier 6, premioMelado[6] and pbs[6] with marcouM. checkPremio calls this after
    /// marcouM, so when both are one short W's position overwrites pbs[6], and completing either
    /// pattern clears the shared flag.
    /// </summary>
    public bool marcouW()
    {
        int num = 0;
        for (int i = 0; i < this.wPatern.Length; i++)
        {
            if (this.curPatern[this.wPatern[i]])
            {
                num++;
            }
        }
        if (num == this.wPatern.Length - 1)
        {
            this.premioMelado[6] = true;
            for (int k = 0; k < this.wPatern.Length; k++)
            {
                if (!this.curPatern[this.wPatern[k]])
                {
                    if (System.Array.IndexOf<int>(this.pbs, k) > 6)
                    {
                        this.removepisca(this.wPatern[k], 6);
                        return false;
                    }
                    this.pbs[6] = k;
                    int num2 = this.premios[6] * this.aposta;
                    this.txtPosP[this.wPatern[k]].text = num2.ToString();
                    this.pisca(this.wPatern[k], 6);
                    break;
                }
            }
        }
        if (this.wPatern.Length == num)
        {
            this.premioMelado[6] = false;
        }
        return this.wPatern.Length == num;
    }
    
    /// <summary>
    /// M tier 6, with the same near-miss scheme and the shared state described for marcouW.
    /// </summary>
    public bool marcouM()
    {
        int num = 0;
        for (int i = 0; i < this.mPatern.Length; i++)
        {
            if (this.curPatern[this.mPatern[i]])
            {
                num++;
            }
        }
        if (num == this.mPatern.Length - 1)
        {
            this.premioMelado[6] = true;
            for (int k = 0; k < this.mPatern.Length; k++)
            {
                if (!this.curPatern[this.mPatern[k]])
                {
                    if (System.Array.IndexOf<int>(this.pbs, k) > 6)
                    {
                        this.removepisca(this.mPatern[k], 6);
                        return false;
                    }
                    this.pbs[6] = k;
                    int num2 = this.premios[6] * this.aposta;
                    this.txtPosP[this.mPatern[k]].text = num2.ToString();
                    this.pisca(this.mPatern[k], 6);
                    break;
                }
            }
        }
        if (this.mPatern.Length == num)
        {
            this.premioMelado[6] = false;
        }
        return this.mPatern.Length == num;
    }
    
    /// <summary>
    /// Quadrado tier 5, with the same near-miss scheme.
    /// </summary>
    public bool marcouQuadrado()
    {
        int num = 0;
        for (int i = 0; i < this.quadPatern.Length; i++)
        {
            if (this.curPatern[this.quadPatern[i]])
            {
                num++;
            }
        }
        if (num == this.quadPatern.Length - 1)
        {
            this.premioMelado[5] = true;
            for (int k = 0; k < this.quadPatern.Length; k++)
            {
                if (!this.curPatern[this.quadPatern[k]])
                {
                    if (System.Array.IndexOf<int>(this.pbs, k) > 5)
                    {
                        this.removepisca(this.quadPatern[k], 5);
                        return false;
                    }
                    this.pbs[5] = k;
                    int num2 = this.premios[5] * this.aposta;
                    this.txtPosP[this.quadPatern[k]].text = num2.ToString();
                    this.pisca(this.quadPatern[k], 5);
                    break;
                }
            }
        }
        if (this.quadPatern.Length == num)
        {
            this.premioMelado[5] = false;
        }
        return this.quadPatern.Length == num;
    }
    
    /// <summary>
    /// Triangulo tier 3, with the same near-miss scheme.
    /// </summary>
    public bool marcouTriangulo()
    {
        int num = 0;
        for (int i = 0; i < this.triPatern.Length; i++)
        {
            if (this.curPatern[this.triPatern[i]])
            {
                num++;
            }
        }
        if (num == this.triPatern.Length - 1)
        {
            this.premioMelado[3] = true;
            for (int k = 0; k < this.triPatern.Length; k++)
            {
                if (!this.curPatern[this.triPatern[k]])
                {
                    if (System.Array.IndexOf<int>(this.pbs, k) > 3)
                    {
                        this.removepisca(this.triPatern[k], 3);
                        return false;
                    }
                    this.pbs[3] = k;
                    int num2 = this.premios[3] * this.aposta;
                    this.txtPosP[this.triPatern[k]].text = num2.ToString();
                    this.pisca(this.triPatern[k], 3);
                    break;
                }
            }
        }
        if (this.triPatern.Length == num)
        {
            this.premioMelado[3] = false;
        }
        return this.triPatern.Length == num;
    }
    
    public bool marcouCruz()
    {
        int num = 0;
        for (int i = 0; i < this.cruzPatern.Length; i++)
        {
            if (this.curPatern[this.cruzPatern[i]])
            {
                num++;
            }
        }
        if (num == this.cruzPatern.Length - 1)
        {
            this.premioMelado[2] = true;
            for (int k = 0; k < this.cruzPatern.Length; k++)
            {
                if (!this.curPatern[this.cruzPatern[k]])
                {
                    if (System.Array.IndexOf<int>(this.pbs, k) > 2)
                    {
                        this.removepisca(this.cruzPatern[k], 2);
                        return false;
                    }
                    this.pbs[2] = k;
                    int num2 = this.premios[2] * this.aposta;
                    this.txtPosP[this.cruzPatern[k]].text = num2.ToString();
                    this.pisca(this.cruzPatern[k], 2);
                    break;
                }
            }
        }
        if (this.cruzPatern.Length == num)
        {
            this.premioMelado[2] = false;
        }
        return this.cruzPatern.Length == num;
    }
    
    /// <summary>
    /// V2 tier 1, sharing pbs[1] with marcouV. It sets no premioMelado entry, and calculaExtra
    /// ignores tier 1 anyway.
    /// </summary>
    public bool marcouV2()
    {
        int num = 0;
        for (int i = 0; i < this.v2Patern.Length; i++)
        {
            if (this.curPatern[this.v2Patern[i]])
            {
                num++;
            }
        }
        if (num == this.v2Patern.Length - 1)
        {
            for (int k = 0; k < this.v2Patern.Length; k++)
            {
                if (!this.curPatern[this.v2Patern[k]])
                {
                    if (System.Array.IndexOf<int>(this.pbs, k) > 1)
                    {
                        this.removepisca(this.v2Patern[k], 1);
                        return false;
                    }
                    this.pbs[1] = k;
                    int num2 = this.premios[1] * this.aposta;
                    this.txtPosP[this.v2Patern[k]].text = num2.ToString();
                    this.pisca(this.v2Patern[k], 1);
                    break;
                }
            }
        }
        return this.v2Patern.Length == num;
    }
    
    /// <summary>
    /// checkPremio calls this up to three times per ball (for double V, V and triangulo2), and each
    /// call repeats the near-miss steps.
    /// </summary>
    public bool marcouV()
    {
        int num = 0;
        for (int i = 0; i < this.vPatern.Length; i++)
        {
            if (this.curPatern[this.vPatern[i]])
            {
                num++;
            }
        }
        if (num == this.vPatern.Length - 1)
        {
            for (int k = 0; k < this.vPatern.Length; k++)
            {
                if (!this.curPatern[this.vPatern[k]])
                {
                    if (System.Array.IndexOf<int>(this.pbs, k) > 1)
                    {
                        this.removepisca(this.vPatern[k], 1);
                        return false;
                    }
                    this.pbs[1] = k;
                    int num2 = this.premios[1] * this.aposta;
                    this.txtPosP[this.vPatern[k]].text = num2.ToString();
                    this.pisca(this.vPatern[k], 1);
                    break;
                }
            }
        }
        return this.vPatern.Length == num;
    }
    
    /// <summary>
    /// Sums the prizes shown on near-miss cells. Example: if two cells show 24 and 9, the result is
    /// 33. int.Parse throws on text that is not an integer.
    /// </summary>
    public int posPremio()
    {
        int num = 0;
        for (int i = 0; i < 15; i++)
        {
            if (!string.IsNullOrEmpty(this.txtPosP[i].text))
            {
                num += int.Parse(this.txtPosP[i].text);
            }
        }
        return num;
    }
    
    /// <summary>
    /// A near miss on this line is handled in one of three ways. If no double line has been paid
    /// and another line is already done, it is treated as a double-line chance (tier 7) with the
    /// pbs check. If a double line is already paid, the line would complete the card, so the cell
    /// shows the tier-11 prize. If no other line is done, it is a tier-0 chance.
    /// </summary>
    public bool marcouLinha1()
    {
        int num = 0;
        for (int i = 0; i < this.l1Patern.Length; i++)
        {
            if (this.curPatern[this.l1Patern[i]])
            {
                num++;
            }
        }
        if (num == this.l1Patern.Length - 1)
        {
            for (int k = 0; k < this.l1Patern.Length; k++)
            {
                if (!this.curPatern[this.l1Patern[k]])
                {
                    if ((!this.fezDupla && this.fez2) || (!this.fezDupla && this.fez3))
                    {
                        if (System.Array.IndexOf<int>(this.pbs, k) > 7)
                        {
                            this.removepisca(this.l1Patern[k], 7);
                            return false;
                        }
                        this.pbs[7] = k;
                        this.pisca(this.l1Patern[k], 7);
                        this.premioMelado[7] = true;
                        int num2 = this.premios[7] * this.aposta;
                        this.txtPosP[this.l1Patern[k]].text = num2.ToString();
                    }
                    else if (this.fezDupla)
                    {
                        this.premioMelado[11] = true;
                        this.pisca(this.l1Patern[k], 11);
                        int num3 = this.premios[11] * this.aposta;
                        this.txtPosP[this.l1Patern[k]].text = num3.ToString();
                    }
                    else if (System.Array.IndexOf<int>(this.pbs, k) <= 0)
                    {
                        this.pisca(this.l1Patern[k], 0);
                        int num4 = this.premios[0] * this.aposta;
                        this.txtPosP[this.l1Patern[k]].text = num4.ToString();
                    }
                    else
                    {
                        this.removepisca(this.l1Patern[k], 0);
                    }
                    break;
                }
            }
        }
        return this.l1Patern.Length == num;
    }
    
    public bool marcouLinha2()
    {
        int num = 0;
        for (int i = 0; i < this.l2Patern.Length; i++)
        {
            if (this.curPatern[this.l2Patern[i]])
            {
                num++;
            }
        }
        if (num == this.l2Patern.Length - 1)
        {
            for (int k = 0; k < this.l2Patern.Length; k++)
            {
                if (!this.curPatern[this.l2Patern[k]])
                {
                    if ((!this.fezDupla && this.fez1) || (!this.fezDupla && this.fez3))
                    {
                        if (System.Array.IndexOf<int>(this.pbs, k) > 7)
                        {
                            this.removepisca(this.l2Patern[k], 7);
                            return false;
                        }
                        this.pbs[7] = k;
                        this.premioMelado[7] = true;
                        this.pisca(this.l2Patern[k], 7);
                        int num2 = this.premios[7] * this.aposta;
                        this.txtPosP[this.l2Patern[k]].text = num2.ToString();
                    }
                    else if (this.fezDupla)
                    {
                        this.premioMelado[11] = true;
                        this.pisca(this.l2Patern[k], 11);
                        int num3 = this.premios[11] * this.aposta;
                        this.txtPosP[this.l2Patern[k]].text = num3.ToString();
                    }
                    else if (System.Array.IndexOf<int>(this.pbs, k) <= 0)
                    {
                        this.pisca(this.l2Patern[k], 0);
                        int num4 = this.premios[0] * this.aposta;
                        this.txtPosP[this.l2Patern[k]].text = num4.ToString();
                    }
                    else
                    {
                        this.removepisca(this.l2Patern[k], 0);
                    }
                    break;
                }
            }
        }
        return this.l2Patern.Length == num;
    }
    
    public bool marcouLinha3()
    {
        int num = 0;
        for (int i = 0; i < this.l3Patern.Length; i++)
        {
            if (this.curPatern[this.l3Patern[i]])
            {
                num++;
            }
        }
        if (num == this.l3Patern.Length - 1)
        {
            for (int k = 0; k < this.l3Patern.Length; k++)
            {
                if (!this.curPatern[this.l3Patern[k]])
                {
                    if ((!this.fezDupla && this.fez1) || (!this.fezDupla && this.fez2))
                    {
                        if (System.Array.IndexOf<int>(this.pbs, k) > 7)
                        {
                            return false;
                        }
                        this.pbs[7] = k;
                        this.premioMelado[7] = true;
                        this.pisca(this.l3Patern[k], 7);
                        int num2 = this.premios[7] * this.aposta;
                        this.txtPosP[this.l3Patern[k]].text = num2.ToString();
                    }
                    else if (this.fezDupla)
                    {
                        this.premioMelado[11] = true;
                        this.pisca(this.l3Patern[k], 11);
                        int num3 = this.premios[11] * this.aposta;
                        this.txtPosP[this.l3Patern[k]].text = num3.ToString();
                    }
                    else if (System.Array.IndexOf<int>(this.pbs, k) <= 0)
                    {
                        this.pisca(this.l3Patern[k], 0);
                        int num4 = this.premios[0] * this.aposta;
                        this.txtPosP[this.l3Patern[k]].text = num4.ToString();
                    }
                    else
                    {
                        this.removepisca(this.l3Patern[k], 0);
                    }
                    break;
                }
            }
        }
        return this.l3Patern.Length == num;
    }
    
    /// <summary>
    /// Plays the animator state named after the bet, so ap 5 plays "ca5". premio is rebuilt on each
    /// ball, so a change mid-round applies from the next checkPremio.
    /// </summary>
    public void setAposta(int ap)
    {
        this.cartelaAnim.Play("ca" + ap, 0);
        this.aposta = ap;
    }
    
    /// <summary>
    /// Setting vm makes doPiscada start blinking cell n on its next tick.
    /// </summary>
    private void pisca(int n, int p)
    {
        this.vm[n] = true;
        this.miniPremio[p].pisca(n);
    }

        private void removepisca(int n, int p)
    {
        this.miniPremio[p].remove(n);
    }
    
    /// <summary>
    /// After 30 balls a newly marked cell also runs the 0.8 s animaExtra flicker.
    /// </summary>
    private void marca(int n)
    {
        this.numBG[n].Play("preto", 0);
        if (this.conta > 30)
        {
            base.StartCoroutine(this.animaExtra(n));
        }
    }
    
    public bool piscaG()
    {
        return this.piscaGanho;
    }
    
    /// <summary>
    /// Five cycles of 0.3 s at scale 0.9 and 0.3 s at scale 1, so about 3 s with piscaGanho true.
    /// The flag is shared by overlapping runs, so the first run to finish clears it.
    /// </summary>
    private IEnumerator animaBloco(int[] bl)
    {
        this.piscaGanho = true;
        for (int j = 0; j < 5; j++)
        {
            for (int i = 0; i < bl.Length; i++)
            {
                this.pedras[bl[i]].transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = 0; i < bl.Length; i++)
            {
                this.pedras[bl[i]].transform.localScale = new Vector3(1f, 1f, 1f);
            }
            yield return new WaitForSeconds(0.3f);
        }
        this.piscaGanho = false;
        yield break;
    }
    
    /// <summary>
    /// Switches a won block over: cells go dark, vm stops their blinking, and txtPosP is emptied so
    /// posPremio no longer counts them. The tier label then turns red. Only tiers above 5 get the
    /// scale pulse afterwards.
    /// </summary>
    private IEnumerator ligaBloco(int[] bl, int p)
    {
        for (int i = 0; i < bl.Length; i++)
        {
            this.numBG[bl[i]].Play("preto", 0);
            this.vm[bl[i]] = false;
            this.num[bl[i]].color = Color.white;
            this.txtPosP[bl[i]].text = string.Empty;
        }
        this.miniPremio[p].desligaBloco(bl);
 
        this.txtPremios[p].color = Color.red;

        // The 0.9 s wait is longer than animaExtra's eight 0.1 s steps, so the pulse begins after
        // that flicker has ended.
        if (this.conta > 30)
        {
            yield return new WaitForSeconds(0.9f);
        }
        if (p > 5)
        {
            base.StartCoroutine(this.animaBloco(bl));
        }
        yield break;
    }

    /// <summary>
    /// Alternates the cell between its normal and dark looks four times, 0.1 s per step, then
    /// leaves it dark with white text.
    /// </summary>
    private IEnumerator animaExtra(int n)
    {
        for (int i = 0; i < 4; i++)
        {
            this.numBG[n].Play("normal", 0);
            this.num[n].color = Color.black;
            yield return new WaitForSeconds(0.1f);
            this.numBG[n].Play("preto", 0);
            this.num[n].color = Color.white;
            yield return new WaitForSeconds(0.1f);
        }
        this.numBG[n].Play("preto", 0);
        this.num[n].color = Color.white;
        yield break;
    }
    
    private void verm(int n)
    {
        this.numBG[n].Play("vm", 0);
    }
    
    private void piscap1(int n)
    {
        this.numBG[n].Play("piscap1", 0);
    }
    
    private void piscap2(int n)
    {
        this.numBG[n].Play("piscap2", 0);
    }
    
    private void piscavm(int n)
    {
        this.vm[n] = true;
    }
    
    /// <summary>
    /// Runs every 0.3 s and swaps phase on each call. Before 30 balls, flagged cells alternate
    /// between the piscap1 and piscap2 animations. From 30 balls on, they alternate between "vm"
    /// with white text and "normal" with black. At exactly 30 the second style already applies,
    /// although marca starts animaExtra only above 30.
    /// </summary>
    private void doPiscada()
    {
        if (!this.cvm)
        {
            for (int i = 0; i < 15; i++)
            {
                if (this.vm[i])
                {
                    if (this.conta < 30)
                    {
                        this.piscap1(i);
                    }
                    else
                    {
                        this.num[i].color = Color.white;
                        this.verm(i);
                    }
                }
            }
            this.cvm = true;
        }
        else
        {
            for (int i = 0; i < 15; i++)
            {
                if (this.vm[i])
                {
                    if (this.conta < 30)
                    {
                        this.piscap2(i);
                    }
                    else
                    {
                        this.num[i].color = Color.black;
                        this.setNormal(i);
                    }
                }
            }
            this.cvm = false;
        }
    }
    
    /// <summary>
    /// Starts the 0.3 s blink. Reset cancels it and starts it again.
    /// </summary>
    private void Start()
    {
        base.InvokeRepeating("doPiscada", 0, 0.3f);
    }
    
    /// <summary>
    /// Cell texts must be set before check runs, since matching compares strings. If two cells hold
    /// the same number, check marks only the lower index.
    /// </summary>
    public void setNum(int n, int numero)
    {
        this.num[n].text = numero.ToString();
    }
    
    public void simulacc()
    {
        string text = this.num[this.fullPatern[this.sIndex]].text;
        this.check(int.Parse(text));
        this.sIndex++;
    }
    
    /// <summary>
    /// Once the full card is done, every later call only hides the heart. Otherwise it marks the
    /// first matching cell, runs checkPremio for that ball, then refreshes the line blocks on
    /// miniPremio and the heart.
    /// </summary>
    public void check(int n)
    {
        if (this.fezCheia)
        {
            this.coracao.SetActive(false);
            return;
        }
        // An empty format string gives the default number formatting, so 7 matches a cell text of
        // "7" but not "07".
        string text = n.ToString(string.Empty);
        // Incremented before the search, so numbers missing from the card still count towards the
        // 30-ball thresholds.
        this.conta++;
        for (int i = 0; i < 15; i++)
        {
            if (this.num[i].text == text)
            {
                this.marca(i);
                this.curPatern[i] = true;
                this.num[i].color = Color.white;
                this.checkPremio();
                break;
            }
        }
        // Runs on every ball, marked or not. After a double line, the finished lines' tier-7
        // blocks and all tier-0 blocks are switched off. After a single line, only the tier-0
        // blocks are switched off.
        if (this.fezDupla)
        {
            if (this.fez1)
            {
                this.miniPremio[7].desligaBloco(this.l1Patern);
            }
            if (this.fez2)
            {
                this.miniPremio[7].desligaBloco(this.l2Patern);
            }
            if (this.fez3)
            {
                this.miniPremio[7].desligaBloco(this.l3Patern);
            }
            this.miniPremio[0].desligaBloco(this.l1Patern);
            this.miniPremio[0].desligaBloco(this.l2Patern);
            this.miniPremio[0].desligaBloco(this.l3Patern);
        }
        else if (this.fez1 || this.fez2 || this.fez3)
        {
            this.miniPremio[0].desligaBloco(this.l1Patern);
            this.miniPremio[0].desligaBloco(this.l2Patern);
            this.miniPremio[0].desligaBloco(this.l3Patern);
        }

        if (!this.melada)
        {
            return;
        }

        // Length - 1 leaves the last miniPremio alone, which is the full-card tier when there are
        // exactly 12 entries.
        for (int i = 0; i < this.miniPremio.Length - 1; i++)
        {
            this.miniPremio[i].reset();
        }
        this.coracao.SetActive(true);
    }
    
    /// <summary>
    /// premio and extraPrice are zeroed first and then rebuilt, so both hold totals for the round
    /// so far, not amounts for this ball alone.
    /// </summary>
    private void checkPremio()
    {
        this.extraPrice = 0;
        this.premio = 0;
        if (!this.fezCheia && this.marcouCheia())
        {
            this.coracao.SetActive(false);
            this.fezCheia = true;
            this.escondeLinhas();
            this.showLinhasBingo();

            // Example: a card filled on the 28th call with isAcumulado true pays acumulado; filled
            // on the 31st call it pays 1500 times aposta. This branch does not run calculaExtra,
            // so extraPrice stays 0.
            if (this.conta <= 30 && this.isAcumulado)
            {
                this.sndAcumulado.Play();
                this.premio = this.acumulado;
                this.pagouAcumulado = true;
            }
            else
            {
                this.sndBingo.Play();
                this.premio = this.premios[11] * this.aposta;
            }
            base.StartCoroutine(this.ligaBloco(this.fullPatern, 11));

            if (this.premio > 0)
            {
                this.txtPremio.text = this.premio.ToString();
            }
            else
            {
                this.txtPremio.text = string.Empty;
            }
        }
        else
        {
            // Perimeter and double triangle are checked on every ball. Once either is done, the
            // block below is skipped for the rest of the round, so lower patterns and their
            // near-miss flashes are no longer updated.
            if (!this.fezPerimetro && this.marcouPerimetro())
            {
                this.fezPerimetro = true;
                this.perimetro.SetActive(true);
                this.sndPerimetro.Play();
                base.StartCoroutine(this.ligaBloco(this.perimetroPatern, 10));
            }
            if (!this.fezDuploTriangulo && this.marcoudTriangulo())
            {
                this.fezDuploTriangulo = true;
                this.duploTriangulo.SetActive(true);
                this.sndDuploTriangulo.Play();
                base.StartCoroutine(this.ligaBloco(this.dTrianguloPatern, 9));
            }
            if (!this.fezPerimetro && !this.fezDuploTriangulo)
            {
                if (!this.fezMW && this.marcouMW())
                {
                    this.fezMW = true;
                    this.mw.SetActive(true);
                    this.sndMW.Play();
                    base.StartCoroutine(this.ligaBloco(this.mwPatern, 8));
                }
                // Needs two finished lines and no double line paid yet. Each marcouLinha call
                // repeats its near-miss steps. This test runs before the single-line tests, so on
                // the ball that finishes a second line, that line gets both the tier-7 and the
                // tier-0 ligaBloco.
                if ((!this.fezDupla && this.marcouLinha1() && this.marcouLinha2()) ||
                    (!this.fezDupla && this.marcouLinha1() && this.marcouLinha3()) ||
                    (!this.fezDupla && this.marcouLinha3() && this.marcouLinha2()))
                {
                    this.fezDupla = true;
                    this.sndLinhaDupla.Play();
                    // Rechecks each line to start the tier-7 block only for the lines that are
                    // complete.
                    if (this.marcouLinha1())
                    {
                        base.StartCoroutine(this.ligaBloco(this.l1Patern, 7));
                        this.linha1.SetActive(true);
                    }
                    if (this.marcouLinha2())
                    {
                        base.StartCoroutine(this.ligaBloco(this.l2Patern, 7));
                        this.linha2.SetActive(true);
                    }
                    if (this.marcouLinha3())
                    {
                        base.StartCoroutine(this.ligaBloco(this.l3Patern, 7));
                        this.linha3.SetActive(true);
                    }
                }
                if (!this.fezM && this.marcouM())
                {
                    this.fezM = true;
                    this.m.SetActive(true);
                    this.sndM.Play();
                    base.StartCoroutine(this.ligaBloco(this.mPatern, 6));
                }
                // Unlike M, W has no overlay of its own to show; only its sound and block run.
                if (!this.fezW && this.marcouW())
                {
                    this.fezW = true;
                    this.sndW.Play();
                    base.StartCoroutine(this.ligaBloco(this.wPatern, 6));
                }
                if (!this.fezQuadrado && this.marcouQuadrado())
                {
                    this.fezQuadrado = true;
                    this.quadrado.SetActive(true);
                    this.sndMedio.Play();
                    base.StartCoroutine(this.ligaBloco(this.quadPatern, 5));
                }
                // Needs both V patterns at once. The fezV and fezV2 tests later in this call can
                // still fire for the same ball.
                if (!this.fezDuploV && this.marcouV() && this.marcouV2())
                {
                    this.fezDuploV = true;
                    this.vduplo.SetActive(true);
                    this.sndMedio.Play();
                    base.StartCoroutine(this.ligaBloco(this.vPatern, 4));
                    base.StartCoroutine(this.ligaBloco(this.v2Patern, 4));
                }
                if (!this.fezTriangulo && this.marcouTriangulo())
                {
                    this.triangulo.SetActive(true);
                    this.fezTriangulo = true;
                    this.sndMedio.Play();
                    base.StartCoroutine(this.ligaBloco(this.triPatern, 3));
                }
                if (!this.fezCruz && this.marcouCruz())
                {
                    this.fezCruz = true;
                    this.cruz.SetActive(true);
                    this.sndBaixo.Play();
                    base.StartCoroutine(this.ligaBloco(this.cruzPatern, 2));
                }
                if (!this.fezV && this.marcouV())
                {
                    this.v1.SetActive(true);
                    this.fezV = true;
                    this.sndBaixo.Play();
                    base.StartCoroutine(this.ligaBloco(this.vPatern, 1));
                }
                if (!this.fezV2 && this.marcouV2())
                {
                    this.fezV2 = true;
                    this.v2.SetActive(true);
                    this.sndBaixo.Play();
                    base.StartCoroutine(this.ligaBloco(this.v2Patern, 1));
                }
                if (!this.fez1 && this.marcouLinha1())
                {
                    this.fez1 = true;
                    this.linha1.SetActive(true);
                    this.sndBaixo.Play();
                    base.StartCoroutine(this.ligaBloco(this.l1Patern, 0));
                }
                if (!this.fez2 && this.marcouLinha2())
                {
                    this.fez2 = true;
                    this.linha2.SetActive(true);
                    this.sndBaixo.Play();
                    base.StartCoroutine(this.ligaBloco(this.l2Patern, 0));
                }
                if (!this.fez3 && this.marcouLinha3())
                {
                    this.fez3 = true;
                    this.linha3.SetActive(true);
                    this.sndBaixo.Play();
                    base.StartCoroutine(this.ligaBloco(this.l3Patern, 0));
                }
                if (!this.fezTriangulo2 && this.marcouV() && this.marcouLinha1())
                {
                    this.fezTriangulo2 = true;
                    this.triangulo2.SetActive(true);
                    this.sndMedio.Play();
                }
            }
            this.calculaPremio();
        }
    }
    
    private void calculaPremio()
    {
        if (!this.fezCheia)
        {
            // The two top tiers overwrite premio instead of adding to it, and once either is done
            // the lower tiers below are not added.
            if (this.fezDuploTriangulo)
            {
                this.premio = this.premios[9] * this.aposta;
            }
            if (this.fezPerimetro)
            {
                this.premio = this.premios[10] * this.aposta;
            }
            if (this.fezPerimetro && this.fezDuploTriangulo)
            {
                this.premio = this.premios[10] * this.aposta + this.premios[9] * this.aposta;
            }
            if (!this.fezPerimetro && !this.fezDuploTriangulo)
            {
                if (this.fezMW)
                {
                    this.premio += this.premios[8] * this.aposta;
                }
                // M and W together still pay tier 6 once, and MW replaces both.
                if ((this.fezM && !this.fezMW) || (this.fezW && !this.fezMW))
                {
                    this.premio += this.premios[6] * this.aposta;
                }
                if (this.fezQuadrado)
                {
                    this.premio += this.premios[5] * this.aposta;
                }
                if (this.fezDuploV && !this.fezMW && !this.fezW && !this.fezM)
                {
                    this.premio += this.premios[4] * this.aposta;
                }
                // triangulo and triangulo2 together pay tier 3 once.
                if ((this.fezTriangulo && !this.fezMW) || (this.fezTriangulo2 && !this.fezMW))
                {
                    this.premio += this.premios[3] * this.aposta;
                }
                if (this.fezCruz)
                {
                    this.premio += this.premios[2] * this.aposta;
                }
                // At most one V payment, and none when double V or MW already covers the V cells.
                if (!this.fezDuploV && !this.fezMW)
                {
                    if ((this.fezV && !this.fezTriangulo2 && !this.fezM) || (this.fezV2 && !this.fezTriangulo && !this.fezW))
                    {
                        this.premio += this.premios[1] * this.aposta;
                    }
                }
                // A double line pays tier 7 in place of any single line. Otherwise a single line
                // pays 3 times aposta at most once, and only when it is not already inside a paid
                // cruz or triangle.
                if (this.fezDupla)
                {
                    this.premio += this.premios[7] * this.aposta;
                }
                else if ((!this.fezTriangulo2 && this.fez1) || (!this.fezCruz && this.fez2) || (!this.fezTriangulo && this.fez3))
                {
                    this.premio += this.premios[0] * this.aposta;
                }
            }
            if (this.premio > 0)
            {
                this.txtPremio.text = this.premio.ToString();
            }
            else
            {
                this.txtPremio.text = string.Empty;
            }
        }
        this.calculaExtra();
    }
    
    /// <summary>
    /// Example: with aposta 2 and cruz (extras 1) and quadrado (extras 2) both one cell short,
    /// extraPrice becomes 1 × 2 + 2 × 2 = 6.
    /// </summary>
    private void calculaExtra()
    {
        for (int i = 2; i < 12; i++)
        {
            if (this.premioMelado[i])
            {
                this.extraPrice += this.extras[i] * this.aposta;
            }
        }
    }
    
    /// <summary>
    /// Adds to whatever extraPrice holds, which checkPremio zeroes before each ball. The int cast
    /// truncates per tier: with aposta 3, a tier-2 near miss adds (int)(0.3f × 3) = 0.
    /// </summary>
    public void calculaAdicional()
    {
        for (int i = 2; i < 12; i++)
        {
            if (this.premioMelado[i])
            {
                // Each float factor is multiplied by aposta before the int cast, so the fractional
                // factors add their share of the bet. With aposta 2 and only
                // premioMelado[11] set, extraPrice grows by 3 * 2 = 6.
                this.extraPrice += (int)(this.adcional[i] * this.aposta);
            }
        }
    }
}
