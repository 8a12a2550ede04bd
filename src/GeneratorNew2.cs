/*
 * Draws the symbol grid and the list of winning lines for each spin of a five-reel, three-row
 * slot, and picks the results of the follow-up bonus rounds. Generate and NewGenerate fill tabela
 * one cell at a time with faixa, score it with calcula_premios, and redraw in a loop while a
 * jackpot flag or bonus counter fails the pool and balance checks held by Database. When an unlock
 * code or a full pool releases a jackpot, paga_premio writes the winning line instead. After the
 * loop, the grid is copied zero-based into slotVal for display. The bonus generators read the
 * nBonus and ctrb counters left by the last scoring, so a spin must be scored before any bonus
 * round is drawn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Unity component meant to exist once per scene: Awake destroys any extra copy, and other code
/// reaches the live one through GetInstance.
/// </summary>
public class GeneratorNew2 : MonoBehaviour
{
    /// <summary>
    /// Cached by GetInstance on first lookup and compared against this in Awake.
    /// </summary>
    private static GeneratorNew2 instance;
    /// <summary>
    /// Bet per line. Every payout in calcpre1 and calcpre3 is a multiple of it, and it scales the
    /// pool thresholds in the spin loops.
    /// </summary>
    public int aposta;
    /// <summary>
    /// Player credits passed into the spin. The caldeirão, roleta, dado and onça rules use it as
    /// part of their limits.
    /// </summary>
    public int creditos;
    public Database dbase;
    /// <summary>
    /// Random draw for the reel being filled, indexed by row 1 to 3. Index 0 is never written, and
    /// faixa turns the draw into a symbol.
    /// </summary>
    public int[] fech;
    /// <summary>
    /// Active payline count. It decides which lines calcula_premios scores and which rows
    /// paga_premio may choose, and calcpre1 checks it before raising a jackpot flag.
    /// </summary>
    public int linhas;
    public System.Random rand;
    /// <summary>
    /// Grid of 16 cells holding symbols 1 to 10. Cells 1 to 15 are the reels in order, three cells
    /// per reel, so reel r uses cells 3r+1 to 3r+3. Only randomizar writes cell 0.
    /// </summary>
    public int[] tabela;
    /// <summary>
    /// Credit total won by the last scoring pass. calcula_premios resets it and each winning line
    /// adds its bet multiple.
    /// </summary>
    public int nBonus;
    /// <summary>
    /// Counter for the bonus logged as morango. calcpre1 raises it for three or four symbol 5s, and
    /// calcpre3 raises it for three symbol 5s outside GameNovo.
    /// </summary>
    public int ctrba;
    /// <summary>
    /// Caldeirão counter, raised by symbol 10 lines. The caldeirão generators charge it against
    /// pool 6.
    /// </summary>
    public int ctrbb;
    /// <summary>
    /// Roleta counter, set by calcpre3 and charged by the roleta generators against pool 7.
    /// </summary>
    public int ctrbc;
    /// <summary>
    /// Onça counter. calcula_premios does not reset it; GenerateOnca zeroes it after use.
    /// </summary>
    public int ctrbo;   //são todos msm int 32
    /// <summary>
    /// Sinuca counter, set by calcpre3 for three symbol 2s in GameNovo and added into
    /// GenerateSinuca's base value.
    /// </summary>
    public int ctrbs;
    /// <summary>
    /// Dado counter, set by calcpre3 for three symbol 3s outside GameNovo and charged by the dado
    /// generators against pool 8.
    /// </summary>
    public int ctrbd;
    /// <summary>
    /// Scoring raises these when a jackpot combination lands at a qualifying bet and line count: 1
    /// for five 7s, 2 for four 7s, 3 for five 8s, 4 for five 9s.
    /// </summary>
    public bool saiuac1;
    public bool saiuac2;
    public bool saiuac3;
    public bool saiuac4;
    /// <summary>
    /// Winning lines of the current grid as (line, symbol) pairs. Each loop attempt rebuilds the
    /// list, and both values become zero-based once a spin is accepted.
    /// </summary>
    public List<Premio> premios;
    /// <summary>
    /// When set, an accepted spin that was not a jackpot release is replaced by the fixed grid in
    /// tabelaDebug and scored again.
    /// </summary>
    public bool debug;
    /// <summary>
    /// Must hold at least 16 entries laid out like tabela, because Array.Copy takes 16 of them.
    /// </summary>
    public int[] tabelaDebug;
    /// <summary>
    /// Set once a released jackpot has been paid. While it is true, neither unlock codes nor pool
    /// releases can fire again. Nothing in this class clears it.
    /// </summary>
    public bool bPagouAcumulado;
    /// <summary>
    /// Display grid indexed by [reel, row], holding symbols shifted to 0 to 9.
    /// </summary>
    public int[,] slotVal = new int[5, 3];
    /// <summary>
    /// Lucky number from 0 to 49, drawn once in Awake. A pool releases only on a spin whose own
    /// draw equals it: a 1 in 100 chance per spin in Generate and 1 in 50 in NewGenerate.
    /// </summary>
    public int nsorte;
    /// <summary>
    /// Line mode set from outside and kept apart from linhas. It selects which pools grow, which
    /// jackpots may be released and which jackpot flags force a redraw.
    /// </summary>
    public int gameLines;
    public double porcetagenAtual;
    public int porcent;
    /// <summary>
    /// Scene name stored by Generate. It selects the reel bands in Generate and the 3-cell paytable
    /// in calcpre3.
    /// </summary>
    public string nomeDaCena;

    /// <summary>
    /// Looks the component up in the scene only while the cached reference is null, then returns
    /// the cache.
    /// </summary>
    public static GeneratorNew2 GetInstance()
    {
        if (instance == null)
            instance = FindObjectOfType<GeneratorNew2>();
        return instance;
    }

    public void Awake()
    {
        // A second copy in the scene finds that the cached instance is another object. It destroys
        // its GameObject and returns before it can create its own Random or Database.
        if (GetInstance() != this)
        {
            Destroy(base.gameObject);
            return;
        }
        // The Random is created here and shared by every draw in the class.
        rand = new System.Random();
        dbase = new Database();
        tabela = new int[16];
        fech = new int[4];
        // Range 0 to 49, which matches NewGenerate's per-spin draw.
        nsorte = rand.Next(50);
        // Seeds the grid with symbols 1 to 10 so it holds valid values before the first spin.
        for (int index = 0; index < 16; ++index)
            tabela[index] = rand.Next(10) + 1;
    }

    /// <summary>
    /// Runs one spin. The parameters are the bet per line, the line count, the credits and the
    /// scene name. The results are left in tabela, slotVal and premios.
    /// </summary>
    public void Generate(int paramInt1, int paramInt2, int credito, string nomeDoJogo)
    {
        this.nomeDaCena = nomeDoJogo;
        this.aposta = paramInt1;
        this.linhas = paramInt2;
        this.creditos = credito;
        // Range 0 to 99, but nsorte is at most 49, so the pool release below can only fire when
        // this draw lands in the lower half.
        int sorteio = this.rand.Next(100);
        // Decides which reel band set is used. When it is true, it also lets spins with bonus
        // counters through the final acceptance check.
        bool reduzDificuldade = this.dbase.downDificult(0);
        bool acumuladoLiberado = false;
        // incrementa 25% do valor da aposta ao slot 4  quando joga nas 30 linhas
        if (gameLines == 30) {
            // Pool 4 grows only in 30-line mode. For example, aposta 4 adds 1.0 per spin.
            this.dbase.IncSlot(4, 0.25f * this.aposta);
        }
        // Each pass redraws and rescores the whole grid. The loop exits only through a jackpot
        // release or an accepted spin.
        while (true)
        {
            this.premios = new List<Premio>();
            // Unlock codes come from Database. Each code releases one jackpot at most, because
            // bPagouAcumulado is set as it pays.
            if (this.dbase.GetDestrava() > 0 && !this.bPagouAcumulado)
            {
                // Code 4 forces five symbol 7s, whatever the line mode.
                if (this.dbase.GetDestrava() == 4)
                {
                    Debug.Log("Acum. 5 aboboras Liberado!");
                    this.paga_premio(7, 5);
                    this.bPagouAcumulado = true;
                    // The forced grid is scored so that nBonus and premios reflect the jackpot
                    // line before the loop exits.
                    this.calcula_premios();
                    acumuladoLiberado = true;
                    break;
                }
                // Code 2 forces four symbol 7s and needs 25 or more lines.
                if (this.dbase.GetDestrava() == 2 && this.gameLines >= 25 && !this.bPagouAcumulado)
                {
                    Debug.Log("Acum. 4 aboboras Liberado!");
                    this.paga_premio(7, 4);
                    this.bPagouAcumulado = true;
                    this.calcula_premios();
                    acumuladoLiberado = true;
                    break;
                }
                // Code 3 forces five symbol 8s and needs 25 or more lines.
                if (this.dbase.GetDestrava() == 3 && this.gameLines >= 25 && !this.bPagouAcumulado)
                {
                    Debug.Log("Acum. 5 capetas Liberado!");
                    this.paga_premio(8, 5);
                    this.bPagouAcumulado = true;
                    this.calcula_premios();
                    acumuladoLiberado = true;
                    break;
                }
                // Code 1 forces five symbol 9s and needs exactly 30 lines.
                if (this.dbase.GetDestrava() == 1 && this.gameLines == 30 && !this.bPagouAcumulado)
                {
                    Debug.Log("Acum. 5 magicos Liberado!");
                    this.paga_premio(9, 5);
                    this.bPagouAcumulado = true;
                    this.calcula_premios();
                    acumuladoLiberado = true;
                    break;
                }
            }
            // Pool release, with or without an unlock code. Example: aposta 2 and
            // GetAcumulado(3) of 3 give a threshold of 2500 * 2 + 300 = 5300.
            if (this.dbase.GetIncSlot(4) >= 2500 * this.aposta + this.dbase.GetAcumulado(3) * 100.0 && !this.bPagouAcumulado && sorteio == this.nsorte && this.gameLines == 30)
            {
                // Pays five symbol 9s and empties pool 4 so it must refill before another release.
                this.paga_premio(9, 5);
                this.dbase.SetIncSlot(4, 0.0f);
                this.bPagouAcumulado = true;
                this.calcula_premios();
                acumuladoLiberado = true;
                break;
            }
            // Normal band set. Each reel fills rows 1 to 3 from its own draw range and thresholds.
            // The fourth argument to faixa is the reel offset 0, 3, 6, 9 or 12, so each reel
            // writes its own three cells.
            if (!reduzDificuldade)
            {
                // Reel 0: draws 0 to 83. With these thresholds symbol 7 covers 2 of the 84 values,
                // symbol 10 covers 6 and symbol 4 covers 26.
                for (int posicao = 1; posicao < 4; ++posicao)
                {
                    this.fech[posicao] = this.rand.Next(84);
                    this.faixa(posicao, 0, 2, 8, 13, 21, 33, 52, 78, 80, 82, 85);
                }
                for (int posicao = 1; posicao < 4; ++posicao)
                {
                    this.fech[posicao] = this.rand.Next(85);
                    this.faixa(posicao, 3, 3, 9, 14, 22, 34, 53, 79, 81, 83, 86);
                }
                // The middle reel draws from 0 to 85 and uses thresholds one higher, which
                // slightly widens the top bands.
                for (int posicao = 1; posicao < 4; ++posicao)
                {
                    this.fech[posicao] = this.rand.Next(86);
                    this.faixa(posicao, 6, 4, 10, 15, 23, 35, 54, 80, 82, 84, 87);
                }
                for (int posicao = 1; posicao < 4; ++posicao)
                {
                    this.fech[posicao] = this.rand.Next(85);
                    this.faixa(posicao, 9, 3, 9, 14, 22, 34, 53, 79, 81, 83, 86);
                }
                for (int posicao = 1; posicao < 4; ++posicao)
                {
                    this.fech[posicao] = this.rand.Next(84);
                    this.faixa(posicao, 12, 2, 8, 13, 21, 33, 52, 78, 80, 82, 85);
                }
            }
            else
            {
                for (int posicao = 1; posicao < 4; ++posicao)
                {
                    this.fech[posicao] = this.rand.Next(84);
                    if (nomeDoJogo == "GameNovo")
                    {
                        // Example for GameNovo: draws 18 to 28 give symbol 2 and 29 to 41 give
                        // symbol 3. The other variant ends symbol 2 at 24.
                        this.faixa(posicao, 0, 2, 9, 18, 29, 42, 57, 74, 77, 80, 85);
                    }
                    else
                    {
                        this.faixa(posicao, 0, 2, 9, 18, 25, 42, 57, 74, 77, 80, 85);
                    }
                }
                for (int posicao = 1; posicao < 4; ++posicao)
                {
                    this.fech[posicao] = this.rand.Next(85);
                    if (nomeDoJogo == "GameNovo")
                    {
                        this.faixa(posicao, 3, 3, 10, 19, 30, 43, 58, 75, 78, 81, 86);
                    }
                    else
                    {
                        this.faixa(posicao, 3, 3, 10, 19, 26, 43, 58, 75, 78, 81, 86);
                    }
                }
                for (int posicao = 1; posicao < 4; ++posicao)
                {
                    this.fech[posicao] = this.rand.Next(86);
                    if (nomeDoJogo == "GameNovo")
                    {
                        this.faixa(posicao, 6, 4, 11, 20, 31, 44, 59, 76, 79, 82, 87);
                    }
                    else
                    {
                        this.faixa(posicao, 6, 4, 11, 20, 27, 44, 59, 76, 79, 82, 87);
                    }
                }
                for (int posicao = 1; posicao < 4; ++posicao)
                {
                    this.fech[posicao] = this.rand.Next(85);
                    if (nomeDoJogo == "GameNovo")
                    {
                        this.faixa(posicao, 9, 3, 10, 19, 30, 43, 58, 75, 78, 80, 86);
                    }
                    else
                    {
                        this.faixa(posicao, 9, 3, 10, 19, 26, 43, 58, 75, 78, 80, 86);
                    }
                }
                for (int posicao = 1; posicao < 4; ++posicao)
                {
                    this.fech[posicao] = this.rand.Next(84);
                    if (nomeDoJogo == "GameNovo")
                    {
                        this.faixa(posicao, 12, 2, 9, 18, 29, 42, 57, 74, 77, 80, 85);
                    }
                    else
                    {
                        this.faixa(posicao, 12, 2, 9, 18, 25, 42, 57, 74, 77, 80, 85);                     
                    }
                }
            }
            // Scoring sets the jackpot flags that the checks below inspect.
            this.calcula_premios();
            // A spin that naturally lands a jackpot is redrawn. At 30 lines all four flags count,
            // at 25 lines the first three count, and otherwise only the two symbol 7 flags count.
            if (gameLines == 30)
            {
                if (saiuac1 || saiuac2 || saiuac3 || saiuac4)
                {
                    if (saiuac1)
                    {
                        Debug.Log("Acumulado 5 aboboras evitado");
                    }
                    else if (saiuac2)
                    {
                         Debug.Log("Acumulado 4 aboboras evitado");
                    }
                    else if (saiuac3)
                    {
                        Debug.Log("Acumulado 5 capetas evitado");
                    }
                    else if (saiuac4)
                    {
                        Debug.Log("Acumulado 5 magicos evitado");
                    }
                    // Skips the bonus check and starts a new attempt with a fresh grid.
                    continue;
                }
            }
            else if (gameLines == 25)
            {
                if (saiuac1 || saiuac2 || saiuac3)
                {
                    if (saiuac1)
                    {
                        Debug.Log("Acumulado 5 aboboras evitado");
                    }
                    else if (saiuac2)
                    {
                        Debug.Log("Acumulado 4 aboboras evitado");
                    }
                    else if (saiuac3)
                    {
                        Debug.Log("Acumulado 5 capetas evitado");
                    }
                    continue;
                }
            }
            else
            {
                if (saiuac1 || saiuac2)
                {
                    if (saiuac1)
                    {
                        Debug.Log("Acumulado 5 aboboras evitado");
                    }
                    else if (saiuac2)
                    {
                        Debug.Log("Acumulado 4 aboboras evitado");
                    }
                    continue;
                }
            }
            // Redraws when the win exceeds the total bet and Database reports a negative Sobra for
            // it. Example: aposta 2 at 20 lines stakes 40, so a win of 50 with negative Sobra is
            // redrawn, while a win of 40 passes on to the next check.
            if (this.dbase.Sobra(this.nBonus) < 0 && this.nBonus > this.aposta * this.linhas) 
            {
                Debug.Log("Bonus: " + this.nBonus + " evitado!");
            }
            else
            {
                // Accepts the spin in reduced-difficulty mode, or when no bonus counter is
                // positive. Otherwise the spin is redrawn.
                if (reduzDificuldade || ctrba <= 0 && ctrbb <= 0 && ctrbc <= 0 && ctrbd <= 0 && ctrbs <= 0 && ctrbo <= 0)
                {
                    Debug.Log("TIPO DE PAGAMENTO");
                    break;
                }
                // Only the first positive counter, in this order, is logged. The redraw happens
                // whichever counter caused it.
                if (ctrba > 0)
                {
                    Debug.Log("Bonus morango: x" + ctrba + " evitado!");
                }
                else if (ctrbb > 0)
                {
                    Debug.Log("Deu Caldeirao: x" + ctrbb + " evitado!");
                }
                else if (ctrbc > 0)
                {
                    Debug.Log("Bonus roleta: x" + ctrbc + " evitado!");
                }
                else if (ctrbd > 0)
                {
                    Debug.Log("Bonus dado: x" + ctrbd + " evitado!");
                }
                else if (ctrbs > 0)
                {
                    Debug.Log("Bonus Sinuca: x" + ctrbs + " evitado!");
                }
                else if (ctrbo > 0)
                {
                    Debug.Log("Bonus Onça: x" + ctrbo + " evitado!");
                }
            }
        }
        // The debug grid replaces only ordinary spins, so a forced jackpot grid is kept.
        if (!acumuladoLiberado && this.debug)
        {
            Array.Copy(this.tabelaDebug, 0, this.tabela, 0, 16);
            this.premios = new List<Premio>();
            this.calcula_premios();
        }
        // Maps cell 3r+row+1 to slotVal[r, row] and shifts symbols 1 to 10 down to 0 to 9.
        // Example: cell 8 is reel 2, row 1.
        this.slotVal[0, 0] = this.tabela[1] - 1;
        this.slotVal[0, 1] = this.tabela[2] - 1;
        this.slotVal[0, 2] = this.tabela[3] - 1;
        this.slotVal[1, 0] = this.tabela[4] - 1;
        this.slotVal[1, 1] = this.tabela[5] - 1;
        this.slotVal[1, 2] = this.tabela[6] - 1;
        this.slotVal[2, 0] = this.tabela[7] - 1;
        this.slotVal[2, 1] = this.tabela[8] - 1;
        this.slotVal[2, 2] = this.tabela[9] - 1;
        this.slotVal[3, 0] = this.tabela[10] - 1;
        this.slotVal[3, 1] = this.tabela[11] - 1;
        this.slotVal[3, 2] = this.tabela[12] - 1;
        this.slotVal[4, 0] = this.tabela[13] - 1;
        this.slotVal[4, 1] = this.tabela[14] - 1;
        this.slotVal[4, 2] = this.tabela[15] - 1;
        // Makes both line numbers and symbols zero-based. Scoring the grid again would rebuild the
        // list in one-based form.
        for (int index = 0; index < this.premios.Count; ++index)
        {
            this.premios[index].linha = this.premios[index].linha - 1;
            this.premios[index].valor = this.premios[index].valor - 1;
        }
    }

    /// <summary>
    /// Variant spin without a scene argument. It uses the stored nomeDaCena and gates bonuses with
    /// pool counters and the machine balance instead of a difficulty flag.
    /// </summary>
    public void NewGenerate(int paramInt1, int paramInt2, int credito)
    {
        this.aposta = paramInt1;
        this.linhas = paramInt2;
        this.creditos = credito;
        // Range 0 to 49, the same as nsorte, so each pool release check has a 1 in 50 chance per
        // spin once its threshold is met.
        int sorteio = this.rand.Next(50);
        int saldo = this.dbase.getSaldo();
        // The slot mode sets the balance above which bonuses must be covered by their pools: modes
        // 1 to 4 give 80, 70, 60 and 50, and any other mode gives 70.
        int modoSlot = dbase.GetModoSlot();
        // Clamps negative pools to zero before this spin adds to them. Bonus charges elsewhere can
        // push a pool below zero.
        confere_incrementos();


        int dificuldade;
        if(modoSlot == 1)
        {
            dificuldade = 80;
        }
        else if (modoSlot == 2)
        {
            dificuldade = 70;
        }
        else if (modoSlot == 3)
        {
            dificuldade = 60;
        }
        else if (modoSlot == 4)
        {
            dificuldade = 50;
        } 
        else 
        {
            dificuldade = 70;
        }
        bool acumuladoLiberado = false;
        // incrementa 25% do valor da aposta aos slots  quando joga nas determinadas linhas 
        if (gameLines == 20)
        {
            this.dbase.IncSlot(3, 0.25f * this.aposta);
        } else if (gameLines == 25)
        {
            this.dbase.IncSlot(1, 0.25f * this.aposta);
            this.dbase.IncSlot(2, 0.25f * this.aposta);
            this.dbase.IncSlot(3, 0.25f * this.aposta);

        }else if (gameLines == 30)
        {
            this.dbase.IncSlot(1, 0.25f * this.aposta);
            this.dbase.IncSlot(2, 0.25f * this.aposta);
            this.dbase.IncSlot(3, 0.25f * this.aposta);
            this.dbase.IncSlot(4, 0.25f * this.aposta);

        }
        // quando linha for maior ou igual a 20 incrementa 1 ao slot 5
        if (this.linhas >= 20)
        {
            // Pool 5 counts spins played at 20 or more lines. The morango bonus below must be
            // covered by it.
            this.dbase.IncSlot(5, 1F);
        }
        //manter os 1 para incrementar os bonus independete da regra de incremento.
        this.dbase.IncSlot(6, 1F);
        this.dbase.IncSlot(7, 1F);
        this.dbase.IncSlot(8, 1F);
        this.dbase.IncSlot(9, 1F);
        // The loop works like Generate's: unlock codes first, then pool releases, then a normal
        // draw with rejection.
        while (true)
        {
            this.premios = new List<Premio>();
            if (this.dbase.GetDestrava() > 0 && !this.bPagouAcumulado)
            {
                if (this.dbase.GetDestrava() == 4)
                {
                    Debug.Log("Acum. 5 aboboras Liberado!");
                    this.paga_premio(7, 5);
                    this.bPagouAcumulado = true;
                    this.calcula_premios();
                    acumuladoLiberado = true;
                    break;
                }
                if (this.dbase.GetDestrava() == 2 && this.gameLines >= 25 && !this.bPagouAcumulado)
                {
                    Debug.Log("Acum. 4 aboboras Liberado!");
                    this.paga_premio(7, 4);
                    this.bPagouAcumulado = true;
                    this.calcula_premios();
                    acumuladoLiberado = true;
                    break;
                }
                if (this.dbase.GetDestrava() == 3 && this.gameLines >= 25 && !this.bPagouAcumulado && this.gameLines >= 25)
                {
                    Debug.Log("Acum. 5 capetas Liberado!");
                    this.paga_premio(8, 5);
                    this.bPagouAcumulado = true;
                    this.calcula_premios();
                    acumuladoLiberado = true;
                    break;
                }
                if (this.dbase.GetDestrava() == 1 && this.gameLines == 30 && !this.bPagouAcumulado && this.gameLines == 30)
                {
                    Debug.Log("Acum. 5 magicos Liberado!");
                    this.paga_premio(9, 5);
                    this.bPagouAcumulado = true;
                    this.calcula_premios();
                    acumuladoLiberado = true;
                    break;
                }
            }
            // Pool 1 releases four symbol 7s at 25 or more lines once it reaches 2500 times the
            // bet plus 100 times GetAcumulado(0). Example: aposta 1 and GetAcumulado(0) of 2 give
            // 2700.
            if (this.dbase.GetIncSlot(1) >= 2500 * this.aposta + this.dbase.GetAcumulado(0) * 100.0 && !this.bPagouAcumulado && sorteio == this.nsorte && this.gameLines >= 25)
            {
                this.paga_premio(7, 4);
                // The pool is emptied even if the forced line did not raise the flag.
                // bPagouAcumulado is set only when scoring raised saiuac2, which needs aposta of
                // at least 2 and linhas of at least 20.
                this.dbase.SetIncSlot(1, 0.0f);
                this.calcula_premios();
                if (this.saiuac2)
                    this.bPagouAcumulado = true;
                acumuladoLiberado = true;
                break;
            }
            // Pool 2 releases five symbol 8s under the same kind of threshold.
            if (this.dbase.GetIncSlot(2) >= 2500 * this.aposta + this.dbase.GetAcumulado(1) * 100.0 && !this.bPagouAcumulado && sorteio == this.nsorte && this.gameLines >= 25)
            {
                this.paga_premio(8, 5);
                this.dbase.SetIncSlot(2, 0.0f);
                this.calcula_premios();
                if (this.saiuac3)
                    this.bPagouAcumulado = true;
                acumuladoLiberado = true;
                break;
            }
            // Pool 3 needs 12000 times the bet plus 100 times GetAcumulado(2) and has no line-mode
            // condition. Example: aposta 1 and GetAcumulado(2) of 5 give 12500.
            if (this.dbase.GetIncSlot(3) >= 12000 * this.aposta + this.dbase.GetAcumulado(2) * 100.0 && !this.bPagouAcumulado && sorteio == this.nsorte)
            {
                this.paga_premio(7, 5);
                this.dbase.SetIncSlot(3, 0.0f);
                this.calcula_premios();
                if (this.saiuac1)
                    this.bPagouAcumulado = true;
                acumuladoLiberado = true;
                break;
            }
            // Pool 4 releases five symbol 9s and only in 30-line mode.
            if (this.dbase.GetIncSlot(4) >= 2500 * this.aposta + this.dbase.GetAcumulado(3) * 100.0 && !this.bPagouAcumulado && sorteio == this.nsorte && this.gameLines == 30)
            {
                this.paga_premio(9, 5);
                this.dbase.SetIncSlot(4, 0.0f);
                this.calcula_premios();
                if (this.saiuac4)
                    this.bPagouAcumulado = true;
                acumuladoLiberado = true;
                break;
            }
            // Always uses the GameNovo reduced-difficulty bands, whatever the scene.
            for (int posicao = 1; posicao < 4; ++posicao)
            {
                this.fech[posicao] = this.rand.Next(84);
                this.faixa(posicao, 0, 2, 9, 18, 29, 42, 57, 74, 77, 80, 85);
            }
            for (int posicao = 1; posicao < 4; ++posicao)
            {
                this.fech[posicao] = this.rand.Next(85);
                this.faixa(posicao, 3, 3, 10, 19, 30, 43, 58, 75, 78, 81, 86);
            }
            for (int posicao = 1; posicao < 4; ++posicao)
            {
                this.fech[posicao] = this.rand.Next(86);
                this.faixa(posicao, 6, 4, 11, 20, 31, 44, 59, 76, 79, 82, 87);
            }
            for (int posicao = 1; posicao < 4; ++posicao)
            {
                this.fech[posicao] = this.rand.Next(85);
                this.faixa(posicao, 9, 3, 10, 19, 30, 43, 58, 75, 78, 80, 86);
            }
            for (int posicao = 1; posicao < 4; ++posicao)
            {
                this.fech[posicao] = this.rand.Next(84);
                this.faixa(posicao, 12, 2, 9, 18, 29, 42, 57, 74, 77, 80, 85);
            }
            this.calcula_premios();

            if (gameLines == 30)
            {
                if (saiuac1 || saiuac2 || saiuac3 || saiuac4)
                {
                    if (saiuac1)
                    {
                        Debug.Log("Acumulado 5 aboboras evitado");
                    }
                    else if (saiuac2)
                    {
                        Debug.Log("Acumulado 4 aboboras evitado");
                    }
                    else if (saiuac3)
                    {
                        Debug.Log("Acumulado 5 capetas evitado");
                    }
                    else if (saiuac4)
                    {
                        Debug.Log("Acumulado 5 magicos evitado");
                    }
                    continue;
                }
            }
            else if (gameLines == 25)
            {
                if (saiuac1 || saiuac2 || saiuac3)
                {
                    if (saiuac1)
                    {
                        Debug.Log("Acumulado 5 aboboras evitado");
                    }
                    else if (saiuac2)
                    {
                        Debug.Log("Acumulado 4 aboboras evitado");
                    }
                    else if (saiuac3)
                    {
                        Debug.Log("Acumulado 5 capetas evitado");
                    }
                    continue;
                }
            }
            else
            {
                if (saiuac1 || saiuac2)
                {
                    if (saiuac1)
                    {
                        Debug.Log("Acumulado 5 aboboras evitado");
                    }
                    else if (saiuac2)
                    {
                        Debug.Log("Acumulado 4 aboboras evitado");
                    }
                    continue;
                }
            }
            // A large win with negative Sobra gets no branch here, so the loop runs again.
            if (this.dbase.Sobra(this.nBonus) >= 0 || this.nBonus <= this.aposta * this.linhas)
            {
                // Above the mode's balance, a spin carrying a morango, caldeirão, roleta or dado
                // bonus is accepted only if each positive counter is covered by its pool. At or
                // below that balance every spin reaching this point is accepted. Sinuca and onça
                // counters are not checked.
                if (saldo > dificuldade && (ctrba > 0 || ctrbb > 0 || ctrbc > 0 || ctrbd > 0))
                {
                    // Coverage rules: pool 5 at least 380 times ctrba, pool 6 at least 200 times
                    // ctrbb, pool 7 at least 15 times nBonus, pool 8 at least 6 times nBonus.
                    // Example: ctrba 2 needs pool 5 at 760 or more.
                    if ((ctrba <= 0 || dbase.GetIncSlot(5) >= 380 * ctrba) && (ctrbb <= 0 || dbase.GetIncSlot(6) >= 200 * ctrbb) && (ctrbc <= 0 || dbase.GetIncSlot(7) >= nBonus * 15) && (ctrbd <= 0 || dbase.GetIncSlot(8) >= nBonus * 6))
                        break;
                }
                else
                    break;
            }
        }
        if (!acumuladoLiberado && this.debug)
        {
            Array.Copy(this.tabelaDebug, 0, this.tabela, 0, 16);
            this.premios = new List<Premio>();
            this.calcula_premios();
        }
        this.slotVal[0, 0] = this.tabela[1] - 1;
        this.slotVal[0, 1] = this.tabela[2] - 1;
        this.slotVal[0, 2] = this.tabela[3] - 1;
        this.slotVal[1, 0] = this.tabela[4] - 1;
        this.slotVal[1, 1] = this.tabela[5] - 1;
        this.slotVal[1, 2] = this.tabela[6] - 1;
        this.slotVal[2, 0] = this.tabela[7] - 1;
        this.slotVal[2, 1] = this.tabela[8] - 1;
        this.slotVal[2, 2] = this.tabela[9] - 1;
        this.slotVal[3, 0] = this.tabela[10] - 1;
        this.slotVal[3, 1] = this.tabela[11] - 1;
        this.slotVal[3, 2] = this.tabela[12] - 1;
        this.slotVal[4, 0] = this.tabela[13] - 1;
        this.slotVal[4, 1] = this.tabela[14] - 1;
        this.slotVal[4, 2] = this.tabela[15] - 1;
        for (int index = 0; index < this.premios.Count; ++index)
        {
            this.premios[index].linha = this.premios[index].linha - 1;
            this.premios[index].valor = this.premios[index].valor - 1;
        }
    }

    /// <summary>
    /// Caldeirão result from 0 to 4. paramInt1 equal to 1 selects the smaller multiplier set; any
    /// other value selects the larger one.
    /// </summary>
    public int GenerateCaldeiraoAntigo(int paramInt1)
    {
        // Base amount for every level test: the caldeirão counter plus the last spin's win.
        int valorBase = this.ctrbb + this.nBonus;
        // A fresh Database is created for each call, replacing the shared one.
        this.dbase = new Database();
        int resultado;
        // Mode 1 picks the highest level whose amount passes any one of three checks: positive
        // Sobra, credits plus the amount below GetDificulBonus, or porcentagemAtual below dificul.
        if (this.dbase.GetMatematicaSlot() == 1)
        {
            int sorteio = this.rand.Next(120);
            if (paramInt1 == 1)
            {
                // Small set: levels 4 to 1 use 200, 150, 100 and 75 times the base. If none
                // passes, the result is 0.
                if (this.dbase.Sobra(200 * valorBase) > 0 || this.creditos + 200 * valorBase < this.dbase.GetDificulBonus() || dbase.porcentagemAtual(200 * valorBase) < dbase.dificul())
                    resultado = 4;
                else if (this.dbase.Sobra(150 * valorBase) > 0 || this.creditos + 150 * valorBase < this.dbase.GetDificulBonus() || dbase.porcentagemAtual(150 * valorBase) < dbase.dificul())
                    resultado = 3;
                else if (this.dbase.Sobra(100 * valorBase) > 0 || this.creditos + 100 * valorBase < this.dbase.GetDificulBonus() || dbase.porcentagemAtual(100 * valorBase) < dbase.dificul())
                    resultado = 2;
                else if (this.dbase.Sobra(75 * valorBase) > 0 || this.creditos + 75 * valorBase < this.dbase.GetDificulBonus() || dbase.porcentagemAtual(75 * valorBase) < dbase.dificul())
                    resultado = 1;
                else
                    resultado = 0;
            }
            else if (this.dbase.Sobra(1000 * valorBase) > 0 || this.creditos + 1000 * valorBase < this.dbase.GetDificulBonus() || dbase.porcentagemAtual(1000 * valorBase) < dbase.dificul())
                resultado = 4;
            else if (this.dbase.Sobra(500 * valorBase) > 0 || this.creditos + 500 * valorBase < this.dbase.GetDificulBonus() || dbase.porcentagemAtual(500 * valorBase) < dbase.dificul())
                resultado = 3;
            else if (this.dbase.Sobra(250 * valorBase) > 0 || this.creditos + 250 * valorBase < this.dbase.GetDificulBonus() || dbase.porcentagemAtual(250 * valorBase) < dbase.dificul())
                resultado = 2;
            else if (this.dbase.Sobra(200 * valorBase) > 0 || this.creditos + 200 * valorBase < this.dbase.GetDificulBonus() || dbase.porcentagemAtual(200 * valorBase) < dbase.dificul())
                resultado = 1;
            else
                resultado = 0;
            Debug.Log("Cald I: " + resultado);
            // A level-4 pick is kept with a 6 in 10 chance. Otherwise it drops to a uniform value
            // from 0 to 3.
            if (resultado == 4)
                resultado = this.rand.Next(10) < 6 ? 4 : this.rand.Next(resultado);
            Debug.Log("Cald F: " + resultado);
        }
        else
        {
            // In other modes the level comes from a fixed table, and its cost times ctrbb is taken
            // out of pool 6.
            int custo;
            if (paramInt1 == 1)
            {
                // Small set: 25 percent level 4 at no cost, 15 percent level 3, and 20 percent
                // each for levels 2, 1 and 0. Example: a draw of 30 gives level 3 with cost 150.
                int sorteio = this.rand.Next(100);
                if (sorteio < 25)
                {
                    resultado = 4;
                    custo = 0;
                }
                else if (sorteio < 40)
                {
                    resultado = 3;
                    custo = 150;
                }
                else if (sorteio < 60)
                {
                    resultado = 2;
                    custo = 100;
                }
                else if (sorteio < 80)
                {
                    resultado = 1;
                    custo = 75;
                }
                else
                {
                    resultado = 0;
                    custo = 50;
                }
            }
            else
            {
                // Large set: 5 percent level 4, 10 percent level 3, 25 percent level 2, 35 percent
                // level 1 and 25 percent level 0.
                int sorteio = this.rand.Next(100);
                if (sorteio < 5)
                {
                    resultado = 4;
                    custo = 1000;
                }
                else if (sorteio < 15)
                {
                    resultado = 3;
                    custo = 500;
                }
                else if (sorteio < 40)
                {
                    resultado = 2;
                    custo = 250;
                }
                else if (sorteio < 75)
                {
                    resultado = 1;
                    custo = 200;
                }
                else
                {
                    resultado = 0;
                    custo = 150;
                }
            }
            // The pool is read as a float, truncated to an int and reduced by the cost. Example:
            // cost 150 and ctrbb 2 take 300 off pool 6, and it may go negative until
            // confere_incrementos clamps it.
            int incremento = (int)this.dbase.GetIncSlot(6);
            int desconto = custo * this.ctrbb;
            this.dbase.SetIncSlot(6, incremento - desconto);
        }
        return resultado;
    }

    /// <summary>
    /// Caldeirão variant that only produces a level in mode 1. In any other mode it returns 0
    /// without touching the pools.
    /// </summary>
    public int GenerateCaldeirao1234(int paramInt1)
    {
        int valorBase = this.ctrbb + this.nBonus;
        this.dbase = new Database();
        int resultado = 0;
        if (this.dbase.GetMatematicaSlot() == 1)
        {
            // Draw from 0 to 119 that gates the higher levels in addition to the Sobra checks.
            int sorteio = this.rand.Next(120);
            if (paramInt1 == 1)
            {
                // Small set: level 4 needs positive Sobra for 200 times the base and a draw below
                // 90. Levels 3 and 2 need draws below 100 and 110. Level 1 needs only positive
                // Sobra for 75 times the base.
                if (this.dbase.Sobra(200 * valorBase) > 0 && sorteio < 90)
                    resultado = 4;
                else if (this.dbase.Sobra(150 * valorBase) > 0 && sorteio < 100)
                    resultado = 3;
                else if (this.dbase.Sobra(100 * valorBase) > 0 && sorteio < 110)
                    resultado = 2;
                else
                    resultado = this.dbase.Sobra(75 * valorBase) <= 0 ? 0 : 1;
            }
            else if (this.dbase.Sobra(1000 * valorBase) > 5 && sorteio < 20)
                resultado = 4;
            else if (this.dbase.Sobra(500 * valorBase) > 3 && sorteio < 30)
                resultado = 3;
            else if (this.dbase.Sobra(250 * valorBase) > 50)
                resultado = 2;
            else
                resultado = this.dbase.Sobra(200 * valorBase) <= 0 ? 0 : 1;
            Debug.Log("Cald I: " + resultado);
            // A level-4 pick survives only 3 times in 10. Otherwise it drops to a value from 0 to
            // 3.
            if (resultado == 4)
                resultado = this.rand.Next(10) < 3 ? 4 : this.rand.Next(resultado);
            Debug.Log("Cald F: " + resultado);
        }
        return resultado;
    }

    /// <summary>
    /// Caldeirão variant whose mode 1 uses only positive Sobra at each level. Its other-mode table
    /// and pool-6 charge match GenerateCaldeiraoAntigo.
    /// </summary>
    public int GenerateCaldeirao(int paramInt1)
    {
        int valorBase = this.ctrbb + this.nBonus;
        this.dbase = new Database();
        int resultado;
        if (this.dbase.GetMatematicaSlot() == 1)
        {
            if (paramInt1 == 1)
            {
                if (this.dbase.Sobra(200 * valorBase) > 0)
                    resultado = 4;
                else if (this.dbase.Sobra(150 * valorBase) > 0)
                    resultado = 3;
                else if (this.dbase.Sobra(100 * valorBase) > 0)
                    resultado = 2;
                else if (this.dbase.Sobra(75 * valorBase) > 0)
                    resultado = 1;
                else
                    resultado = 0;
            }
            else if (this.dbase.Sobra(1000 * valorBase) > 0)
                resultado = 4;
            else if (this.dbase.Sobra(500 * valorBase) > 0)
                resultado = 3;
            else if (this.dbase.Sobra(250 * valorBase) > 0)
                resultado = 2;
            else if (this.dbase.Sobra(200 * valorBase) > 0)
                resultado = 1;
            else
                resultado = 0;
            Debug.Log("Cald I: " + resultado);
            // A level-4 pick is kept with a 6 in 10 chance. Otherwise it drops to a uniform value
            // from 0 to 3.
            if (resultado == 4)
                resultado = this.rand.Next(10) < 6 ? 4 : this.rand.Next(resultado);
            Debug.Log("Cald F: " + resultado);
        }
        else
        {
            int custo;
            if (paramInt1 == 1)
            {
                int sorteio = this.rand.Next(100);
                if (sorteio < 25)
                {
                    resultado = 4;
                    custo = 0;
                }
                else if (sorteio < 40)
                {
                    resultado = 3;
                    custo = 150;
                }
                else if (sorteio < 60)
                {
                    resultado = 2;
                    custo = 100;
                }
                else if (sorteio < 80)
                {
                    resultado = 1;
                    custo = 75;
                }
                else
                {
                    resultado = 0;
                    custo = 50;
                }
            }
            else
            {
                int sorteio = this.rand.Next(100);
                if (sorteio < 5)
                {
                    resultado = 4;
                    custo = 1000;
                }
                else if (sorteio < 15)
                {
                    resultado = 3;
                    custo = 500;
                }
                else if (sorteio < 40)
                {
                    resultado = 2;
                    custo = 250;
                }
                else if (sorteio < 75)
                {
                    resultado = 1;
                    custo = 200;
                }
                else
                {
                    resultado = 0;
                    custo = 150;
                }
            }
            int incremento = (int)this.dbase.GetIncSlot(6);
            int desconto = custo * this.ctrbb;
            this.dbase.SetIncSlot(6, incremento - desconto);
        }
        return resultado;
    }

    /// <summary>
    /// Sinuca prize in credits. The aposta parameter shadows the field, and the base amount is
    /// added to each tested stake, not multiplied.
    /// </summary>
    public int GenerateSinuca(int paramInt1, int aposta)
    {
        int valorBase = this.ctrbs + this.nBonus;
        this.dbase = new Database();
        int resultado;
        // Tries 600, 500 and 400 times the bet in turn. Bets above 4 still get only 100 when a
        // test passes.
        if (this.dbase.Sobra(600 * aposta + valorBase) > 0)
            resultado = aposta <= 4 ? 600 : 100;
        else if (this.dbase.Sobra(500 * aposta + valorBase) > 0)
            resultado = aposta <= 4 ? 500 : 100;
        else if (this.dbase.Sobra(400 * aposta + valorBase) > 0)
            resultado = aposta <= 4 ? 400 : 100;
        else
            resultado = aposta < 4 ? this.rand.Next(100, 350) : 100;
        return resultado;
    }

    /// <summary>
    /// Onça prize in credits, scaled by how many multiples of the base amount Database can cover.
    /// </summary>
    public int GenerateOnca(int paramInt1, int aposta)
    {
        this.dbase = new Database();
        // The base sums the last win, the credits and the onça counter.
        int valorBase = this.nBonus + this.creditos + this.ctrbo;
        int multiplicador = 0;
        // Counts up from 0 and stops at the first multiplier where Sobra drops below 1, or at 10.
        while (multiplicador < 10 && this.dbase.Sobra(valorBase * multiplicador) >= 1)
            ++multiplicador;
        // One less than the count reached. If even multiplier 0 fails, this is negative and falls
        // into the lowest band.
        int ganhoMaximo = this.nBonus * (multiplicador - 1);
        int resultado;
        // Maps the ceiling to a random prize band. Example: nBonus 600 and a count of 5 give 2400,
        // so the prize is drawn from 1000 to 1999.
        if (ganhoMaximo >= 5000)
            resultado = this.rand.Next(3000, 5000);
        else if (ganhoMaximo >= 4000)
            resultado = this.rand.Next(2000, 4000);
        else if (ganhoMaximo >= 3000)
            resultado = this.rand.Next(1500, 3000);
        else if (ganhoMaximo >= 2000)
            resultado = this.rand.Next(1000, 2000);
        else if (ganhoMaximo >= 1000)
            resultado = this.rand.Next(100, 1000);
        else if (ganhoMaximo >= 500)
            resultado = this.rand.Next(100, 500);
        else
            resultado = this.rand.Next(100, 400);
        if (resultado < 100)
            resultado = this.rand.Next(100, 1000);
        // Clears the counter so it does not carry into later bonus rounds.
        this.ctrbo = 0;
        return resultado;
    }

    /// <summary>
    /// Retention amount: nBonus times the first multiplier from 0 to 29 whose Sobra falls below 5,
    /// or times 30 if none does. Example: nBonus 10 with the first failure at 3 returns 30.
    /// </summary>
    public int GeraRetenção()
    {
        int bonus = this.nBonus;
        int multiplicador = 0;
        for (; multiplicador < 30; ++multiplicador)
        {
            if (this.dbase.Sobra(this.nBonus * multiplicador) < 5)
                break;
        }
        Debug.Log("VALOR nBOnus: " + this.nBonus);
        Debug.Log("VALOR GANHO: " + this.nBonus * multiplicador);
        return this.nBonus * multiplicador;
    }

    /// <summary>
    /// Stores six independent draws from 1 to 89 as the sena numbers, so a number can repeat. Each
    /// iteration also sets the flag that allows a sena.
    /// </summary>
    public void GeraSena()
    {
        this.dbase = new Database();
        for (int indice = 0; indice < 6; ++indice)
        {
            int numero = this.rand.Next(1, 90);
            this.dbase.SetNumerosSena(numero, indice);
            this.dbase.SetPodeGerarSena(1);
        }
    }

    /// <summary>
    /// True only when the Database unlock code is 8.
    /// </summary>
    public bool GeraBomba()
    {
        bool resultado = false;
        if (this.dbase.GetDestrava() == 8)
            resultado = true;
        return resultado;
    }

    /// <summary>
    /// Draws one sena ball from 1 to 89. It may be shifted so it misses the stored numbers,
    /// depending on how many stored numbers already match GetNumAcerto and on unlock code 7.
    /// </summary>
    public int GenerateSena(int paramInt1)
    {
        int numero = 0;
        // Range 0 to 99. A draw below 30 returns the ball unchanged on the paths that allow it.
        int sorteio = this.rand.Next(100);
        numero = this.rand.Next(1, 90);
        int acertos = 0;
        int erros = 0;
        int ultimoErro = 0;
        int numEntrada = this.dbase.GetEntrada();
        int numSaida = this.dbase.GetSaida();
        int numCaixaSena = this.dbase.GetCaixaSena();
        int saldoSena = this.dbase.GetSaldoSena();
        int saldoMaquina = numEntrada - numSaida;
        int travaAcumSena = this.dbase.GetTravaAcumSena();
        saldoMaquina = 500; 
        saldoSena = 1000; //acumulado sena
        numCaixaSena = 500;

        Debug.Log("Saldo maquina: " + saldoMaquina.ToString());
        Debug.Log("Caixa sena: " + numCaixaSena.ToString());
        Debug.Log("Saldo Sena: " + saldoSena.ToString());
        // Compares each of the six stored numbers with the matching hit value and records how many
        // differ.
        for (int index = 0; index < 6; ++index)
        {
            if (this.dbase.GetNumerosSena(index) == this.dbase.GetNumAcerto(index))
                ++acertos;
            else
            {
                ++erros;
                ultimoErro = index;
            }
        }
        // Five or six matches means this ball could complete the sena. Only unlock code 7 then
        // allows the unchanged ball, with a 30 percent chance.
        if (erros < 2)
        {
            if (this.dbase.GetDestrava() == 7)
            {
                Debug.Log("ACUMULADO SENA DESTRAVADO " + numero.ToString());
                if (sorteio < 30)
                    return numero;
                // Steps the ball past stored numbers in index order. Example: stored 10 then 11
                // with a ball of 10 gives 11 and then 12.
                for (int index = 0; index < 6; ++index)
                {
                    if (this.dbase.GetNumerosSena(index) == numero)
                        ++numero;
                }
                Debug.Log("EVITANDO ACERTO DOS NUMEROS DA SENA: " + numero.ToString());
                return numero;
            }
            // Without code 7, a ball close to completing the sena is always shifted.
            for (int index = 0; index < 6; ++index)
            {
                if (this.dbase.GetNumerosSena(index) == numero)
                    ++numero;
            }
            Debug.Log("ACUMULADO SENA TRAVADO ");
            return numero;
        }
        // With two or more misses, the ball is kept 30 percent of the time and shifted otherwise.
        if (sorteio < 30)
            return numero;
        for (int index = 0; index < 6; ++index)
        {
            if (this.dbase.GetNumerosSena(index) == numero)
                ++numero;
        }
        Debug.Log("EVITANDO ACERTO DOS NUMEROS DA SENA: " + numero.ToString());
        Debug.Log("ACUMULADO SENA TRAVADO ");
        return numero;
    }

    /// <summary>
    /// Roleta result from 0 to 22. Mode 1 caps it by the largest affordable multiple of the base;
    /// other modes draw freely and charge pool 7.
    /// </summary>
    public int GenerateRoleta01()
    {
        int valorBase = this.ctrbc + this.nBonus;
        this.dbase = new Database();
        int resultado;
        if (this.dbase.GetMatematicaSlot() == 1)
        {
            int limite = 0;
            // Stops at the first multiplier that fails any check: negative Sobra, credits plus
            // nBonus times the multiplier plus ctrbc above GetDificulBonus, or porcentagemAtual
            // above dificul. The count reaches 23 at most.
            for (; limite < 23; ++limite)
            {
                if (this.dbase.Sobra(valorBase * limite) < 0 || this.creditos + nBonus * limite + ctrbc > this.dbase.GetDificulBonus() || dbase.porcentagemAtual(valorBase * limite) > dbase.dificul())
                    break;
            }
            Debug.Log("Roleta I: " + limite);
            // Uniform from 0 to one less than the count. When the count is 0, Random.Next(0)
            // returns 0.
            resultado = this.rand.Next(limite);
            Debug.Log("Roleta F: " + resultado);
        }
        else
        {
            // Draws 0 to 14 and subtracts the result times ctrbc from pool 7. Example: result 5
            // with ctrbc 70 removes 350.
            resultado = this.rand.Next(15);
            int incremento = (int)this.dbase.GetIncSlot(7);
            int desconto = resultado * this.ctrbc;
            this.dbase.SetIncSlot(7, incremento - desconto);
        }
        return resultado;
    }

    /// <summary>
    /// Roleta variant whose mode 1 counts multiples using only the Sobra check.
    /// </summary>
    public int GenerateRoleta()
    {
        int valorBase = this.ctrbc + this.nBonus;
        this.dbase = new Database();
        int resultado;
        if (this.dbase.GetMatematicaSlot() == 1)
        {
            int limite = 0;
            for (; limite < 23; ++limite)
            {
                if (this.dbase.Sobra(valorBase * limite) < 0)
                    break;
            }
            Debug.Log("Roleta I: " + limite);
            resultado = this.rand.Next(limite);
            Debug.Log("Roleta F: " + resultado);
        }
        else
        {
            resultado = this.rand.Next(15);
            int incremento = (int)this.dbase.GetIncSlot(7);
            int desconto = resultado * this.ctrbc;
            this.dbase.SetIncSlot(7, incremento - desconto);
        }
        return resultado;
    }

    /// <summary>
    /// Dado result from 0 to 5. In mode 1 a nonzero result needs all five multiples of the base to
    /// pass the same checks as GenerateRoleta01.
    /// </summary>
    public int GenerateDado01()
    {
        int resultado = 0;
        int valorBase = this.ctrbd + this.nBonus;
        this.dbase = new Database();
        if (this.dbase.GetMatematicaSlot() == 1)
        {
            int limite = 0;
            for (; limite < 5; ++limite)
            {
                if (this.dbase.Sobra(valorBase * limite) < 0 || this.creditos + nBonus * limite + ctrbd > this.dbase.GetDificulBonus() || dbase.porcentagemAtual(valorBase * limite) > dbase.dificul())
                    break;
            }
            Debug.Log("Dado I: " + limite);
            // If any multiple fails, the result stays 0. If all pass, a 6 in 25 chance gives 5,
            // and otherwise the result is a uniform 0 to 4.
            if (limite == 5)
                resultado = this.rand.Next(25) < 6 ? 5 : this.rand.Next(limite);
            Debug.Log("Dado F: " + resultado);
        }
        else
        {
            // Draw from 0 to 119: 25 values give 5, 15 give 4, and 20 each give 3, 2, 1 and 0.
            int sorteio = this.rand.Next(120);
            if (sorteio < 25)
                resultado = 5;
            else if (sorteio < 40)
                resultado = 4;
            else if (sorteio < 60)
                resultado = 3;
            else if (sorteio < 80)
                resultado = 2;
            else if (sorteio < 100)
                resultado = 1;
            else
                resultado = 0;
            int incremento = (int)this.dbase.GetIncSlot(8);
            // Charges one more than the result, so a result of 0 still costs ctrbd. Example:
            // result 3 with ctrbd 50 removes 200 from pool 8.
            int desconto = (resultado + 1) * this.ctrbd;
            this.dbase.SetIncSlot(8, incremento - desconto);
        }
        return resultado;
    }

    /// <summary>
    /// Dado variant whose mode 1 uses only Sobra and keeps a full roll at 5 with a 6 in 10 chance.
    /// </summary>
    public int GenerateDado()
    {
        int resultado = 0;
        int valorBase = this.ctrbd + this.nBonus;
        this.dbase = new Database();
        if (this.dbase.GetMatematicaSlot() == 1)
        {
            int limite = 0;
            for (; limite < 5; ++limite)
            {
                if (this.dbase.Sobra(valorBase * limite) < 0)
                    break;
            }
            Debug.Log("Dado I: " + limite);
            if (limite == 5)
                resultado = this.rand.Next(10) < 6 ? 5 : this.rand.Next(limite);
            Debug.Log("Dado F: " + resultado);
        }
        else
        {
            int sorteio = this.rand.Next(120);
            if (sorteio < 25)
                resultado = 5;
            else if (sorteio < 40)
                resultado = 4;
            else if (sorteio < 60)
                resultado = 3;
            else if (sorteio < 80)
                resultado = 2;
            else if (sorteio < 100)
                resultado = 1;
            else
                resultado = 0;
            int incremento = (int)this.dbase.GetIncSlot(8);
            int desconto = (resultado + 1) * this.ctrbd;
            this.dbase.SetIncSlot(8, incremento - desconto);
        }
        return resultado;
    }

    /// <summary>
    /// Clamps pools 1 to 9 at zero. The bonus charges subtract without a floor.
    /// </summary>
    public void confere_incrementos()
    {
        for (int index = 1; index < 10; ++index)
        {
            if (this.dbase.GetIncSlot(index) < 0.0f)
                this.dbase.SetIncSlot(index, 0.0f);
        }
    }

    public void calcula_premios()
    {
        // ctrbo is left out of the reset; GenerateOnca clears it.
        this.nBonus = 0;
        this.ctrba = 0;
        this.ctrbb = 0;
        this.ctrbc = 0;
        this.ctrbd = 0;
        this.ctrbs = 0;
        this.saiuac1 = false;
        this.saiuac2 = false;
        this.saiuac3 = false;
        this.saiuac4 = false;
        this.calcpre1(1, 2, 5, 8, 11, 14);
        if (this.linhas > 1)
        {
            this.calcpre1(2, 1, 4, 7, 10, 13);
            this.calcpre1(3, 3, 6, 9, 12, 15);
            this.calcpre1(4, 1, 5, 9, 11, 13);
            this.calcpre1(5, 3, 5, 7, 11, 15);
        }
        if (this.linhas > 5)
        {
            this.calcpre1(6, 1, 4, 8, 12, 15);
            this.calcpre1(7, 3, 6, 8, 10, 13);
            this.calcpre1(8, 2, 6, 9, 12, 14);
            this.calcpre1(9, 2, 4, 7, 10, 14);
        }
        if (this.linhas > 9)
        {
            this.calcpre1(10, 2, 4, 8, 12, 14);
            this.calcpre1(11, 2, 6, 8, 10, 14);
            this.calcpre1(12, 3, 5, 7, 10, 13);
            this.calcpre1(13, 1, 5, 9, 12, 15);
            this.calcpre1(14, 1, 4, 7, 11, 15);
            this.calcpre1(15, 3, 6, 9, 11, 13);
        }
        if (this.linhas > 15)
        {
            this.calcpre1(16, 1, 4, 7, 10, 14);
            this.calcpre1(17, 3, 6, 9, 12, 14);
            this.calcpre1(18, 2, 4, 7, 10, 13);
            this.calcpre1(19, 2, 6, 9, 12, 15);
            this.calcpre1(20, 3, 5, 8, 11, 13);
        }
        if (this.linhas > 20)
        {
            this.calcpre3(21, 1, 2, 3);
            this.calcpre3(22, 4, 5, 6);
            this.calcpre3(23, 7, 8, 9);
            this.calcpre3(24, 10, 11, 12);
            this.calcpre3(25, 13, 14, 15);
        }
        if (this.linhas <= 25)
            return;
        this.calcpre1(26, 1, 5, 8, 12, 14);
        this.calcpre1(27, 2, 5, 9, 11, 14);
        this.calcpre1(28, 2, 5, 7, 11, 14);
        this.calcpre1(29, 2, 4, 8, 11, 14);
        this.calcpre1(30, 1, 5, 8, 11, 15);
    }

    public int Porcent(double valor)
    {
        int num = 0;
        if (valor <= 50.0)
            num = 0;
        else if (valor <= 30.0)
            num = 1;
        else if (valor <= 20.0)
            num = 2;
        return num;
    }

    /// <summary>
    /// Scores one 5-cell payline. Symbols are tested in order 1 to 10 and, within a symbol, from
    /// the best tier down. The first match adds its win, so each line yields one Premio at most.
    /// iLin is the line number and the other arguments are its cells, reel by reel.
    /// </summary>
    public void calcpre1(
      int iLin,
      int iPar2,
      int iPar3,
      int iPar4,
      int iPar5,
      int iPar6)
    {
        // Five symbol 1s pay 200 times the bet.
        if (this.tabela[iPar2] == 1 && this.tabela[iPar3] == 1 && (this.tabela[iPar4] == 1 && this.tabela[iPar5] == 1) && this.tabela[iPar6] == 1)
        {
            this.nBonus += this.aposta * 200;
            this.premios.Add(new Premio(iLin, 1));
        }
        else if (this.tabela[iPar2] == 1 && this.tabela[iPar3] == 1 && (this.tabela[iPar4] == 1 && this.tabela[iPar5] == 1) || this.tabela[iPar2] == 1 && this.tabela[iPar3] == 1 && (this.tabela[iPar4] == 1 && this.tabela[iPar6] == 1) || (this.tabela[iPar2] == 1 && this.tabela[iPar3] == 1 && (this.tabela[iPar5] == 1 && this.tabela[iPar6] == 1) || this.tabela[iPar2] == 1 && this.tabela[iPar4] == 1 && (this.tabela[iPar5] == 1 && this.tabela[iPar6] == 1)) || (this.tabela[iPar3] == 1 && this.tabela[iPar4] == 1 && (this.tabela[iPar5] == 1 && this.tabela[iPar6] == 1) || (this.tabela[iPar2] == 1 && this.tabela[iPar3] == 1 && (this.tabela[iPar4] == 1 && this.tabela[iPar5] == 1) || this.tabela[iPar2] == 1 && this.tabela[iPar3] == 1 && (this.tabela[iPar4] == 1 && this.tabela[iPar6] == 1)) || (this.tabela[iPar2] == 1 && this.tabela[iPar3] == 1 && (this.tabela[iPar5] == 1 && this.tabela[iPar6] == 1) || this.tabela[iPar2] == 1 && this.tabela[iPar4] == 1 && (this.tabela[iPar5] == 1 && this.tabela[iPar6] == 1))) || this.tabela[iPar3] == 1 && this.tabela[iPar4] == 1 && (this.tabela[iPar5] == 1 && this.tabela[iPar6] == 1))
        {
            this.nBonus += this.aposta * 50;
            this.premios.Add(new Premio(iLin, 1));
        }
        else if (this.tabela[iPar2] == 1 && this.tabela[iPar3] == 1 && this.tabela[iPar4] == 1 || this.tabela[iPar2] == 1 && this.tabela[iPar3] == 1 && this.tabela[iPar5] == 1 || (this.tabela[iPar2] == 1 && this.tabela[iPar3] == 1 && this.tabela[iPar6] == 1 || this.tabela[iPar2] == 1 && this.tabela[iPar4] == 1 && this.tabela[iPar5] == 1) || (this.tabela[iPar2] == 1 && this.tabela[iPar4] == 1 && this.tabela[iPar6] == 1 || this.tabela[iPar2] == 1 && this.tabela[iPar5] == 1 && this.tabela[iPar6] == 1) || (this.tabela[iPar3] == 1 && this.tabela[iPar4] == 1 && this.tabela[iPar5] == 1 || this.tabela[iPar3] == 1 && this.tabela[iPar4] == 1 && this.tabela[iPar6] == 1 || (this.tabela[iPar3] == 1 && this.tabela[iPar5] == 1 && this.tabela[iPar6] == 1 || this.tabela[iPar4] == 1 && this.tabela[iPar5] == 1 && this.tabela[iPar6] == 1)))
        {
            this.nBonus += this.aposta * 10;
            this.premios.Add(new Premio(iLin, 1));
        }
        else if (this.tabela[iPar2] == 2 && this.tabela[iPar3] == 2 && (this.tabela[iPar4] == 2 && this.tabela[iPar5] == 2) && this.tabela[iPar6] == 2)
        {
            this.nBonus += this.aposta * 150;
            this.premios.Add(new Premio(iLin, 2));
        }
        else if (this.tabela[iPar2] == 2 && this.tabela[iPar3] == 2 && (this.tabela[iPar4] == 2 && this.tabela[iPar5] == 2) || this.tabela[iPar2] == 2 && this.tabela[iPar3] == 2 && (this.tabela[iPar4] == 2 && this.tabela[iPar6] == 2) || (this.tabela[iPar2] == 2 && this.tabela[iPar3] == 2 && (this.tabela[iPar5] == 2 && this.tabela[iPar6] == 2) || this.tabela[iPar2] == 2 && this.tabela[iPar4] == 2 && (this.tabela[iPar5] == 2 && this.tabela[iPar6] == 2)) || this.tabela[iPar3] == 2 && this.tabela[iPar4] == 2 && (this.tabela[iPar5] == 2 && this.tabela[iPar6] == 2))
        {
            this.nBonus += this.aposta * 100;
            this.premios.Add(new Premio(iLin, 2));
        }
        else if (this.tabela[iPar2] == 2 && this.tabela[iPar3] == 2 && this.tabela[iPar4] == 2 || this.tabela[iPar3] == 2 && this.tabela[iPar4] == 2 && this.tabela[iPar5] == 2 || this.tabela[iPar4] == 2 && this.tabela[iPar5] == 2 && this.tabela[iPar6] == 2)
        {
            this.nBonus += this.aposta * 7;
            this.premios.Add(new Premio(iLin, 2));
        }
        else if (this.tabela[iPar2] == 3 && this.tabela[iPar3] == 3 && (this.tabela[iPar4] == 3 && this.tabela[iPar5] == 3) && this.tabela[iPar6] == 3)
        {
            this.nBonus += this.aposta * 75;
            this.premios.Add(new Premio(iLin, 3));
        }
        else if (this.tabela[iPar2] == 3 && this.tabela[iPar3] == 3 && (this.tabela[iPar4] == 3 && this.tabela[iPar5] == 3) || (this.tabela[iPar2] == 3 && this.tabela[iPar3] == 3 && (this.tabela[iPar4] == 3 && this.tabela[iPar6] == 3) || this.tabela[iPar2] == 3 && this.tabela[iPar3] == 3 && (this.tabela[iPar5] == 3 && this.tabela[iPar6] == 3)) || (this.tabela[iPar2] == 3 && this.tabela[iPar4] == 3 && (this.tabela[iPar5] == 3 && this.tabela[iPar6] == 3) || this.tabela[iPar3] == 3 && this.tabela[iPar4] == 3 && (this.tabela[iPar5] == 3 && this.tabela[iPar6] == 3)))
        {
            this.nBonus += this.aposta * 30;
            this.premios.Add(new Premio(iLin, 3));
        }
        else if (this.tabela[iPar2] == 3 && this.tabela[iPar3] == 3 && this.tabela[iPar4] == 3 || this.tabela[iPar3] == 3 && this.tabela[iPar4] == 3 && this.tabela[iPar5] == 3 || this.tabela[iPar4] == 3 && this.tabela[iPar5] == 3 && this.tabela[iPar6] == 3)
        {
            if (this.tabela[iPar2] == 3 && this.tabela[iPar3] == 3 && this.tabela[iPar4] == 3)
            {
                this.nBonus += this.aposta * 5;
                this.premios.Add(new Premio(iLin, 3));
            }
            else if (this.tabela[iPar3] == 3 && this.tabela[iPar4] == 3 && this.tabela[iPar5] == 3)
            {
                this.nBonus += this.aposta * 2;
                this.premios.Add(new Premio(iLin, 3));
            }
            else if (this.tabela[iPar4] == 3 && this.tabela[iPar5] == 3 && this.tabela[iPar6] == 3)
            {
                this.nBonus += this.aposta * 5;
                this.premios.Add(new Premio(iLin, 3));
            }
        }
        else if (this.tabela[iPar2] == 4 && this.tabela[iPar3] == 4 && (this.tabela[iPar4] == 4 && this.tabela[iPar5] == 4) && this.tabela[iPar6] == 4)
        {
            this.nBonus += this.aposta * 30;
            this.premios.Add(new Premio(iLin, 4));
        }
        else if (this.tabela[iPar2] == 4 && this.tabela[iPar3] == 4 && (this.tabela[iPar4] == 4 && this.tabela[iPar5] == 4) || (this.tabela[iPar2] == 4 && this.tabela[iPar3] == 4 && (this.tabela[iPar4] == 4 && this.tabela[iPar6] == 4) || this.tabela[iPar2] == 4 && this.tabela[iPar3] == 4 && (this.tabela[iPar5] == 4 && this.tabela[iPar6] == 4)) || (this.tabela[iPar2] == 4 && this.tabela[iPar4] == 4 && (this.tabela[iPar5] == 4 && this.tabela[iPar6] == 4) || this.tabela[iPar3] == 4 && this.tabela[iPar4] == 4 && (this.tabela[iPar5] == 4 && this.tabela[iPar6] == 4)))
        {
            this.nBonus += this.aposta * 2;
            this.premios.Add(new Premio(iLin, 4));
        }
        else if (this.tabela[iPar2] == 5 && this.tabela[iPar3] == 5 && (this.tabela[iPar4] == 5 && this.tabela[iPar5] == 5) && this.tabela[iPar6] == 5)
        {
            this.nBonus += this.aposta * 2000;
            this.premios.Add(new Premio(iLin, 5));
        }
        else if (this.tabela[iPar2] == 5 && this.tabela[iPar3] == 5 && (this.tabela[iPar4] == 5 && this.tabela[iPar5] == 5) || (this.tabela[iPar2] == 5 && this.tabela[iPar3] == 5 && (this.tabela[iPar4] == 5 && this.tabela[iPar6] == 5) || this.tabela[iPar2] == 5 && this.tabela[iPar3] == 5 && (this.tabela[iPar5] == 5 && this.tabela[iPar6] == 5)) || (this.tabela[iPar2] == 5 && this.tabela[iPar4] == 5 && (this.tabela[iPar5] == 5 && this.tabela[iPar6] == 5) || this.tabela[iPar3] == 5 && this.tabela[iPar4] == 5 && (this.tabela[iPar5] == 5 && this.tabela[iPar6] == 5)))
        {
            this.ctrba += 2 * this.aposta;
            this.premios.Add(new Premio(iLin, 5));
        }
        else if (this.tabela[iPar2] == 5 && this.tabela[iPar3] == 5 && this.tabela[iPar4] == 5 || this.tabela[iPar3] == 5 && this.tabela[iPar4] == 5 && this.tabela[iPar5] == 5 || this.tabela[iPar4] == 5 && this.tabela[iPar5] == 5 && this.tabela[iPar6] == 5)
        {
            this.ctrba += this.aposta;
            this.premios.Add(new Premio(iLin, 5));
        }
        else if (this.tabela[iPar2] == 6 && this.tabela[iPar3] == 6 && (this.tabela[iPar4] == 6 && this.tabela[iPar5] == 6) && this.tabela[iPar6] == 6)
        {
            this.nBonus += this.aposta * 30;
            this.premios.Add(new Premio(iLin, 6));
        }
        else if (this.tabela[iPar2] == 6 && this.tabela[iPar3] == 6 && (this.tabela[iPar4] == 6 && this.tabela[iPar5] == 6) || (this.tabela[iPar2] == 6 && this.tabela[iPar3] == 6 && (this.tabela[iPar4] == 6 && this.tabela[iPar6] == 6) || this.tabela[iPar2] == 6 && this.tabela[iPar3] == 6 && (this.tabela[iPar5] == 6 && this.tabela[iPar6] == 6)) || (this.tabela[iPar2] == 6 && this.tabela[iPar4] == 6 && (this.tabela[iPar5] == 6 && this.tabela[iPar6] == 6) || this.tabela[iPar3] == 6 && this.tabela[iPar4] == 6 && (this.tabela[iPar5] == 6 && this.tabela[iPar6] == 6)))
        {
            this.nBonus += this.aposta * 7;
            this.premios.Add(new Premio(iLin, 6));
        }
        else if (this.tabela[iPar2] == 6 && this.tabela[iPar3] == 6 && this.tabela[iPar4] == 6 || this.tabela[iPar3] == 6 && this.tabela[iPar4] == 6 && this.tabela[iPar5] == 6 || this.tabela[iPar4] == 6 && this.tabela[iPar5] == 6 && this.tabela[iPar6] == 6)
        {
            if (this.tabela[iPar2] == 6 && this.tabela[iPar3] == 6 && this.tabela[iPar4] == 6)
            {
                this.nBonus += this.aposta * 5;
                this.premios.Add(new Premio(iLin, 6));
            }
            else if (this.tabela[iPar3] == 6 && this.tabela[iPar4] == 6 && this.tabela[iPar5] == 6)
            {
                this.nBonus += this.aposta * 2;
                this.premios.Add(new Premio(iLin, 6));
            }
            else if (this.tabela[iPar4] == 6 && this.tabela[iPar5] == 6 && this.tabela[iPar6] == 6)
            {
                this.nBonus += this.aposta * 5;
                this.premios.Add(new Premio(iLin, 6));
            }
        }
        else if (this.tabela[iPar2] == 7 && this.tabela[iPar3] == 7 && (this.tabela[iPar4] == 7 && this.tabela[iPar5] == 7) && this.tabela[iPar6] == 7)
        {
            this.nBonus += this.aposta * 10000;
            this.premios.Add(new Premio(iLin, 7));
            if (this.aposta >= 2 && this.linhas >= 20)
                this.saiuac1 = true;
        }
        else if (this.tabela[iPar2] == 7 && this.tabela[iPar3] == 7 && (this.tabela[iPar4] == 7 && this.tabela[iPar5] == 7) || (this.tabela[iPar2] == 7 && this.tabela[iPar3] == 7 && (this.tabela[iPar4] == 7 && this.tabela[iPar6] == 7) || this.tabela[iPar2] == 7 && this.tabela[iPar3] == 7 && (this.tabela[iPar5] == 7 && this.tabela[iPar6] == 7)) || (this.tabela[iPar2] == 7 && this.tabela[iPar4] == 7 && (this.tabela[iPar5] == 7 && this.tabela[iPar6] == 7) || this.tabela[iPar3] == 7 && this.tabela[iPar4] == 7 && (this.tabela[iPar5] == 7 && this.tabela[iPar6] == 7)))
        {
            this.nBonus += this.aposta * 2000;
            this.premios.Add(new Premio(iLin, 7));
            if (this.aposta >= 2 && this.linhas >= 20)
                this.saiuac2 = true;
        }
        else if (this.tabela[iPar2] == 7 && this.tabela[iPar3] == 7 && this.tabela[iPar4] == 7 || this.tabela[iPar2] == 7 && this.tabela[iPar3] == 7 && this.tabela[iPar5] == 7 || (this.tabela[iPar2] == 7 && this.tabela[iPar3] == 7 && this.tabela[iPar6] == 7 || this.tabela[iPar2] == 7 && this.tabela[iPar4] == 7 && this.tabela[iPar5] == 7) || (this.tabela[iPar2] == 7 && this.tabela[iPar4] == 7 && this.tabela[iPar6] == 7 || this.tabela[iPar2] == 7 && this.tabela[iPar5] == 7 && this.tabela[iPar6] == 7) || (this.tabela[iPar3] == 7 && this.tabela[iPar4] == 7 && this.tabela[iPar5] == 7 || this.tabela[iPar3] == 7 && this.tabela[iPar4] == 7 && this.tabela[iPar6] == 7 || (this.tabela[iPar3] == 7 && this.tabela[iPar5] == 7 && this.tabela[iPar6] == 7 || this.tabela[iPar4] == 7 && this.tabela[iPar5] == 7 && this.tabela[iPar6] == 7)))
        {
            this.nBonus += this.aposta * 200;
            this.premios.Add(new Premio(iLin, 7));
        }
        else if (this.tabela[iPar2] == 8 && this.tabela[iPar3] == 8 && (this.tabela[iPar4] == 8 && this.tabela[iPar5] == 8) && this.tabela[iPar6] == 8)
        {
            this.nBonus += this.aposta * 2000;
            this.premios.Add(new Premio(iLin, 8));
            if (this.aposta >= 2 && this.linhas >= 25)
                this.saiuac3 = true;
        }
        else if (this.tabela[iPar2] == 8 && this.tabela[iPar3] == 8 && (this.tabela[iPar4] == 8 && this.tabela[iPar5] == 8) || (this.tabela[iPar2] == 8 && this.tabela[iPar3] == 8 && (this.tabela[iPar4] == 8 && this.tabela[iPar6] == 8) || this.tabela[iPar2] == 8 && this.tabela[iPar3] == 8 && (this.tabela[iPar5] == 8 && this.tabela[iPar6] == 8)) || (this.tabela[iPar2] == 8 && this.tabela[iPar4] == 8 && (this.tabela[iPar5] == 8 && this.tabela[iPar6] == 8) || this.tabela[iPar3] == 8 && this.tabela[iPar4] == 8 && (this.tabela[iPar5] == 8 && this.tabela[iPar6] == 8)))
        {
            this.nBonus += this.aposta * 1000;
            this.premios.Add(new Premio(iLin, 8));
        }
        else if (this.tabela[iPar2] == 8 && this.tabela[iPar3] == 8 && this.tabela[iPar4] == 8 || this.tabela[iPar3] == 8 && this.tabela[iPar4] == 8 && this.tabela[iPar5] == 8 || this.tabela[iPar4] == 8 && this.tabela[iPar5] == 8 && this.tabela[iPar6] == 8)
        {
            this.nBonus += this.aposta * 500;
            this.premios.Add(new Premio(iLin, 8));
        }
        else if (this.tabela[iPar2] == 8 && this.tabela[iPar3] == 8 && this.tabela[iPar4] == 8 || this.tabela[iPar2] == 8 && this.tabela[iPar3] == 8 && this.tabela[iPar5] == 8 || (this.tabela[iPar2] == 8 && this.tabela[iPar3] == 8 && this.tabela[iPar6] == 8 || this.tabela[iPar2] == 8 && this.tabela[iPar4] == 8 && this.tabela[iPar5] == 8) || (this.tabela[iPar2] == 8 && this.tabela[iPar4] == 8 && this.tabela[iPar6] == 8 || this.tabela[iPar2] == 8 && this.tabela[iPar5] == 8 && this.tabela[iPar6] == 8) || (this.tabela[iPar3] == 8 && this.tabela[iPar4] == 8 && this.tabela[iPar5] == 8 || this.tabela[iPar3] == 8 && this.tabela[iPar4] == 8 && this.tabela[iPar6] == 8 || (this.tabela[iPar3] == 8 && this.tabela[iPar5] == 8 && this.tabela[iPar6] == 8 || this.tabela[iPar4] == 8 && this.tabela[iPar5] == 8 && this.tabela[iPar6] == 8)))
        {
            this.nBonus += this.aposta * 200;
            this.premios.Add(new Premio(iLin, 8));
        }
        else if (this.tabela[iPar2] == 9 && this.tabela[iPar3] == 9 && (this.tabela[iPar4] == 9 && this.tabela[iPar5] == 9) && this.tabela[iPar6] == 9)
        {
            this.nBonus += this.aposta * 2000;
            this.premios.Add(new Premio(iLin, 9));
            if (this.aposta >= 2 && this.linhas == 30)
                this.saiuac4 = true;
        }
        else if (this.tabela[iPar2] == 9 && this.tabela[iPar3] == 9 && (this.tabela[iPar4] == 9 && this.tabela[iPar5] == 9) || (this.tabela[iPar2] == 9 && this.tabela[iPar3] == 9 && (this.tabela[iPar4] == 9 && this.tabela[iPar6] == 9) || this.tabela[iPar2] == 9 && this.tabela[iPar3] == 9 && (this.tabela[iPar5] == 9 && this.tabela[iPar6] == 9)) || (this.tabela[iPar2] == 9 && this.tabela[iPar4] == 9 && (this.tabela[iPar5] == 9 && this.tabela[iPar6] == 9) || this.tabela[iPar3] == 9 && this.tabela[iPar4] == 9 && (this.tabela[iPar5] == 9 && this.tabela[iPar6] == 9)))
        {
            this.nBonus += this.aposta * 500;
            this.premios.Add(new Premio(iLin, 9));
        }
        else if (this.tabela[iPar2] == 9 && this.tabela[iPar3] == 9 && this.tabela[iPar4] == 9 || this.tabela[iPar4] == 9 && this.tabela[iPar5] == 9 && this.tabela[iPar6] == 9)
        {
            this.nBonus += this.aposta * 250;
            this.premios.Add(new Premio(iLin, 9));
        }
        else if (this.tabela[iPar2] == 10 && this.tabela[iPar3] == 10 && (this.tabela[iPar4] == 10 && this.tabela[iPar5] == 10) && this.tabela[iPar6] == 10)
        {
            this.ctrbb += 3 * this.aposta;
            this.premios.Add(new Premio(iLin, 10));
        }
        else if (this.tabela[iPar2] == 10 && this.tabela[iPar3] == 10 && (this.tabela[iPar4] == 10 && this.tabela[iPar5] == 10) || this.tabela[iPar3] == 10 && this.tabela[iPar4] == 10 && (this.tabela[iPar5] == 10 && this.tabela[iPar6] == 10))
        {
            this.ctrbb += 2 * this.aposta;
            this.premios.Add(new Premio(iLin, 10));
        }
        else if (this.tabela[iPar2] == 10 && this.tabela[iPar3] == 10 && this.tabela[iPar4] == 10 || this.tabela[iPar4] == 10 && this.tabela[iPar5] == 10 && this.tabela[iPar6] == 10)
        {
            this.ctrbb += this.aposta;
            this.premios.Add(new Premio(iLin, 10));
        }
    }

    /// <summary>
    /// Scores a 3-cell line, one reel's column, for three of a kind. Several prizes depend on the
    /// scene name.
    /// </summary>
    public void calcpre3(int iLin, int iPar1, int iPar2, int iPar3)
    {
        if (this.tabela[iPar1] == 1 && this.tabela[iPar2] == 1 && this.tabela[iPar3] == 1)
        {
            this.nBonus += this.aposta * 100;
            this.premios.Add(new Premio(iLin, 1));
        }
        else if (this.tabela[iPar1] == 2 && this.tabela[iPar2] == 2 && this.tabela[iPar3] == 2)
        {
            // Sets the counter rather than adding to it, so a second matching line leaves the same
            // value instead of doubling it.
            if (nomeDaCena == "GameNovo")
            {
                this.ctrbs = this.aposta * 70;
                this.nBonus += this.aposta * 70;
                this.premios.Add(new Premio(iLin, 2));
            }
            else
            {
                this.ctrbc = this.aposta * 70;
                this.nBonus += this.aposta * 70;
                this.premios.Add(new Premio(iLin, 2));
            }
        }
        else if (this.tabela[iPar1] == 3 && this.tabela[iPar2] == 3 && this.tabela[iPar3] == 3)
        {
            Debug.Log("caldeirao 33");
            // In GameNovo three symbol 3s add 55 times the bet in total. Elsewhere they add 50
            // times and set the dado counter.
            if (nomeDaCena == "GameNovo")
            {
                this.nBonus += this.aposta * 5;
                this.nBonus += this.aposta * 50;
                this.premios.Add(new Premio(iLin, 3));
            }
            else
            {
                this.ctrbd = this.aposta * 50;
                this.nBonus += this.aposta * 50;
                this.premios.Add(new Premio(iLin, 3));
            }
        }
        else if (this.tabela[iPar1] == 4 && this.tabela[iPar2] == 4 && this.tabela[iPar3] == 4)
        {
            this.nBonus += this.aposta * 20;
            this.premios.Add(new Premio(iLin, 4));
        }
        else if (this.tabela[iPar1] == 5 && this.tabela[iPar2] == 5 && this.tabela[iPar3] == 5)
        {
            // In GameNovo three symbol 5s pay 20 times. Elsewhere they add to the morango counter
            // and pay no credits.
            if (nomeDaCena == "GameNovo")
            {
                this.nBonus += this.aposta * 20;
                this.premios.Add(new Premio(iLin, 5));
            }
            else
            {
                this.ctrba += this.aposta;
                this.premios.Add(new Premio(iLin, 5));
            }
        }
        else if (this.tabela[iPar1] == 6 && this.tabela[iPar2] == 6 && this.tabela[iPar3] == 6)
        {
            this.nBonus += this.aposta * 20;
            this.premios.Add(new Premio(iLin, 6));
        }
        else if (this.tabela[iPar1] == 7 && this.tabela[iPar2] == 7 && this.tabela[iPar3] == 7)
        {
            if (nomeDaCena == "GameNovo")
            {
                this.nBonus += this.aposta * 400;
                this.premios.Add(new Premio(iLin, 7));
            }
            else
            {
                this.nBonus += this.aposta * 300;
                this.premios.Add(new Premio(iLin, 7));
            }
        }
        else if (this.tabela[iPar1] == 8 && this.tabela[iPar2] == 8 && this.tabela[iPar3] == 8)
        {
            if (nomeDaCena == "GameNovo")
            {
                this.nBonus += this.aposta * 150;
                this.premios.Add(new Premio(iLin, 8));
            }
            else
            {
                this.nBonus += this.aposta * 250;
                this.premios.Add(new Premio(iLin, 8));
            }
        }
        else if (this.tabela[iPar1] == 9 && this.tabela[iPar2] == 9 && this.tabela[iPar3] == 9)
        {
            // Three symbol 9s always pay 200 times. GameNovo also sets the roleta counter, and
            // three named scenes set the onça counter instead.
            if (nomeDaCena == "GameNovo")
            {
                this.ctrbc = this.aposta * 70;
                this.nBonus += this.aposta * 200;
                this.premios.Add(new Premio(iLin, 9));
            }
            else if (nomeDaCena == "AmazoniaFantasy" || nomeDaCena == "Tiger" || nomeDaCena == "Duende")
            {
                this.ctrbo = this.aposta * 70;
                this.nBonus += this.aposta * 200;
                this.premios.Add(new Premio(iLin, 9));
            }
            else
            {
                this.nBonus += this.aposta * 200;
                this.premios.Add(new Premio(iLin, 9));
            }
        }
        else
        {
            // Leaves without a prize unless all three cells hold symbol 10.
            if (this.tabela[iPar1] != 10 || this.tabela[iPar2] != 10 || this.tabela[iPar3] != 10)
                return;
            if (nomeDaCena == "GameNovo")
            {
                this.nBonus += this.aposta * 100;
                this.premios.Add(new Premio(iLin, 10));
            }
            else
            {
                this.ctrbb += this.aposta;
                this.premios.Add(new Premio(iLin, 10));
            }
        }
    }

    /// <summary>
    /// Turns a draw into a symbol and writes it to the cell at the row index plus the reel offset.
    /// The ten thresholds must ascend. From lowest to highest band the symbols are 7, 10, 1, 2, 3,
    /// 6, 4, 9, 8 and 5. Example: thresholds 2, 8, 13, 21, 33, 52, 78, 80, 82, 85 with a draw of 15
    /// give symbol 2.
    /// </summary>
    public void faixa(
      int paramInt1,
      int paramInt2,
      int paramInt3,
      int paramInt4,
      int paramInt5,
      int paramInt6,
      int paramInt7,
      int paramInt8,
      int paramInt9,
      int paramInt10,
      int paramInt11,
      int paramInt12)
    {
        // A draw at or above the last threshold leaves the cell unchanged. Every call here draws
        // below its last threshold, so every cell is written.
        if (this.fech[paramInt1] < paramInt3)
            this.tabela[paramInt1 + paramInt2] = 7;
        else if (this.fech[paramInt1] < paramInt4)
            this.tabela[paramInt1 + paramInt2] = 10;
        else if (this.fech[paramInt1] < paramInt5)
            this.tabela[paramInt1 + paramInt2] = 1;
        else if (this.fech[paramInt1] < paramInt6)
            this.tabela[paramInt1 + paramInt2] = 2;
        else if (this.fech[paramInt1] < paramInt7)
            this.tabela[paramInt1 + paramInt2] = 3;
        else if (this.fech[paramInt1] < paramInt8)
            this.tabela[paramInt1 + paramInt2] = 6;
        else if (this.fech[paramInt1] < paramInt9)
            this.tabela[paramInt1 + paramInt2] = 4;
        else if (this.fech[paramInt1] < paramInt10)
            this.tabela[paramInt1 + paramInt2] = 9;
        else if (this.fech[paramInt1] < paramInt11)
            this.tabela[paramInt1 + paramInt2] = 8;
        else if (this.fech[paramInt1] < paramInt12)
            this.tabela[paramInt1 + paramInt2] = 5;
    }

    /// <summary>
    /// Builds a forced jackpot grid: randomizar fills the grid without iSlot, then one payline gets
    /// iSlot in all five cells, or in four when iQual is 4.
    /// </summary>
    private void paga_premio(int iSlot, int iQual)
    {
        int[,] linhasPremio = new int[6, 5];
        this.randomizar(iSlot);
        linhasPremio[0, 0] = 2;
        linhasPremio[0, 1] = 5;
        linhasPremio[0, 2] = 8;
        linhasPremio[0, 3] = 11;
        linhasPremio[0, 4] = 14;
        linhasPremio[1, 0] = 3;
        linhasPremio[1, 1] = 5;
        linhasPremio[1, 2] = 7;
        linhasPremio[1, 3] = 11;
        linhasPremio[1, 4] = 15;
        linhasPremio[2, 0] = 3;
        linhasPremio[2, 1] = 6;
        linhasPremio[2, 2] = 8;
        linhasPremio[2, 3] = 10;
        linhasPremio[2, 4] = 13;
        linhasPremio[3, 0] = 2;
        linhasPremio[3, 1] = 4;
        linhasPremio[3, 2] = 8;
        linhasPremio[3, 3] = 12;
        linhasPremio[3, 4] = 14;
        linhasPremio[4, 0] = 3;
        linhasPremio[4, 1] = 6;
        linhasPremio[4, 2] = 9;
        linhasPremio[4, 3] = 11;
        linhasPremio[4, 4] = 13;
        linhasPremio[5, 0] = 3;
        linhasPremio[5, 1] = 5;
        linhasPremio[5, 2] = 8;
        linhasPremio[5, 3] = 11;
        linhasPremio[5, 4] = 13;
        // Only rows whose payline is scored at the current linhas are chosen.
        int linhaSorteada = this.rand.Next(this.linhas > 9 ? 5 : this.linhas > 5 ? 3 : this.linhas > 1 ? 2 : 1);
        // Value from 0 to 3. In four-of-a-kind mode it picks which of the first four positions
        // keeps its random non-iSlot symbol.
        int posicaoFaltante = this.rand.Next(4);
        if (iQual == 4)
        {
            switch (posicaoFaltante)
            {
                // Example: a value of 0 leaves the line's first cell random and sets the other
                // four to iSlot.
                case 0:
                    this.tabela[linhasPremio[linhaSorteada, 1]] = iSlot;
                    this.tabela[linhasPremio[linhaSorteada, 2]] = iSlot;
                    this.tabela[linhasPremio[linhaSorteada, 3]] = iSlot;
                    this.tabela[linhasPremio[linhaSorteada, 4]] = iSlot;
                    break;
                case 1:
                    this.tabela[linhasPremio[linhaSorteada, 0]] = iSlot;
                    this.tabela[linhasPremio[linhaSorteada, 2]] = iSlot;
                    this.tabela[linhasPremio[linhaSorteada, 3]] = iSlot;
                    this.tabela[linhasPremio[linhaSorteada, 4]] = iSlot;
                    break;
                case 2:
                    this.tabela[linhasPremio[linhaSorteada, 0]] = iSlot;
                    this.tabela[linhasPremio[linhaSorteada, 1]] = iSlot;
                    this.tabela[linhasPremio[linhaSorteada, 3]] = iSlot;
                    this.tabela[linhasPremio[linhaSorteada, 4]] = iSlot;
                    break;
                case 3:
                    this.tabela[linhasPremio[linhaSorteada, 0]] = iSlot;
                    this.tabela[linhasPremio[linhaSorteada, 1]] = iSlot;
                    this.tabela[linhasPremio[linhaSorteada, 2]] = iSlot;
                    this.tabela[linhasPremio[linhaSorteada, 4]] = iSlot;
                    break;
                case 4:
                    this.tabela[linhasPremio[linhaSorteada, 0]] = iSlot;
                    this.tabela[linhasPremio[linhaSorteada, 1]] = iSlot;
                    this.tabela[linhasPremio[linhaSorteada, 2]] = iSlot;
                    this.tabela[linhasPremio[linhaSorteada, 3]] = iSlot;
                    break;
            }
        }
        else
        {
            // Five-of-a-kind: every cell of the chosen line becomes iSlot.
            this.tabela[linhasPremio[linhaSorteada, 0]] = iSlot;
            this.tabela[linhasPremio[linhaSorteada, 1]] = iSlot;
            this.tabela[linhasPremio[linhaSorteada, 2]] = iSlot;
            this.tabela[linhasPremio[linhaSorteada, 3]] = iSlot;
            this.tabela[linhasPremio[linhaSorteada, 4]] = iSlot;
        }
    }

    /// <summary>
    /// Refills all 16 cells with symbols 1 to 10, leaving out iRemove and using each symbol at most
    /// twice. Nine symbols times two gives 18 slots for 16 cells, so the loop always finishes.
    /// </summary>
    private void randomizar(int iRemove)
    {
        int posicao = 0;
        // Clearing to -1 first keeps the previous grid's symbols out of the repeat counts.
        for (int index = 0; index < 16; ++index)
            this.tabela[index] = -1;
        while (posicao < 16)
        {
            int repeticoes = 0;
            int simbolo = this.rand.Next(10) + 1;
            if (simbolo != iRemove)
            {
                for (int index = 0; index < 16; ++index)
                {
                    if (this.tabela[index] == simbolo)
                        ++repeticoes;
                }
                // Rejected draws do not advance the position, so the loop keeps drawing until the
                // cell gets an allowed symbol.
                if (repeticoes < 2)
                {
                    this.tabela[posicao] = simbolo;
                    ++posicao;
                }
            }
        }
    }

    /// <summary>
    /// One winning line: linha is the line number and valor the symbol. Both are one-based while
    /// scoring and zero-based after a spin is accepted.
    /// </summary>
    public class Premio
    {
        public int linha;
        public int valor;

        public Premio(int linha, int valor)
        {
            this.linha = linha;
            this.valor = valor;
        }
    }
}
