/*
 * Produces each spin of a five-column, three-row slot board and prices it. Generate and
 * NewGenerate draw symbols into tabela through faixa. They score the board with calcula_premios,
 * which calls calcpre1 for five-cell lines and calcpre3 for three-cell column lines. They redraw
 * in a loop until the outcome passes checks against the jackpot flags, the bonus counters and
 * values read from Database. When a jackpot is released, paga_premio builds the board around a
 * forced winning line instead, and the result is copied into slotVal with premios shifted to
 * zero-based values. The GenerateCaldeirao, GenerateSinuca, GenerateRoleta and GenerateDado
 * methods then use the counters left by the last scoring to pick a bonus outcome.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One instance lives across scene loads. Every method works on shared public fields, so a generate
/// call must finish before slotVal, premios or the bonus counters are read.
/// </summary>
public class GeneratorNewSinuca : MonoBehaviour
{
	/// <summary>
	/// One winning line: linha is the line number and valor the symbol code that paid. Both are
	/// 1-based while scoring and are decremented once at the end of Generate or NewGenerate.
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

	/// <summary>
	/// Cached by GetInstance. Awake destroys any other copy, so this keeps pointing at the first
	/// object found.
	/// </summary>
	private static GeneratorNewSinuca instance;

	/// <summary>
	/// Bet per line. Every prize and bonus counter set in calcpre1 and calcpre3 is a multiple of
	/// it.
	/// </summary>
	public int aposta;

	public int creditos;

	public Database dbase;

	/// <summary>
	/// Scratch draws for one column. Entries 1 to 3 hold the random value that faixa turns into the
	/// symbol for that row, and entry 0 is not read.
	/// </summary>
	public int[] fech;

	public int linhas;

	public System.Random rand;

	/// <summary>
	/// Board of symbol codes 1 to 10. Cells 1 to 15 form the grid, with column c (0 to 4) owning
	/// cells 3c+1 to 3c+3 from top to bottom. Cell 0 is filled by Awake and randomizar but is never
	/// scored or copied to slotVal.
	/// </summary>
	public int[] tabela;

	/// <summary>
	/// Total line win in credits for the last scoring, rebuilt from zero by calcula_premios.
	/// </summary>
	public int nBonus;

	/// <summary>
	/// Bonus counters set by scoring: ctrba from symbol 5 lines, ctrbb from symbol 10 lines, and
	/// ctrbc and ctrbd from column lines of symbols 2 and 3. A non-zero value means that bonus was
	/// triggered on the current board.
	/// </summary>
	public int ctrba;

	public int ctrbb;

	public int ctrbc;

	public int ctrbd;

	/// <summary>
	/// Set only with aposta of at least 2: five 7s and four 7s need linhas 20 or more (saiuac1,
	/// saiuac2), five 8s need 25 or more (saiuac3), and five 9s need exactly 30 (saiuac4).
	/// </summary>
	public bool saiuac1;

	public bool saiuac2;

	public bool saiuac3;

	public bool saiuac4;

	/// <summary>
	/// Winning lines of the current board. It is replaced with a new list on each loop pass, so
	/// boards that were rejected leave no entries behind.
	/// </summary>
	public List<Premio> premios;

	public bool debug;

	/// <summary>
	/// Copied over tabela when debug is set and no jackpot is released, so it must hold at least 16
	/// entries.
	/// </summary>
	public int[] tabelaDebug;

	/// <summary>
	/// Once true, neither generate method releases another jackpot. Nothing in this class sets it
	/// back to false.
	/// </summary>
	public bool bPagouAcumulado;

	/// <summary>
	/// Drawn once in Awake from 0 to 49. A progressive jackpot can be released only when a call's
	/// own draw of 0 to 49 equals this, about one call in fifty.
	/// </summary>
	public int nsorte;

	/// <summary>
	/// Line mode that gates jackpots and pool feeding (20, 25 or 30). It is set from outside and is
	/// separate from linhas, which drives scoring.
	/// </summary>
	public int gameLines;

	public double porcetagenAtual;

	public int porcent;

	/// <summary>
	/// Final board for display as [column, row] with zero-based symbol codes, written at the end of
	/// each generate call.
	/// </summary>
	public int[,] slotVal = new int[5, 3];

	/// <summary>
	/// Looks up the object on first use and returns null if none exists in the scene.
	/// </summary>
	public static GeneratorNewSinuca GetInstance()
	{
		if (instance == null)
		{
			instance = UnityEngine.Object.FindObjectOfType<GeneratorNewSinuca>();
		}
		return instance;
	}

	public void Awake()
	{
		// Duplicates are destroyed, so only the first instance keeps its random generator,
		// Database and nsorte.
		if (GetInstance() != this)
		{
			UnityEngine.Object.Destroy(base.gameObject);
			return;
		}
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		rand = new System.Random();
		// Generate and NewGenerate use this Database. The bonus methods replace it with a new one
		// on each call.
		dbase = new Database();
		tabela = new int[16];
		fech = new int[4];
		nsorte = rand.Next(50);
		// Seeds a full board so that tabela holds valid symbols before the first spin.
		for (int i = 0; i < 16; i++)
		{
			tabela[i] = rand.Next(10) + 1;
		}
	}

	/// <summary>
	/// Older spin routine. It records the bet, lines and credits, then loops drawing boards until
	/// one is accepted, or breaks out early to pay a jackpot. dbase.downDificult(0) is read once
	/// per call. When it is true, the first column is forced and bonus triggers are accepted; when
	/// it is false, any board that sets a bonus counter is redrawn.
	/// </summary>
	public void Generate(int paramInt1, int paramInt2, int credito)
	{
		aposta = paramInt1;
		linhas = paramInt2;
		creditos = credito;
		// Drawn once per call and compared with nsorte, so the progressive check below gives the
		// same answer on every pass of the loop.
		int num = rand.Next(100);
		bool flag = dbase.downDificult(0);
		if (gameLines == 30)
		{
			dbase.IncSlot(4, 0.25f * (float)aposta);
		}
		int acumulado = 0;
		while (true)
		{
			premios = new List<Premio>();
			// A non-zero GetDestrava value releases a fixed jackpot. A value of 4 releases in any
			// mode, 2 or 3 need gameLines of 25 or more, and 1 needs exactly 30; other values fall
			// through to a normal draw.
			if (dbase.GetDestrava() > 0 && !bPagouAcumulado)
			{
				if (dbase.GetDestrava() == 4)
				{
					acumulado = 1;
					break;
				}
				if (dbase.GetDestrava() == 2 && gameLines >= 25 && !bPagouAcumulado)
				{
					acumulado = 2;
					break;
				}
				if (dbase.GetDestrava() == 3 && gameLines >= 25 && !bPagouAcumulado)
				{
					acumulado = 3;
					break;
				}
				if (dbase.GetDestrava() == 1 && gameLines == 30 && !bPagouAcumulado)
				{
					acumulado = 4;
					break;
				}
			}
			// Progressive release for the 9s jackpot. Pool 4 must reach 2500 per bet unit plus 100
			// × GetAcumulado(3), and the nsorte draw must match; for example, aposta 2 with
			// GetAcumulado(3) at 5 needs 5500.
			if (dbase.GetIncSlot(4) >= 2500 * aposta + dbase.GetAcumulado(3) * 100.0 && !bPagouAcumulado && num == nsorte && gameLines == 30)
			{
				acumulado = 5;
				break;
			}
			// Normal draw: each column loop fills rows 1 to 3 through faixa with its own bounds,
			// so symbol weights differ per column. In the first column, draws 0–1 give 7, 2–7 give
			// 10 and 8–12 give 1, up to 82–83 giving 5. Each draw's upper limit sits below the
			// last bound, so every cell gets a symbol.
			if (!flag)
			{
				for (int i = 1; i < 4; i++)
				{
					fech[i] = rand.Next(84);
					faixa(i, 0, 2, 8, 13, 21, 33, 52, 78, 80, 82, 85);
				}
				for (int j = 1; j < 4; j++)
				{
					fech[j] = rand.Next(85);
					faixa(j, 3, 3, 9, 14, 22, 34, 53, 79, 81, 83, 86);
				}
				for (int k = 1; k < 4; k++)
				{
					fech[k] = rand.Next(86);
					faixa(k, 6, 4, 10, 15, 23, 35, 54, 80, 82, 84, 87);
				}
				for (int l = 1; l < 4; l++)
				{
					fech[l] = rand.Next(85);
					faixa(l, 9, 3, 9, 14, 22, 34, 53, 79, 81, 83, 86);
				}
				for (int m = 1; m < 4; m++)
				{
					fech[m] = rand.Next(84);
					faixa(m, 12, 2, 8, 13, 21, 33, 52, 78, 80, 82, 85);
				}
			}
			else
			{
				// fech is fixed at 25, which falls in the 18 to 28 band, so every cell of the
				// first column becomes symbol 2.
				for (int n = 1; n < 4; n++)
				{
					fech[n] = 25;
					faixa(n, 0, 2, 9, 18, 29, 42, 57, 74, 77, 80, 85);
				}
				for (int num2 = 1; num2 < 4; num2++)
				{
					fech[num2] = rand.Next(85);
					faixa(num2, 3, 3, 10, 19, 30, 43, 58, 75, 78, 81, 86);
				}
				for (int num3 = 1; num3 < 4; num3++)
				{
					fech[num3] = rand.Next(86);
					faixa(num3, 6, 4, 11, 20, 31, 44, 59, 76, 79, 82, 87);
				}
				for (int num4 = 1; num4 < 4; num4++)
				{
					fech[num4] = rand.Next(85);
					faixa(num4, 9, 3, 10, 19, 30, 43, 58, 75, 78, 80, 86);
				}
				for (int num5 = 1; num5 < 4; num5++)
				{
					fech[num5] = rand.Next(84);
					faixa(num5, 12, 2, 9, 18, 29, 42, 57, 74, 77, 80, 85);
				}
			}
			// Scoring must follow the draw, because the checks below read the nBonus, ctrb and
			// saiuac values it sets.
			calcula_premios();
			// Redraws boards whose scoring set a saiuac flag that counts for the current
			// gameLines. All four flags count at 30, the first three at 25, and only saiuac1 and
			// saiuac2 otherwise.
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
			else if (saiuac1 || saiuac2)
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
			// Redraws when dbase.Sobra(nBonus) is negative and the win exceeds the total stake
			// aposta × linhas. A win up to the stake passes this test whatever Sobra returns.
			if (dbase.Sobra(nBonus) < 0 && nBonus > aposta * linhas)
			{
				Debug.Log("Bonus: " + nBonus + " evitado!");
				continue;
			}
			// Accepts when downDificult was true or no bonus counter was set. Otherwise the
			// triggered bonus is logged and the board is redrawn.
			if (flag || (ctrba <= 0 && ctrbb <= 0 && ctrbc <= 0 && ctrbd <= 0))
			{
				break;
			}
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
		}
		// Release paths rebuild tabela with paga_premio, mark the jackpot as paid and rescore.
		// premios was emptied at the top of the pass that broke out, so only the new board's lines
		// are listed.
		if (acumulado == 1)
		{
			Debug.Log("Acum. 5 aboboras Liberado!");
			paga_premio(7, 5);
			bPagouAcumulado = true;
			calcula_premios();
		}
		else if (acumulado == 2)
		{
			Debug.Log("Acum. 4 aboboras Liberado!");
			paga_premio(7, 4);
			bPagouAcumulado = true;
			calcula_premios();
		}
		else if (acumulado == 3)
		{
			Debug.Log("Acum. 5 capetas Liberado!");
			paga_premio(8, 5);
			bPagouAcumulado = true;
			calcula_premios();
		}
		else if (acumulado == 4)
		{
			Debug.Log("Acum. 5 magicos Liberado!");
			paga_premio(9, 5);
			bPagouAcumulado = true;
			calcula_premios();
		}
		else if (acumulado == 5)
		{
			paga_premio(9, 5);
			// The progressive path also calls SetIncSlot(4, 0) after paying.
			dbase.SetIncSlot(4, 0f);
			bPagouAcumulado = true;
			calcula_premios();
		}
		else if (debug)
		{
			Array.Copy(tabelaDebug, 0, tabela, 0, 16);
			premios = new List<Premio>();
			calcula_premios();
		}
		// Copies grid cells into [column, row] and shifts symbol codes down to 0–9. For example,
		// tabela[8], the middle of column 2, goes to slotVal[2, 1].
		slotVal[0, 0] = tabela[1] - 1;
		slotVal[0, 1] = tabela[2] - 1;
		slotVal[0, 2] = tabela[3] - 1;
		slotVal[1, 0] = tabela[4] - 1;
		slotVal[1, 1] = tabela[5] - 1;
		slotVal[1, 2] = tabela[6] - 1;
		slotVal[2, 0] = tabela[7] - 1;
		slotVal[2, 1] = tabela[8] - 1;
		slotVal[2, 2] = tabela[9] - 1;
		slotVal[3, 0] = tabela[10] - 1;
		slotVal[3, 1] = tabela[11] - 1;
		slotVal[3, 2] = tabela[12] - 1;
		slotVal[4, 0] = tabela[13] - 1;
		slotVal[4, 1] = tabela[14] - 1;
		slotVal[4, 2] = tabela[15] - 1;
		// The Premio objects are shifted in place exactly once per call. Reading premios before
		// this point gives 1-based values.
		for (int num6 = 0; num6 < premios.Count; num6++)
		{
			premios[num6].linha--;
			premios[num6].valor--;
		}
	}

	/// <summary>
	/// Newer spin routine. It feeds the jackpot and bonus pools in Database, then draws until the
	/// board passes the same jackpot-flag checks plus a pool test for each triggered bonus. Unlike
	/// Generate, it has four progressive releases and no forced column.
	/// </summary>
	public void NewGenerate(int paramInt1, int paramInt2, int credito)
	{
		aposta = paramInt1;
		linhas = paramInt2;
		creditos = credito;
		// As in Generate, there is one nsorte draw per call, fixed for every pass of the loop.
		int num = rand.Next(50);
		int saldo = dbase.getSaldo();
		int modoSlot = dbase.GetModoSlot();
		// Pools below zero are raised to zero before the feeding below, since the bonus methods
		// subtract from pools 6 to 8.
		confere_incrementos();
		int num2 = 0;
		// modoSlot sets the saldo limit num2: 80, 70, 60 or 50 for modes 1 to 4, and 70 otherwise.
		// When saldo is at or below it, bonus triggers are accepted without the pool test.
		if (modoSlot == 1)
		{
			num2 = 80;
		}
		else if (modoSlot == 2)
		{
			num2 = 70;
		}
		else if (modoSlot == 3)
		{
			num2 = 60;
		}
		else if (modoSlot == 4)
		{
			num2 = 50;
		}
		else
		{
			num2 = 70;
		}
		// Calls IncSlot with 0.25 × aposta for the jackpots the mode can pay: pool 3 at 20 lines,
		// pools 1 to 3 at 25, and all four at 30. Other gameLines values feed none of them.
		if (gameLines == 20)
		{
			dbase.IncSlot(3, 0.25f * (float)aposta);
		}
		else if (gameLines == 25)
		{
			dbase.IncSlot(1, 0.25f * (float)aposta);
			dbase.IncSlot(2, 0.25f * (float)aposta);
			dbase.IncSlot(3, 0.25f * (float)aposta);
		}
		else if (gameLines == 30)
		{
			dbase.IncSlot(1, 0.25f * (float)aposta);
			dbase.IncSlot(2, 0.25f * (float)aposta);
			dbase.IncSlot(3, 0.25f * (float)aposta);
			dbase.IncSlot(4, 0.25f * (float)aposta);
		}
		// Pool 5 is fed only with 20 or more lines, while pools 6 to 9 get one unit on every spin.
		if (linhas >= 20)
		{
			dbase.IncSlot(5, 1f);
		}
		dbase.IncSlot(6, 1f);
		dbase.IncSlot(7, 1f);
		dbase.IncSlot(8, 1f);
		dbase.IncSlot(9, 1f);
		int acumulado = 0;
		while (true)
		{
			premios = new List<Premio>();
			if (dbase.GetDestrava() > 0 && !bPagouAcumulado)
			{
				if (dbase.GetDestrava() == 4)
				{
					acumulado = 1;
					break;
				}
				if (dbase.GetDestrava() == 2 && gameLines >= 25 && !bPagouAcumulado)
				{
					acumulado = 2;
					break;
				}
				if (dbase.GetDestrava() == 3 && gameLines >= 25 && !bPagouAcumulado)
				{
					acumulado = 3;
					break;
				}
				if (dbase.GetDestrava() == 1 && gameLines == 30 && !bPagouAcumulado)
				{
					acumulado = 4;
					break;
				}
			}
			// Progressive releases in priority order. Pools 1 and 2 need 2500 per bet unit plus
			// 100 × GetAcumulado(0 or 1) and 25 or more lines; pool 3 needs 12000 per unit plus
			// 100 × GetAcumulado(2) in any mode; pool 4 needs 2500 per unit with 30 lines. All of
			// them need the nsorte match.
			if (dbase.GetIncSlot(1) >= 2500 * aposta + dbase.GetAcumulado(0) * 100.0 && !bPagouAcumulado && num == nsorte && gameLines >= 25)
			{
				acumulado = 5;
				break;
			}
			if (dbase.GetIncSlot(2) >= 2500 * aposta + dbase.GetAcumulado(1) * 100.0 && !bPagouAcumulado && num == nsorte && gameLines >= 25)
			{
				acumulado = 6;
				break;
			}
			if (dbase.GetIncSlot(3) >= 12000 * aposta + dbase.GetAcumulado(2) * 100.0 && !bPagouAcumulado && num == nsorte)
			{
				acumulado = 7;
				break;
			}
			if (dbase.GetIncSlot(4) >= 2500 * aposta + dbase.GetAcumulado(3) * 100.0 && !bPagouAcumulado && num == nsorte && gameLines == 30)
			{
				acumulado = 8;
				break;
			}
			// Every column uses the bounds of the forced branch in Generate, but the first column
			// is drawn at random here.
			for (int i = 1; i < 4; i++)
			{
				fech[i] = rand.Next(84);
				faixa(i, 0, 2, 9, 18, 29, 42, 57, 74, 77, 80, 85);
			}
			for (int j = 1; j < 4; j++)
			{
				fech[j] = rand.Next(85);
				faixa(j, 3, 3, 10, 19, 30, 43, 58, 75, 78, 81, 86);
			}
			for (int k = 1; k < 4; k++)
			{
				fech[k] = rand.Next(86);
				faixa(k, 6, 4, 11, 20, 31, 44, 59, 76, 79, 82, 87);
			}
			for (int l = 1; l < 4; l++)
			{
				fech[l] = rand.Next(85);
				faixa(l, 9, 3, 10, 19, 30, 43, 58, 75, 78, 80, 86);
			}
			for (int m = 1; m < 4; m++)
			{
				fech[m] = rand.Next(84);
				faixa(m, 12, 2, 9, 18, 29, 42, 57, 74, 77, 80, 85);
			}
			calcula_premios();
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
			else if (saiuac1 || saiuac2)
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
			// A board is kept when Sobra allows the win or the win is at most aposta × linhas. It
			// then also needs saldo ≤ num2, no bonus triggered, or pool cover for each triggered
			// bonus: pool 5 ≥ 380 × ctrba, pool 6 ≥ 200 × ctrbb, pool 7 ≥ 15 × nBonus and pool 8 ≥
			// 6 × nBonus. For example, ctrba of 2 alone needs pool 5 at 760 or more. Any other
			// board is redrawn.
			if (dbase.Sobra(nBonus) >= 0 || !(nBonus > aposta * linhas))
			{
				if (saldo <= num2 || (ctrba <= 0 && ctrbb <= 0 && ctrbc <= 0 && ctrbd <= 0) || ((ctrba <= 0 || (float)dbase.GetIncSlot(5) >= 380f * (float)ctrba) && (ctrbb <= 0 || (float)dbase.GetIncSlot(6) >= 200f * (float)ctrbb) && (ctrbc <= 0 || (float)dbase.GetIncSlot(7) >= (float)nBonus * 15f) && (ctrbd <= 0 || (float)dbase.GetIncSlot(8) >= (float)nBonus * 6f)))
				{
					break;
				}
			}
		}
		if (acumulado == 1)
		{
			Debug.Log("Acum. 5 aboboras Liberado!");
			paga_premio(7, 5);
			bPagouAcumulado = true;
			calcula_premios();
		}
		else if (acumulado == 2)
		{
			Debug.Log("Acum. 4 aboboras Liberado!");
			paga_premio(7, 4);
			bPagouAcumulado = true;
			calcula_premios();
		}
		else if (acumulado == 3)
		{
			Debug.Log("Acum. 5 capetas Liberado!");
			paga_premio(8, 5);
			bPagouAcumulado = true;
			calcula_premios();
		}
		else if (acumulado == 4)
		{
			Debug.Log("Acum. 5 magicos Liberado!");
			paga_premio(9, 5);
			bPagouAcumulado = true;
			calcula_premios();
		}
		else if (acumulado == 5)
		{
			// Progressive paths zero the pool that paid, but set bPagouAcumulado only if rescoring
			// confirms the matching saiuac flag, which needs aposta of 2 or more and enough
			// linhas. Here four 7s are forced, so saiuac2 is the flag checked.
			paga_premio(7, 4);
			dbase.SetIncSlot(1, 0f);
			calcula_premios();
			if (saiuac2)
			{
				bPagouAcumulado = true;
			}
		}
		else if (acumulado == 6)
		{
			paga_premio(8, 5);
			dbase.SetIncSlot(2, 0f);
			calcula_premios();
			if (saiuac3)
			{
				bPagouAcumulado = true;
			}
		}
		else if (acumulado == 7)
		{
			paga_premio(7, 5);
			dbase.SetIncSlot(3, 0f);
			calcula_premios();
			if (saiuac1)
			{
				bPagouAcumulado = true;
			}
		}
		else if (acumulado == 8)
		{
			paga_premio(9, 5);
			dbase.SetIncSlot(4, 0f);
			calcula_premios();
			if (saiuac4)
			{
				bPagouAcumulado = true;
			}
		}
		else if (debug)
		{
			Array.Copy(tabelaDebug, 0, tabela, 0, 16);
			premios = new List<Premio>();
			calcula_premios();
		}
		slotVal[0, 0] = tabela[1] - 1;
		slotVal[0, 1] = tabela[2] - 1;
		slotVal[0, 2] = tabela[3] - 1;
		slotVal[1, 0] = tabela[4] - 1;
		slotVal[1, 1] = tabela[5] - 1;
		slotVal[1, 2] = tabela[6] - 1;
		slotVal[2, 0] = tabela[7] - 1;
		slotVal[2, 1] = tabela[8] - 1;
		slotVal[2, 2] = tabela[9] - 1;
		slotVal[3, 0] = tabela[10] - 1;
		slotVal[3, 1] = tabela[11] - 1;
		slotVal[3, 2] = tabela[12] - 1;
		slotVal[4, 0] = tabela[13] - 1;
		slotVal[4, 1] = tabela[14] - 1;
		slotVal[4, 2] = tabela[15] - 1;
		for (int n = 0; n < premios.Count; n++)
		{
			premios[n].linha--;
			premios[n].valor--;
		}
	}

	/// <summary>
	/// Picks a cauldron bonus level from 0 to 4 using the stake units ctrbb + nBonus; paramInt1 of
	/// 1 selects the smaller multiplier tables.
	/// </summary>
	public int GenerateCaldeirao(int paramInt1)
	{
		int paramInt2 = ctrbb + nBonus;
		dbase = new Database();
		int num;
		// With GetMatematicaSlot at 1, the level is the first tier, from the highest multiplier
		// down, where any of the three Database tests passes. For example, with paramInt1 at 1, a
		// pass at 200 × units gives 4, a pass at 150 gives 3, and so on down to 75 giving 1; if
		// none pass, the level is 0.
		if (dbase.GetMatematicaSlot() == 1)
		{
			int num2 = rand.Next(120);
			if (paramInt1 == 1)
			{
				if (dbase.Sobra(200 * paramInt2) > 0 || creditos + 200 * paramInt2 < dbase.GetDificulBonus() || dbase.porcentagemAtual(200 * paramInt2) < dbase.dificul())
				{
					num = 4;
				}
				else if (dbase.Sobra(150 * paramInt2) > 0 || creditos + 150 * paramInt2 < dbase.GetDificulBonus() || dbase.porcentagemAtual(150 * paramInt2) < dbase.dificul())
				{
					num = 3;
				}
				else if (dbase.Sobra(100 * paramInt2) > 0 || creditos + 100 * paramInt2 < dbase.GetDificulBonus() || dbase.porcentagemAtual(100 * paramInt2) < dbase.dificul())
				{
					num = 2;
				}
				else if (dbase.Sobra(75 * paramInt2) > 0 || creditos + 75 * paramInt2 < dbase.GetDificulBonus() || dbase.porcentagemAtual(75 * paramInt2) < dbase.dificul())
				{
					num = 1;
				}
				else
				{
					num = 0;
				}
			}
			else if (dbase.Sobra(1000 * paramInt2) > 0 || creditos + 1000 * paramInt2 < dbase.GetDificulBonus() || dbase.porcentagemAtual(1000 * paramInt2) < dbase.dificul())
			{
				num = 4;
			}
			else if (dbase.Sobra(500 * paramInt2) > 0 || creditos + 500 * paramInt2 < dbase.GetDificulBonus() || dbase.porcentagemAtual(500 * paramInt2) < dbase.dificul())
			{
				num = 3;
			}
			else if (dbase.Sobra(250 * paramInt2) > 0 || creditos + 250 * paramInt2 < dbase.GetDificulBonus() || dbase.porcentagemAtual(250 * paramInt2) < dbase.dificul())
			{
				num = 2;
			}
			else if (dbase.Sobra(200 * paramInt2) > 0 || creditos + 200 * paramInt2 < dbase.GetDificulBonus() || dbase.porcentagemAtual(200 * paramInt2) < dbase.dificul())
			{
				num = 1;
			}
			else
			{
				num = 0;
			}
			Debug.Log("Cald I: " + num);
			// A level 4 is kept when rand.Next(10) returns 0 to 5, six times in ten. Otherwise it
			// drops to a uniform draw from 0 to 3.
			if (num == 4)
			{
				if (rand.Next(10) < 6)
				{
					num = 4;
				}
				else
				{
					num = rand.Next(num);
				}
			}
			Debug.Log("Cald F: " + num);
		}
		else
		{
			int num3;
			// Otherwise the level is weighted. With paramInt1 at 1, the chances are 25% for 4, 15%
			// for 3 and 20% each for 2, 1 and 0; otherwise they are 5%, 10%, 25%, 35% and 25%.
			// num3 is the cost charged for the chosen level.
			if (paramInt1 == 1)
			{
				int num2 = rand.Next(100);
				if (num2 < 25)
				{
					num = 4;
					num3 = 0;
				}
				else if (num2 < 40)
				{
					num = 3;
					num3 = 150;
				}
				else if (num2 < 60)
				{
					num = 2;
					num3 = 100;
				}
				else if (num2 < 80)
				{
					num = 1;
					num3 = 75;
				}
				else
				{
					num = 0;
					num3 = 50;
				}
			}
			else
			{
				int num2 = rand.Next(100);
				if (num2 < 5)
				{
					num = 4;
					num3 = 1000;
				}
				else if (num2 < 15)
				{
					num = 3;
					num3 = 500;
				}
				else if (num2 < 40)
				{
					num = 2;
					num3 = 250;
				}
				else if (num2 < 75)
				{
					num = 1;
					num3 = 200;
				}
				else
				{
					num = 0;
					num3 = 150;
				}
			}
			// Charges pool 6 num3 × ctrbb, the same pool NewGenerate tests against 200 × ctrbb.
			// For example, level 2 with paramInt1 at 1 and ctrbb at 2 subtracts 200. The pool can
			// go below zero here until confere_incrementos runs.
			int num4 = (int)dbase.GetIncSlot(6);
			int value = num3 * ctrbb;
			dbase.SetIncSlot(6, num4 - value);
		}
		return num;
	}

	/// <summary>
	/// Starts at ctrbb + nBonus and steps up by one while dbase.Sobra gives more than 1, then
	/// returns the first value where it does not. If the starting value already gives 1 or less, it
	/// is returned unchanged.
	/// </summary>
	public int GenerateSinuca(int paramInt1)
	{
		int num = ctrbb + nBonus;
		dbase = new Database();
		int result = 0;
		while (dbase.Sobra(num) > 1)
		{
			num++;
		}
		result = num;
		return result;
	}

	/// <summary>
	/// Returns a roulette result based on the stake units ctrbc + nBonus.
	/// </summary>
	public int GenerateRoleta()
	{
		int num = ctrbc + nBonus;
		dbase = new Database();
		int result;
		if (dbase.GetMatematicaSlot() == 1)
		{
			int i;
			// Finds the first multiplier i from 0 to 22 at which a Database test fails; if none
			// fails, i ends at 23. The result is a uniform draw below i, so i of 5 gives 0 to 4,
			// and i of 0 gives 0 because Random.Next(0) returns 0.
			for (i = 0; i < 23; i++)
			{
				if (dbase.Sobra(num * i) < 0 || creditos + nBonus * i + ctrbc > dbase.GetDificulBonus() || dbase.porcentagemAtual(num * i) > dbase.dificul())
				{
					break;
				}
			}
			Debug.Log("Roleta I: " + i);
			result = rand.Next(i);
			Debug.Log("Roleta F: " + result);
		}
		else
		{
			// Otherwise the result is uniform from 0 to 14, and pool 7 is charged result × ctrbc.
			result = rand.Next(15);
			int num2 = (int)dbase.GetIncSlot(7);
			int value = result * ctrbc;
			dbase.SetIncSlot(7, num2 - value);
		}
		return result;
	}

	/// <summary>
	/// Returns a dice result from 0 to 5 based on the stake units ctrbd + nBonus.
	/// </summary>
	public int GenerateDado()
	{
		int num = 0;
		int num2 = ctrbd + nBonus;
		dbase = new Database();
		if (dbase.GetMatematicaSlot() == 1)
		{
			int i;
			// Scans multipliers 0 to 4. Only if none fails, so that i reaches 5, does the result
			// become 5 with chance 6 in 25, or otherwise a uniform 0 to 4. Any earlier failure
			// leaves the result at 0.
			for (i = 0; i < 5; i++)
			{
				if (dbase.Sobra(num2 * i) < 0 || creditos + nBonus * i + ctrbd > dbase.GetDificulBonus() || dbase.porcentagemAtual(num2 * i) > dbase.dificul())
				{
					break;
				}
			}
			Debug.Log("Dado I: " + i);
			if (i == 5)
			{
				if (rand.Next(25) < 6)
				{
					num = 5;
				}
				else
				{
					num = rand.Next(i);
				}
			}
			Debug.Log("Dado F: " + num);
		}
		else
		{
			// Otherwise the draw is weighted over 120: 25 for 5, 15 for 4, and 20 each for 3, 2, 1
			// and 0. Pool 8 is charged (result + 1) × ctrbd, so even a result of 0 costs ctrbd.
			int num3 = rand.Next(120);
			if (num3 < 25)
			{
				num = 5;
			}
			else if (num3 < 40)
			{
				num = 4;
			}
			else if (num3 < 60)
			{
				num = 3;
			}
			else if (num3 < 80)
			{
				num = 2;
			}
			else if (num3 < 100)
			{
				num = 1;
			}
			else
			{
				num = 0;
			}
			int num4 = (int)dbase.GetIncSlot(8);
			int value = (num + 1) * ctrbd;
			dbase.SetIncSlot(8, num4 - value);
		}
		return num;
	}

	/// <summary>
	/// Raises pools 1 to 9 to zero when they are below it; pool 0 is not touched.
	/// </summary>
	public void confere_incrementos()
	{
		for (int i = 1; i < 10; i++)
		{
			if (dbase.GetIncSlot(i) < 0f)
			{
				dbase.SetIncSlot(i, 0f);
			}
		}
	}

	/// <summary>
	/// Rescores tabela from scratch. It clears the prize total, bonus counters and jackpot flags,
	/// then checks each active payline once. Callers must reset premios first, because this method
	/// only appends to it.
	/// </summary>
	public void calcula_premios()
	{
		nBonus = 0;
		ctrba = 0;
		ctrbb = 0;
		ctrbc = 0;
		ctrbd = 0;
		saiuac1 = false;
		saiuac2 = false;
		saiuac3 = false;
		saiuac4 = false;
		calcpre1(1, 2, 5, 8, 11, 14);
		if (linhas > 1)
		{
			calcpre1(2, 1, 4, 7, 10, 13);
			calcpre1(3, 3, 6, 9, 12, 15);
			calcpre1(4, 1, 5, 9, 11, 13);
			calcpre1(5, 3, 5, 7, 11, 15);
		}
		if (linhas > 5)
		{
			calcpre1(6, 1, 4, 8, 12, 15);
			calcpre1(7, 3, 6, 8, 10, 13);
			calcpre1(8, 2, 6, 9, 12, 14);
			calcpre1(9, 2, 4, 7, 10, 14);
		}
		if (linhas > 9)
		{
			calcpre1(10, 2, 4, 8, 12, 14);
			calcpre1(11, 2, 6, 8, 10, 14);
			calcpre1(12, 3, 5, 7, 10, 13);
			calcpre1(13, 1, 5, 9, 12, 15);
			calcpre1(14, 1, 4, 7, 11, 15);
			calcpre1(15, 3, 6, 9, 11, 13);
		}
		if (linhas > 15)
		{
			calcpre1(16, 1, 4, 7, 10, 14);
			calcpre1(17, 3, 6, 9, 12, 14);
			calcpre1(18, 2, 4, 7, 10, 13);
			calcpre1(19, 2, 6, 9, 12, 15);
			calcpre1(20, 3, 5, 8, 11, 13);
		}
		if (linhas > 20)
		{
			calcpre3(21, 1, 2, 3);
			calcpre3(22, 4, 5, 6);
			calcpre3(23, 7, 8, 9);
			calcpre3(24, 10, 11, 12);
			calcpre3(25, 13, 14, 15);
		}
		if (linhas > 25)
		{
			calcpre1(26, 1, 5, 8, 12, 14);
			calcpre1(27, 2, 5, 9, 11, 14);
			calcpre1(28, 2, 5, 7, 11, 14);
			calcpre1(29, 2, 4, 8, 11, 14);
			calcpre1(30, 1, 5, 8, 11, 15);
		}
	}

	public int Porcent(double valor)
	{
		int result = 0;
		if (valor <= 50.0)
		{
			result = 0;
		}
		else if (valor <= 30.0)
		{
			result = 1;
		}
		else if (valor <= 20.0)
		{
			result = 2;
		}
		return result;
	}

	/// <summary>
	/// Scores one five-cell line, where iPar1 is the line number and iPar2 to iPar6 are its cells
	/// from left to right. Symbols are tested in order 1 to 10, and within a symbol from five
	/// matches down to three. The first match adds one Premio and stops, so a line pays at most
	/// once.
	/// </summary>
	public void calcpre1(int iPar1, int iPar2, int iPar3, int iPar4, int iPar5, int iPar6)
	{
		// Symbol 1 pays for any 3, 4 or 5 positions: 10, 50 or 200 × aposta. For example, aposta 2
		// with positions 1, 3 and 4 showing 1 adds 20.
		if (tabela[iPar2] == 1 && tabela[iPar3] == 1 && tabela[iPar4] == 1 && tabela[iPar5] == 1 && tabela[iPar6] == 1)
		{
			nBonus += aposta * 200;
			premios.Add(new Premio(iPar1, 1));
		}
		else if ((tabela[iPar2] == 1 && tabela[iPar3] == 1 && tabela[iPar4] == 1 && tabela[iPar5] == 1) || (tabela[iPar2] == 1 && tabela[iPar3] == 1 && tabela[iPar4] == 1 && tabela[iPar6] == 1) || (tabela[iPar2] == 1 && tabela[iPar3] == 1 && tabela[iPar5] == 1 && tabela[iPar6] == 1) || (tabela[iPar2] == 1 && tabela[iPar4] == 1 && tabela[iPar5] == 1 && tabela[iPar6] == 1) || (tabela[iPar3] == 1 && tabela[iPar4] == 1 && tabela[iPar5] == 1 && tabela[iPar6] == 1))
		{
			nBonus += aposta * 50;
			premios.Add(new Premio(iPar1, 1));
		}
		else if ((tabela[iPar2] == 1 && tabela[iPar3] == 1 && tabela[iPar4] == 1) || (tabela[iPar2] == 1 && tabela[iPar3] == 1 && tabela[iPar5] == 1) || (tabela[iPar2] == 1 && tabela[iPar3] == 1 && tabela[iPar6] == 1) || (tabela[iPar2] == 1 && tabela[iPar4] == 1 && tabela[iPar5] == 1) || (tabela[iPar2] == 1 && tabela[iPar4] == 1 && tabela[iPar6] == 1) || (tabela[iPar2] == 1 && tabela[iPar5] == 1 && tabela[iPar6] == 1) || (tabela[iPar3] == 1 && tabela[iPar4] == 1 && tabela[iPar5] == 1) || (tabela[iPar3] == 1 && tabela[iPar4] == 1 && tabela[iPar6] == 1) || (tabela[iPar3] == 1 && tabela[iPar5] == 1 && tabela[iPar6] == 1) || (tabela[iPar4] == 1 && tabela[iPar5] == 1 && tabela[iPar6] == 1))
		{
			nBonus += aposta * 10;
			premios.Add(new Premio(iPar1, 1));
		}
		else if (tabela[iPar2] == 2 && tabela[iPar3] == 2 && tabela[iPar4] == 2 && tabela[iPar5] == 2 && tabela[iPar6] == 2)
		{
			// Symbols 2, 3, 4 and 6 pay for five or any four, but their three-symbol prizes count
			// only adjacent runs at positions 1–3, 2–4 or 3–5. Symbol 4 has no three-symbol prize.
			nBonus += aposta * 150;
			premios.Add(new Premio(iPar1, 2));
		}
		else if ((tabela[iPar2] == 2 && tabela[iPar3] == 2 && tabela[iPar4] == 2 && tabela[iPar5] == 2) || (tabela[iPar2] == 2 && tabela[iPar3] == 2 && tabela[iPar4] == 2 && tabela[iPar6] == 2) || (tabela[iPar2] == 2 && tabela[iPar3] == 2 && tabela[iPar5] == 2 && tabela[iPar6] == 2) || (tabela[iPar2] == 2 && tabela[iPar4] == 2 && tabela[iPar5] == 2 && tabela[iPar6] == 2) || (tabela[iPar3] == 2 && tabela[iPar4] == 2 && tabela[iPar5] == 2 && tabela[iPar6] == 2))
		{
			nBonus += aposta * 100;
			premios.Add(new Premio(iPar1, 2));
		}
		else if ((tabela[iPar2] == 2 && tabela[iPar3] == 2 && tabela[iPar4] == 2) || (tabela[iPar3] == 2 && tabela[iPar4] == 2 && tabela[iPar5] == 2) || (tabela[iPar4] == 2 && tabela[iPar5] == 2 && tabela[iPar6] == 2))
		{
			nBonus += aposta * 7;
			premios.Add(new Premio(iPar1, 2));
		}
		else if (tabela[iPar2] == 3 && tabela[iPar3] == 3 && tabela[iPar4] == 3 && tabela[iPar5] == 3 && tabela[iPar6] == 3)
		{
			nBonus += aposta * 75;
			premios.Add(new Premio(iPar1, 3));
		}
		else if ((tabela[iPar2] == 3 && tabela[iPar3] == 3 && tabela[iPar4] == 3 && tabela[iPar5] == 3) || (tabela[iPar2] == 3 && tabela[iPar3] == 3 && tabela[iPar4] == 3 && tabela[iPar6] == 3) || (tabela[iPar2] == 3 && tabela[iPar3] == 3 && tabela[iPar5] == 3 && tabela[iPar6] == 3) || (tabela[iPar2] == 3 && tabela[iPar4] == 3 && tabela[iPar5] == 3 && tabela[iPar6] == 3) || (tabela[iPar3] == 3 && tabela[iPar4] == 3 && tabela[iPar5] == 3 && tabela[iPar6] == 3))
		{
			nBonus += aposta * 30;
			premios.Add(new Premio(iPar1, 3));
		}
		else if ((tabela[iPar2] == 3 && tabela[iPar3] == 3 && tabela[iPar4] == 3) || (tabela[iPar3] == 3 && tabela[iPar4] == 3 && tabela[iPar5] == 3) || (tabela[iPar4] == 3 && tabela[iPar5] == 3 && tabela[iPar6] == 3))
		{
			// For this symbol, the middle run 2–4 pays 2 × aposta and either end run pays 5 ×;
			// symbol 6 below follows the same split.
			if (tabela[iPar2] == 3 && tabela[iPar3] == 3 && tabela[iPar4] == 3)
			{
				nBonus += aposta * 5;
				premios.Add(new Premio(iPar1, 3));
			}
			else if (tabela[iPar3] == 3 && tabela[iPar4] == 3 && tabela[iPar5] == 3)
			{
				nBonus += aposta * 2;
				premios.Add(new Premio(iPar1, 3));
			}
			else if (tabela[iPar4] == 3 && tabela[iPar5] == 3 && tabela[iPar6] == 3)
			{
				nBonus += aposta * 5;
				premios.Add(new Premio(iPar1, 3));
			}
		}
		else if (tabela[iPar2] == 4 && tabela[iPar3] == 4 && tabela[iPar4] == 4 && tabela[iPar5] == 4 && tabela[iPar6] == 4)
		{
			nBonus += aposta * 30;
			premios.Add(new Premio(iPar1, 4));
		}
		else if ((tabela[iPar2] == 4 && tabela[iPar3] == 4 && tabela[iPar4] == 4 && tabela[iPar5] == 4) || (tabela[iPar2] == 4 && tabela[iPar3] == 4 && tabela[iPar4] == 4 && tabela[iPar6] == 4) || (tabela[iPar2] == 4 && tabela[iPar3] == 4 && tabela[iPar5] == 4 && tabela[iPar6] == 4) || (tabela[iPar2] == 4 && tabela[iPar4] == 4 && tabela[iPar5] == 4 && tabela[iPar6] == 4) || (tabela[iPar3] == 4 && tabela[iPar4] == 4 && tabela[iPar5] == 4 && tabela[iPar6] == 4))
		{
			nBonus += aposta * 2;
			premios.Add(new Premio(iPar1, 4));
		}
		else if (tabela[iPar2] == 5 && tabela[iPar3] == 5 && tabela[iPar4] == 5 && tabela[iPar5] == 5 && tabela[iPar6] == 5)
		{
			nBonus += aposta * 2000;
			premios.Add(new Premio(iPar1, 5));
		}
		else if ((tabela[iPar2] == 5 && tabela[iPar3] == 5 && tabela[iPar4] == 5 && tabela[iPar5] == 5) || (tabela[iPar2] == 5 && tabela[iPar3] == 5 && tabela[iPar4] == 5 && tabela[iPar6] == 5) || (tabela[iPar2] == 5 && tabela[iPar3] == 5 && tabela[iPar5] == 5 && tabela[iPar6] == 5) || (tabela[iPar2] == 5 && tabela[iPar4] == 5 && tabela[iPar5] == 5 && tabela[iPar6] == 5) || (tabela[iPar3] == 5 && tabela[iPar4] == 5 && tabela[iPar5] == 5 && tabela[iPar6] == 5))
		{
			// Four or three 5s pay no credits but add 2 × or 1 × aposta to ctrba, which triggers
			// that bonus. Five 5s pay 2000 × aposta instead.
			ctrba += 2 * aposta;
			premios.Add(new Premio(iPar1, 5));
		}
		else if ((tabela[iPar2] == 5 && tabela[iPar3] == 5 && tabela[iPar4] == 5) || (tabela[iPar3] == 5 && tabela[iPar4] == 5 && tabela[iPar5] == 5) || (tabela[iPar4] == 5 && tabela[iPar5] == 5 && tabela[iPar6] == 5))
		{
			ctrba += aposta;
			premios.Add(new Premio(iPar1, 5));
		}
		else if (tabela[iPar2] == 6 && tabela[iPar3] == 6 && tabela[iPar4] == 6 && tabela[iPar5] == 6 && tabela[iPar6] == 6)
		{
			nBonus += aposta * 30;
			premios.Add(new Premio(iPar1, 6));
		}
		else if ((tabela[iPar2] == 6 && tabela[iPar3] == 6 && tabela[iPar4] == 6 && tabela[iPar5] == 6) || (tabela[iPar2] == 6 && tabela[iPar3] == 6 && tabela[iPar4] == 6 && tabela[iPar6] == 6) || (tabela[iPar2] == 6 && tabela[iPar3] == 6 && tabela[iPar5] == 6 && tabela[iPar6] == 6) || (tabela[iPar2] == 6 && tabela[iPar4] == 6 && tabela[iPar5] == 6 && tabela[iPar6] == 6) || (tabela[iPar3] == 6 && tabela[iPar4] == 6 && tabela[iPar5] == 6 && tabela[iPar6] == 6))
		{
			nBonus += aposta * 7;
			premios.Add(new Premio(iPar1, 6));
		}
		else if ((tabela[iPar2] == 6 && tabela[iPar3] == 6 && tabela[iPar4] == 6) || (tabela[iPar3] == 6 && tabela[iPar4] == 6 && tabela[iPar5] == 6) || (tabela[iPar4] == 6 && tabela[iPar5] == 6 && tabela[iPar6] == 6))
		{
			if (tabela[iPar2] == 6 && tabela[iPar3] == 6 && tabela[iPar4] == 6)
			{
				nBonus += aposta * 5;
				premios.Add(new Premio(iPar1, 6));
			}
			else if (tabela[iPar3] == 6 && tabela[iPar4] == 6 && tabela[iPar5] == 6)
			{
				nBonus += aposta * 2;
				premios.Add(new Premio(iPar1, 6));
			}
			else if (tabela[iPar4] == 6 && tabela[iPar5] == 6 && tabela[iPar6] == 6)
			{
				nBonus += aposta * 5;
				premios.Add(new Premio(iPar1, 6));
			}
		}
		else if (tabela[iPar2] == 7 && tabela[iPar3] == 7 && tabela[iPar4] == 7 && tabela[iPar5] == 7 && tabela[iPar6] == 7)
		{
			nBonus += aposta * 10000;
			premios.Add(new Premio(iPar1, 7));
			// Jackpot flags are raised only with aposta of at least 2 and enough lines. The
			// generate loops redraw boards carrying these flags unless a jackpot is being
			// released.
			if (aposta >= 2 && linhas >= 20)
			{
				saiuac1 = true;
			}
		}
		else if ((tabela[iPar2] == 7 && tabela[iPar3] == 7 && tabela[iPar4] == 7 && tabela[iPar5] == 7) || (tabela[iPar2] == 7 && tabela[iPar3] == 7 && tabela[iPar4] == 7 && tabela[iPar6] == 7) || (tabela[iPar2] == 7 && tabela[iPar3] == 7 && tabela[iPar5] == 7 && tabela[iPar6] == 7) || (tabela[iPar2] == 7 && tabela[iPar4] == 7 && tabela[iPar5] == 7 && tabela[iPar6] == 7) || (tabela[iPar3] == 7 && tabela[iPar4] == 7 && tabela[iPar5] == 7 && tabela[iPar6] == 7))
		{
			nBonus += aposta * 2000;
			premios.Add(new Premio(iPar1, 7));
			if (aposta >= 2 && linhas >= 20)
			{
				saiuac2 = true;
			}
		}
		else if ((tabela[iPar2] == 7 && tabela[iPar3] == 7 && tabela[iPar4] == 7) || (tabela[iPar2] == 7 && tabela[iPar3] == 7 && tabela[iPar5] == 7) || (tabela[iPar2] == 7 && tabela[iPar3] == 7 && tabela[iPar6] == 7) || (tabela[iPar2] == 7 && tabela[iPar4] == 7 && tabela[iPar5] == 7) || (tabela[iPar2] == 7 && tabela[iPar4] == 7 && tabela[iPar6] == 7) || (tabela[iPar2] == 7 && tabela[iPar5] == 7 && tabela[iPar6] == 7) || (tabela[iPar3] == 7 && tabela[iPar4] == 7 && tabela[iPar5] == 7) || (tabela[iPar3] == 7 && tabela[iPar4] == 7 && tabela[iPar6] == 7) || (tabela[iPar3] == 7 && tabela[iPar5] == 7 && tabela[iPar6] == 7) || (tabela[iPar4] == 7 && tabela[iPar5] == 7 && tabela[iPar6] == 7))
		{
			nBonus += aposta * 200;
			premios.Add(new Premio(iPar1, 7));
		}
		else if (tabela[iPar2] == 8 && tabela[iPar3] == 8 && tabela[iPar4] == 8 && tabela[iPar5] == 8 && tabela[iPar6] == 8)
		{
			nBonus += aposta * 2000;
			premios.Add(new Premio(iPar1, 8));
			if (aposta >= 2 && linhas >= 25)
			{
				saiuac3 = true;
			}
		}
		else if ((tabela[iPar2] == 8 && tabela[iPar3] == 8 && tabela[iPar4] == 8 && tabela[iPar5] == 8) || (tabela[iPar2] == 8 && tabela[iPar3] == 8 && tabela[iPar4] == 8 && tabela[iPar6] == 8) || (tabela[iPar2] == 8 && tabela[iPar3] == 8 && tabela[iPar5] == 8 && tabela[iPar6] == 8) || (tabela[iPar2] == 8 && tabela[iPar4] == 8 && tabela[iPar5] == 8 && tabela[iPar6] == 8) || (tabela[iPar3] == 8 && tabela[iPar4] == 8 && tabela[iPar5] == 8 && tabela[iPar6] == 8))
		{
			nBonus += aposta * 1000;
			premios.Add(new Premio(iPar1, 8));
		}
		else if ((tabela[iPar2] == 8 && tabela[iPar3] == 8 && tabela[iPar4] == 8) || (tabela[iPar3] == 8 && tabela[iPar4] == 8 && tabela[iPar5] == 8) || (tabela[iPar4] == 8 && tabela[iPar5] == 8 && tabela[iPar6] == 8))
		{
			nBonus += aposta * 500;
			premios.Add(new Premio(iPar1, 8));
		}
		else if ((tabela[iPar2] == 8 && tabela[iPar3] == 8 && tabela[iPar4] == 8) || (tabela[iPar2] == 8 && tabela[iPar3] == 8 && tabela[iPar5] == 8) || (tabela[iPar2] == 8 && tabela[iPar3] == 8 && tabela[iPar6] == 8) || (tabela[iPar2] == 8 && tabela[iPar4] == 8 && tabela[iPar5] == 8) || (tabela[iPar2] == 8 && tabela[iPar4] == 8 && tabela[iPar6] == 8) || (tabela[iPar2] == 8 && tabela[iPar5] == 8 && tabela[iPar6] == 8) || (tabela[iPar3] == 8 && tabela[iPar4] == 8 && tabela[iPar5] == 8) || (tabela[iPar3] == 8 && tabela[iPar4] == 8 && tabela[iPar6] == 8) || (tabela[iPar3] == 8 && tabela[iPar5] == 8 && tabela[iPar6] == 8) || (tabela[iPar4] == 8 && tabela[iPar5] == 8 && tabela[iPar6] == 8))
		{
			// Adjacent triples of 8 are caught by the 500× branch above, so this 200× branch pays
			// only split triples, such as positions 1, 2 and 4.
			nBonus += aposta * 200;
			premios.Add(new Premio(iPar1, 8));
		}
		else if (tabela[iPar2] == 9 && tabela[iPar3] == 9 && tabela[iPar4] == 9 && tabela[iPar5] == 9 && tabela[iPar6] == 9)
		{
			nBonus += aposta * 2000;
			premios.Add(new Premio(iPar1, 9));
			if (aposta >= 2 && linhas == 30)
			{
				saiuac4 = true;
			}
		}
		else if ((tabela[iPar2] == 9 && tabela[iPar3] == 9 && tabela[iPar4] == 9 && tabela[iPar5] == 9) || (tabela[iPar2] == 9 && tabela[iPar3] == 9 && tabela[iPar4] == 9 && tabela[iPar6] == 9) || (tabela[iPar2] == 9 && tabela[iPar3] == 9 && tabela[iPar5] == 9 && tabela[iPar6] == 9) || (tabela[iPar2] == 9 && tabela[iPar4] == 9 && tabela[iPar5] == 9 && tabela[iPar6] == 9) || (tabela[iPar3] == 9 && tabela[iPar4] == 9 && tabela[iPar5] == 9 && tabela[iPar6] == 9))
		{
			nBonus += aposta * 500;
			premios.Add(new Premio(iPar1, 9));
		}
		else if ((tabela[iPar2] == 9 && tabela[iPar3] == 9 && tabela[iPar4] == 9) || (tabela[iPar4] == 9 && tabela[iPar5] == 9 && tabela[iPar6] == 9))
		{
			// Only a run at the left or right end counts for 9s. Three 9s at positions 2 to 4 pay
			// nothing.
			nBonus += aposta * 250;
			premios.Add(new Premio(iPar1, 9));
		}
		else if (tabela[iPar2] == 10 && tabela[iPar3] == 10 && tabela[iPar4] == 10 && tabela[iPar5] == 10 && tabela[iPar6] == 10)
		{
			// Symbol 10 adds to ctrbb, 3 × aposta for five. Four counts only as the first or last
			// four positions, and three only as a run at either end.
			ctrbb += 3 * aposta;
			premios.Add(new Premio(iPar1, 10));
		}
		else if ((tabela[iPar2] == 10 && tabela[iPar3] == 10 && tabela[iPar4] == 10 && tabela[iPar5] == 10) || (tabela[iPar3] == 10 && tabela[iPar4] == 10 && tabela[iPar5] == 10 && tabela[iPar6] == 10))
		{
			ctrbb += 2 * aposta;
			premios.Add(new Premio(iPar1, 10));
		}
		else if ((tabela[iPar2] == 10 && tabela[iPar3] == 10 && tabela[iPar4] == 10) || (tabela[iPar4] == 10 && tabela[iPar5] == 10 && tabela[iPar6] == 10))
		{
			ctrbb += aposta;
			premios.Add(new Premio(iPar1, 10));
		}
	}

	/// <summary>
	/// Scores the three-cell column line iLin on cells iPar1 to iPar3; all three cells must hold
	/// the same symbol.
	/// </summary>
	public void calcpre3(int iLin, int iPar1, int iPar2, int iPar3)
	{
		if (tabela[iPar1] == 1 && tabela[iPar2] == 1 && tabela[iPar3] == 1)
		{
			nBonus += aposta * 100;
			premios.Add(new Premio(iLin, 1));
		}
		else if (tabela[iPar1] == 2 && tabela[iPar2] == 2 && tabela[iPar3] == 2)
		{
			// Symbols 2 and 3 assign ctrbc or ctrbd rather than adding to them. With two such
			// column lines, the counter holds one line's value while nBonus holds both.
			ctrbc = aposta * 70;
			nBonus += aposta * 70;
			premios.Add(new Premio(iLin, 2));
		}
		else if (tabela[iPar1] == 3 && tabela[iPar2] == 3 && tabela[iPar3] == 3)
		{
			ctrbd = aposta * 50;
			nBonus += aposta * 50;
			premios.Add(new Premio(iLin, 3));
		}
		else if (tabela[iPar1] == 4 && tabela[iPar2] == 4 && tabela[iPar3] == 4)
		{
			nBonus += aposta * 20;
			premios.Add(new Premio(iLin, 4));
		}
		else if (tabela[iPar1] == 5 && tabela[iPar2] == 5 && tabela[iPar3] == 5)
		{
			ctrba += aposta;
			premios.Add(new Premio(iLin, 5));
		}
		else if (tabela[iPar1] == 6 && tabela[iPar2] == 6 && tabela[iPar3] == 6)
		{
			nBonus += aposta * 20;
			premios.Add(new Premio(iLin, 6));
		}
		else if (tabela[iPar1] == 7 && tabela[iPar2] == 7 && tabela[iPar3] == 7)
		{
			nBonus += aposta * 300;
			premios.Add(new Premio(iLin, 7));
		}
		else if (tabela[iPar1] == 8 && tabela[iPar2] == 8 && tabela[iPar3] == 8)
		{
			nBonus += aposta * 250;
			premios.Add(new Premio(iLin, 8));
		}
		else if (tabela[iPar1] == 9 && tabela[iPar2] == 9 && tabela[iPar3] == 9)
		{
			nBonus += aposta * 200;
			premios.Add(new Premio(iLin, 9));
		}
		else if (tabela[iPar1] == 10 && tabela[iPar2] == 10 && tabela[iPar3] == 10)
		{
			ctrbb += aposta;
			premios.Add(new Premio(iLin, 10));
		}
	}

	/// <summary>
	/// Turns fech[paramInt1] into the symbol for cell paramInt1 + paramInt2, using the first of ten
	/// rising bounds it falls below. Below paramInt3 gives 7, then 10, 1, 2, 3, 6, 4, 9 and 8, and
	/// finally 5 below paramInt12. A value at or above paramInt12 leaves the cell unchanged; for
	/// example, bounds 2, 9, 18, 29 with fech at 25 give 2.
	/// </summary>
	public void faixa(int paramInt1, int paramInt2, int paramInt3, int paramInt4, int paramInt5, int paramInt6, int paramInt7, int paramInt8, int paramInt9, int paramInt10, int paramInt11, int paramInt12)
	{
		if (fech[paramInt1] < paramInt3)
		{
			tabela[paramInt1 + paramInt2] = 7;
		}
		else if (fech[paramInt1] < paramInt4)
		{
			tabela[paramInt1 + paramInt2] = 10;
		}
		else if (fech[paramInt1] < paramInt5)
		{
			tabela[paramInt1 + paramInt2] = 1;
		}
		else if (fech[paramInt1] < paramInt6)
		{
			tabela[paramInt1 + paramInt2] = 2;
		}
		else if (fech[paramInt1] < paramInt7)
		{
			tabela[paramInt1 + paramInt2] = 3;
		}
		else if (fech[paramInt1] < paramInt8)
		{
			tabela[paramInt1 + paramInt2] = 6;
		}
		else if (fech[paramInt1] < paramInt9)
		{
			tabela[paramInt1 + paramInt2] = 4;
		}
		else if (fech[paramInt1] < paramInt10)
		{
			tabela[paramInt1 + paramInt2] = 9;
		}
		else if (fech[paramInt1] < paramInt11)
		{
			tabela[paramInt1 + paramInt2] = 8;
		}
		else if (fech[paramInt1] < paramInt12)
		{
			tabela[paramInt1 + paramInt2] = 5;
		}
	}

	/// <summary>
	/// Forces a jackpot line. The board is refilled without iSlot, then iSlot is written on all
	/// five cells of one line, or on four cells when iQual is 4.
	/// </summary>
	private void paga_premio(int iSlot, int iQual)
	{
		int[,] array = new int[6, 5];
		randomizar(iSlot);
		array[0, 0] = 2;
		array[0, 1] = 5;
		array[0, 2] = 8;
		array[0, 3] = 11;
		array[0, 4] = 14;
		array[1, 0] = 3;
		array[1, 1] = 5;
		array[1, 2] = 7;
		array[1, 3] = 11;
		array[1, 4] = 15;
		array[2, 0] = 3;
		array[2, 1] = 6;
		array[2, 2] = 8;
		array[2, 3] = 10;
		array[2, 4] = 13;
		array[3, 0] = 2;
		array[3, 1] = 4;
		array[3, 2] = 8;
		array[3, 3] = 12;
		array[3, 4] = 14;
		array[4, 0] = 3;
		array[4, 1] = 6;
		array[4, 2] = 9;
		array[4, 3] = 11;
		array[4, 4] = 13;
		array[5, 0] = 3;
		array[5, 1] = 5;
		array[5, 2] = 8;
		array[5, 3] = 11;
		array[5, 4] = 13;
		int num = rand.Next(linhas > 9 ? 5 : linhas > 5 ? 3 : linhas > 1 ? 2 : 1);
		// For four of a kind, num2 picks which of the first four positions keeps its random
		// symbol. Since randomizar kept iSlot off the board, that cell cannot complete a five.
		int num2 = rand.Next(4);
		if (iQual == 4)
		{
			switch (num2)
			{
			case 0:
				tabela[array[num, 1]] = iSlot;
				tabela[array[num, 2]] = iSlot;
				tabela[array[num, 3]] = iSlot;
				tabela[array[num, 4]] = iSlot;
				break;
			case 1:
				tabela[array[num, 0]] = iSlot;
				tabela[array[num, 2]] = iSlot;
				tabela[array[num, 3]] = iSlot;
				tabela[array[num, 4]] = iSlot;
				break;
			case 2:
				tabela[array[num, 0]] = iSlot;
				tabela[array[num, 1]] = iSlot;
				tabela[array[num, 3]] = iSlot;
				tabela[array[num, 4]] = iSlot;
				break;
			case 3:
				tabela[array[num, 0]] = iSlot;
				tabela[array[num, 1]] = iSlot;
				tabela[array[num, 2]] = iSlot;
				tabela[array[num, 4]] = iSlot;
				break;
			case 4:
				tabela[array[num, 0]] = iSlot;
				tabela[array[num, 1]] = iSlot;
				tabela[array[num, 2]] = iSlot;
				tabela[array[num, 3]] = iSlot;
				break;
			}
		}
		else
		{
			tabela[array[num, 0]] = iSlot;
			tabela[array[num, 1]] = iSlot;
			tabela[array[num, 2]] = iSlot;
			tabela[array[num, 3]] = iSlot;
			tabela[array[num, 4]] = iSlot;
		}
	}

	/// <summary>
	/// Refills all 16 cells, index 0 included, with symbols 1 to 10 other than iRemove, each used
	/// at most twice. A draw of iRemove, or of a symbol already used twice, is retried. Nine
	/// allowed symbols give 18 places for 16 cells, so the loop can always finish.
	/// </summary>
	private void randomizar(int iRemove)
	{
		int num = 0;
		for (int i = 0; i < 16; i++)
		{
			// Clearing to -1 first keeps the old symbols out of the twice-per-symbol count.
			tabela[i] = -1;
		}
		while (num < 16)
		{
			int num2 = 0;
			int num3 = rand.Next(10) + 1;
			if (num3 == iRemove)
			{
				continue;
			}
			for (int j = 0; j < 16; j++)
			{
				if (tabela[j] == num3)
				{
					num2++;
				}
			}
			if (num2 < 2)
			{
				tabela[num] = num3;
				num++;
			}
		}
	}
}
