/*
 * Builds a 3x3 scratch-card grid of figures that must contain exactly one winning line worth the
 * value read from Database. GeneratorSlost keeps drawing figures into tabela[1..9] through faixa
 * and scores the eight lines with calcula_premios and calcpre3. It retries until the only winning
 * line matches the requested value, then copies the grid into slotVal and shifts premios to
 * zero-based numbers. Callers read slotVal, premios and nBonus only after GeneratorSlost returns.
 * GetInstance keeps one shared instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GeneratorRaspadinha : MonoBehaviour
{

    public Database dbase;
    
    /// <summary>
    /// fech[1..3] holds the three random draws for the row being filled; index 0 is never used.
    /// </summary>
    public int[] fech;

    public int linhas;

    public System.Random rand;

    /// <summary>
    /// tabela[1..9] holds the grid figures 1 to 10 in row-major order (1-3, 4-6, 7-9); the scoring
    /// reads no other slot.
    /// </summary>
    public int[] tabela;

    /// <summary>
    /// Value of the last winning line found by calcpre3, equal to 110 minus ten times the figure
    /// (figure 1 gives 100, figure 10 gives 10); it is set to 0 after a rejected draw.
    /// </summary>
    public int nBonus;

    public List<Premio> premios;

    /// <summary>
    /// Final grid as figure indices 0 to 9: slotVal[row, column] = tabela[1 + 3*row + column] - 1.
    /// </summary>
    public int[,] slotVal = new int[3, 3];

    /// <summary>
    /// One flag per figure, at index figure - 1, set to 1 when that figure completes a line; all
    /// flags are cleared after every draw.
    /// </summary>
    public int[] bonusPremiado = new int [10];

    public int creditos;

    private static GeneratorRaspadinha instance;

    public int valorParaSortear;

    /// <summary>
    /// Index into bonusPremiado for the requested value: 100 maps to 0, 90 to 1, and so on down to
    /// 10, which maps to 9.
    /// </summary>
    private int valorSorteio = 9;

    /// <summary>
    /// Finds the scene's GeneratorRaspadinha on the first call and caches it for later calls.
    /// </summary>
    public static GeneratorRaspadinha GetInstance(){
        if(instance == null){
            instance = GameObject.FindObjectOfType<GeneratorRaspadinha>();

        }
        return instance;
    }


    /// <summary>
    /// Fills grid slots 0 to 7 with starting figures from 1 to 10; GeneratorSlost overwrites slots
    /// 1 to 9 before the scoring reads any of them.
    /// </summary>
    private void Awake()
    {
        rand = new System.Random();
        tabela = new int[16];
        fech = new int[4];
        for (int i = 0; i < 8; i++)
        {
            tabela[i] = rand.Next(10) + 1; }

    }

    void Start(){
        dbase = new Database();
        // A second GeneratorRaspadinha destroys its own GameObject, so every GetInstance caller
        // shares one generator and its state.
        if(GeneratorRaspadinha.GetInstance() != this){
            Destroy(gameObject);
            return;
        }
    }

    /// <summary>
    /// Draws complete grids until exactly one line wins and that line's value equals
    /// valorParaSortear, then publishes the result. The loop has no other exit, so every card it
    /// returns has exactly one winning line.
    /// </summary>
    public void GeneratorSlost()
    {
        creditos = 100;
        bool isDificult = dbase.downDificult(0);
        valorParaSortear = dbase.GetValorRaspa();
        while (true)
        {
            premios = new List<Premio>();
            if (!isDificult)
            {
                // Each pass fills one slot of the top row: fech[i] is drawn from 0 to 83 and faixa
                // turns it into tabela[i]. High-value figures get the fewest draws: figure 1
                // (worth 100) wins on 2 of the 84 draws, while figure 7 (worth 40) wins on 17.
                for (int i = 1; i < 4; i++)
                {
                    fech[i] = rand.Next(84);
                    faixa(i, 0, 2, 9, 18, 29, 42, 57, 74, 77, 80, 85);
                }
                for (int j = 1; j < 4; j++)
                {
                    // Middle row, tabela[4..6]: draws run from 0 to 84 and every bound is one
                    // higher, so figure 1 gets draws 0-2 and figure 10 gets draws 81-84.
                    fech[j] = rand.Next(85);
                    faixa(j, 3, 3, 10, 19, 30, 43, 58, 75, 78, 81, 86);
                }
                for (int k = 1; k < 4; k++)
                {
                    // Bottom row, tabela[7..9]: draws run from 0 to 85 and every bound is two
                    // higher, so figure 1 gets draws 0-3.
                    fech[k] = rand.Next(86);
                    faixa(k, 6, 4, 11, 20, 31, 44, 59, 76, 79, 82, 87);
                }
            }
            else
            {
                for(int i = 1; i < 4; i++)
                {
                    fech[i] = rand.Next(84);
                    faixa(i, 0, 2, 9, 18, 29, 42, 57, 74, 77, 80, 85);
                }
                for(int j = 1; j < 4; j++){
                    fech[j] = rand.Next(85);
                    faixa(j, 3, 3, 10, 19, 30, 43, 58, 75, 78, 81, 86);
                }
                for(int k = 1; k < 4; k++){
                    fech[k] = rand.Next(86);
                    faixa(k, 6, 4, 11, 20, 31, 44, 59, 76, 79, 82, 87);
                }
            }
            // A value outside 10 to 100 falls back to 10.
            if (valorParaSortear > 100 || valorParaSortear < 10)
            {
                valorParaSortear = 10;
            }
            // Only multiples of ten set an index; any other value in range leaves valorSorteio at
            // its previous setting, which is 9 at start.
            if (valorParaSortear == 100)
            {
                valorSorteio = 0;
            }
            else if (valorParaSortear == 90)
            {
                valorSorteio = 1;
            }
            else if (valorParaSortear == 80)
            {
                valorSorteio = 2;
            }
            else if (valorParaSortear == 70)
            {
                valorSorteio = 3;
            }
            else if (valorParaSortear == 60)
            {
                valorSorteio = 4;
            }
            else if (valorParaSortear == 50)
            {
                valorSorteio = 5;
            }
            else if (valorParaSortear == 40)
            {
                valorSorteio = 6;
            }
            else if (valorParaSortear == 30)
            {
                valorSorteio = 7;
            }
            else if (valorParaSortear == 20)
            {
                valorSorteio = 8;
            }
            else if (valorParaSortear == 10)
            {
                valorSorteio = 9;
            }
          
            // Appends one Premio per winning line and leaves the flags and nBonus set by the last
            // winner found.
            calcula_premios();
            // Accepts only a grid with a single winning line whose figure matches the requested
            // value. Example: valorParaSortear 40 gives valorSorteio 6, so the one winner must be
            // figure 7, which sets bonusPremiado[6] and nBonus to 40.
            if (bonusPremiado[valorSorteio] > 0 && premios.Count == 1 && nBonus == valorParaSortear )
            {
                for (int i = 0; i < bonusPremiado.Length; i++)
                {
                    bonusPremiado[i] = 0;
                }
                // nBonus is kept through the break so callers can read the value won; only the
                // flags are cleared.
                break;
                
            }
            else
            {
                // Rejected grid: the flags and value are cleared and a new grid is drawn, and
                // premios is recreated at the top of the loop.
                for (int i = 0; i < bonusPremiado.Length; i++)
                {
                    bonusPremiado[i] = 0;
                }
                nBonus = 0;
            }
            
            
        }
        // Turns the accepted figures 1-10 into sprite indices 0-9; for example, a centre figure
        // tabela[5] = 7 becomes slotVal[1,1] = 6.
        slotVal[0, 0] = tabela[1] - 1;
        slotVal[0, 1] = tabela[2] - 1;
        slotVal[0, 2] = tabela[3] - 1;
        slotVal[1, 0] = tabela[4] - 1;
        slotVal[1, 1] = tabela[5] - 1;
        slotVal[1, 2] = tabela[6] - 1;
        slotVal[2, 0] = tabela[7] - 1;
        slotVal[2, 1] = tabela[8] - 1;
        slotVal[2, 2] = tabela[9] - 1;
        // Shifts line numbers from 1-8 to 0-7 and figures from 1-10 to 0-9, so they index plna
        // directly and compare with slotVal values.
        for (int k = 0; k < premios.Count; k++)
        {
            premios[k].linha = premios[k].linha - 1;
            premios[k].valor = premios[k].valor - 1;
        }
    }

    /// <summary>
    /// Turns the draw fech[paramInt1] into a figure stored at tabela[paramInt1 + paramInt2].
    /// paramInt3 to paramInt12 are ten rising upper bounds, and the figure is the position of the
    /// first bound the draw falls below. Example with the top-row bounds 2, 9, 18, 29: a draw of 20
    /// fails &lt;2, &lt;9 and &lt;18 and passes &lt;29, so the figure is 4. A draw at or above
    /// paramInt12 leaves the slot unchanged, but the ranges drawn in GeneratorSlost always stay
    /// below it.
    /// </summary>
    public void faixa(int paramInt1, int paramInt2, int paramInt3, int paramInt4, int paramInt5, int paramInt6, int paramInt7, int paramInt8, int paramInt9, int paramInt10, int paramInt11, int paramInt12)
    {
        if (this.fech[paramInt1] < paramInt3)
        {
            this.tabela[(paramInt1 + paramInt2)] = 1;
            return;
        }
        if (this.fech[paramInt1] < paramInt4)
        {
            this.tabela[(paramInt1 + paramInt2)] = 2;
            return;
        }
        if (this.fech[paramInt1] < paramInt5)
        {
            this.tabela[(paramInt1 + paramInt2)] = 3;
            return;
        }
        if (this.fech[paramInt1] < paramInt6)
        {
            this.tabela[(paramInt1 + paramInt2)] = 4;
            return;
        }
        if (this.fech[paramInt1] < paramInt7)
        {
            this.tabela[(paramInt1 + paramInt2)] = 5;
            return;
        }
        if (this.fech[paramInt1] < paramInt8)
        {
            this.tabela[(paramInt1 + paramInt2)] = 6;
            return;
        }
        if (this.fech[paramInt1] < paramInt9)
        {
            this.tabela[(paramInt1 + paramInt2)] = 7;
            return;
        }
        if (this.fech[paramInt1] < paramInt10)
        {
            this.tabela[(paramInt1 + paramInt2)] = 8;
            return;
        }
        if (this.fech[paramInt1] < paramInt11)
        {
            this.tabela[(paramInt1 + paramInt2)] = 9;
            return;
        }
        if (this.fech[paramInt1] < paramInt12)
        {
            this.tabela[(paramInt1 + paramInt2)] = 10;
        }
    }

   

    /// <summary>
    /// Scores one line: if grid slots iPar1, iPar2 and iPar3 all hold the same figure f, it records
    /// Premio(iLin, f), sets bonusPremiado[f - 1] and sets nBonus to 110 - 10f. A line with mixed
    /// figures adds nothing.
    /// </summary>
    public void calcpre3(int iLin, int iPar1, int iPar2, int iPar3)
    {
        if (tabela[iPar1] == 1 && tabela[iPar2] == 1 && tabela[iPar3] == 1)
        {
            Debug.Log("FIGURA = 1");
            premios.Add(new Premio(iLin, 1));
            bonusPremiado[0] = 1;
            nBonus = 100;
        }
        else
        {
            if(tabela[iPar1] == 2 && tabela[iPar2] == 2 && tabela[iPar3] == 2)
            {
                Debug.Log("FIGURA = 2");
                premios.Add(new Premio(iLin, 2));
                bonusPremiado[1] = 1;
                nBonus = 90;
            }
            else
            {
                if(tabela[iPar1] == 3 && tabela[iPar2] == 3 && tabela[iPar3] == 3)
                {
                    Debug.Log("FIGURA = 3");
                    premios.Add(new Premio(iLin, 3));
                    bonusPremiado[2] = 1;
                    nBonus = 80;
                }
                else
                {
                    if(tabela[iPar1] == 4 && tabela[iPar2] == 4 && tabela[iPar3] == 4)
                    {
                        Debug.Log("FIGURA = 4");
                        premios.Add(new Premio(iLin, 4));
                        bonusPremiado[3] = 1;
                        nBonus = 70;
                    }
                    else
                    {
                        if(tabela[iPar1] == 5 && tabela[iPar2] == 5 && tabela[iPar3] == 5)
                        {
                            Debug.Log("FIGURA = 5");
                            premios.Add(new Premio(iLin, 5));
                            bonusPremiado[4] = 1;
                            nBonus = 60;
                        }
                        else
                        {
                            if(tabela[iPar1] == 6 && tabela[iPar2] == 6 && tabela[iPar3] == 6)
                            {
                                Debug.Log("FIGURA = 6");
                                premios.Add(new Premio(iLin, 6));
                                bonusPremiado[5] = 1;
                                nBonus = 50;
                            }
                            else
                            {
                                if(tabela[iPar1] == 7 && tabela[iPar2] == 7 && tabela[iPar3] == 7)
                                {
                                    Debug.Log("FIGURA = 7");
                                    premios.Add(new Premio(iLin, 7));
                                    bonusPremiado[6] = 1;
                                    nBonus = 40;
                                }
                                else
                                {
                                    if(tabela[iPar1] == 8 && tabela[iPar2] == 8 && tabela[iPar3] == 8)
                                    {
                                        Debug.Log("FIGURA = 8");
                                        premios.Add(new Premio(iLin, 8));
                                        bonusPremiado[7] = 1;
                                        nBonus = 30;
                                    }
                                    else
                                    {
                                        if(tabela[iPar1] == 9 && tabela[iPar2] == 9 && tabela[iPar3] == 9)
                                        {
                                            Debug.Log("FIGURA = 9");
                                            premios.Add(new Premio(iLin, 9));
                                            bonusPremiado[8] = 1;
                                            nBonus = 20;
                                        }
                                        else
                                        {
                                            if(tabela[iPar1] == 10 && tabela[iPar2] == 10 && tabela[iPar3] == 10)
                                            {
                                                Debug.Log("FIGURA = 10");
                                                premios.Add(new Premio(iLin, 10));
                                                bonusPremiado[9] = 1;
                                                nBonus = 10;
                                            }
                                           
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// The eight lines: 1-3 take slots three apart (1,4,7), (2,5,8) and (3,6,9); 4-6 take
    /// consecutive triples (1,2,3), (4,5,6) and (7,8,9); 7 and 8 are the diagonals (1,5,9) and
    /// (3,5,7).
    /// </summary>
    public void calcula_premios()
    {
        this.calcpre3(1, 1, 4, 7);
        this.calcpre3(2, 2, 5, 8);
        this.calcpre3(3, 3, 6, 9);
        this.calcpre3(4, 1, 2, 3);
        this.calcpre3(5, 4, 5, 6);
        this.calcpre3(6, 7, 8, 9);
        this.calcpre3(7, 1, 5, 9);
        this.calcpre3(8, 3, 5, 7);
    }

    

    /// <summary>
    /// One winning line: linha is the line number and valor the figure, both one-based when created
    /// and zero-based after GeneratorSlost returns.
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
