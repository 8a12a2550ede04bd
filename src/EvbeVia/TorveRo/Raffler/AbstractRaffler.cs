/*
 * Gives MonoBehaviour subclasses four injected references, an array shuffle, two payout-percentage
 * readers, a balance reader, a ratio reader, and wrappers over per-bet counters kept in
 * GameDatabase. The percentage readers add the Saida and Credits store values to the three
 * counters (LW, FG, JP) for the current line-and-bet slot, then divide by Entrada. The LW, FG and
 * JP counter families each have Get, Set, Increase and Decrease wrappers that turn
 * Controller.PrizeLinesBet and Controller.Bet into a slot index from 1 to 40, so every result
 * depends on the controller state at call time. No store value is cached, so each call reads
 * afresh.
 */
using System;
using System.Linq;
using UnityEngine;
using EvbeVia.TorveRo.Gameplay;

namespace EvbeVia.TorveRo.Raffler
{
    /// <summary>
    /// Abstract, so only subclasses attach it to a GameObject. The helpers are protected:
    /// subclasses call them and outside code only assigns the references below. Any helper that
    /// touches Controller or GameDatabase throws NullReferenceException if that reference has not
    /// been set first.
    /// </summary>
    public abstract class AbstractRaffler : MonoBehaviour
    {
        /// <summary>
        /// Public setter with a protected getter: outside code injects the controller, and only
        /// subclasses can read it back. Every counter wrapper reads PrizeLinesBet and Bet from it
        /// to pick a slot, so it must be assigned before any of them runs.
        /// </summary>
        public GameController Controller { protected get; set; }
        /// <summary>
        /// Injected the same way as Controller. No helper in this class reads it, so only
        /// subclasses depend on it being set.
        /// </summary>
        public FreeGameController FreeGameController { protected get; set; }
        /// <summary>
        /// Store that getPerce, getPerceConf and getSaldo read for Entrada, Credits and PerceConf.
        /// Saida is not read through it (see getPerce), so the two accessors can disagree if they
        /// refer to different stores.
        /// </summary>
        public PlayerDatabase PlayerDatabase { protected get; set; }
        /// <summary>
        /// Holds the per-slot LW, FG and JP counters and the Apostado and Premiado values that
        /// getRejogo divides. Every Get, Set, Increase and Decrease wrapper below goes through it.
        /// </summary>
        public Database GameDatabase { protected get; set; }

        /// <summary>
        /// Replaces the caller's array with a shuffled copy. Because the parameter is by ref, the
        /// caller's variable ends up pointing at a new array, and other references to the old array
        /// still see the old order.
        /// </summary>
        protected void Randomize<T>(ref T[] array)
        {
            // OrderBy draws one random key per element and sorts on it; LINQ computes each key
            // once, so the ordering stays consistent while the sort runs. Ties between equal keys
            // keep their original relative order, because OrderBy is a stable sort. An empty array
            // comes back as a new empty array, and a null array makes OrderBy throw
            // ArgumentNullException before anything is reassigned.
            array = array.OrderBy(x => UnityEngine.Random.value).ToArray();
        }

        /// <summary>
        /// Percentage of everything paid out or still owed against everything taken in, counting
        /// par1 as an extra amount on top of the current slot's three counters. Unlike the
        /// parameterless overload, it applies no balance threshold, so the counters are always
        /// counted.
        /// </summary>
        protected float getPerce(float par1)
        {
            // Read as an int and widened to float. The ints exactly representable as floats end at
            // 16,777,216, so larger totals may be rounded before the division.
            float tEntrada = PlayerDatabase.GetInt("EvbeVia-Entrada");
            // Saida comes through Databases.Player while Entrada and Credits come through the
            // injected PlayerDatabase, so this one figure follows whichever store that accessor
            // returns.
            float saida = Databases.Player.GetInt("EvbeVia-Saida");

            // Despite its name, this local holds the Credits value, not the figure getSaldo
            // returns; it is added to the payout side of the ratio.
            float saldo = PlayerDatabase.GetInt("EvbeVia-Credits");

            // The three getters each resolve the same slot from Controller, so all three counters
            // belong to one line-and-bet pair. An unmatched pair makes each return 0, leaving only
            // par1 here. For example, with LW 10, FG 15, JP 25 and par1 50, vJackpot is 100.
            float vJackpot = GetIncJackpot() + GetIncFreeGame() + GetIncLuckyWheel() + par1;

            // Worked example: Entrada 1000, Saida 600, Credits 200, vJackpot 50 gives (600 + 200 +
            // 50) / 1000 * 100 = 85. The division happens first, in float. If Entrada is 0, the
            // result is positive infinity, or NaN when the numerator is also 0, and no exception
            // is thrown.
            float perce = (saida + saldo + vJackpot) / tEntrada * 100;

            // The value is a percentage, not a fraction: 100 means the payout side equals Entrada.
            return perce;
        }

        /// <summary>
        /// Same ratio as the par1 overload, with no extra amount, and it drops the three counters
        /// entirely while the balance from getSaldo is under 50000. So early on the result reflects
        /// only Saida and Credits.
        /// </summary>
        protected float getPerce()
        {
            // Reads the same three store keys as the other overload, and getSaldo below reads them
            // again, so each call makes two rounds of store reads.
            float tEntrada = PlayerDatabase.GetInt("EvbeVia-Entrada");
            // As in the other overload, Saida is taken from Databases.Player rather than
            // PlayerDatabase.
            float saida = Databases.Player.GetInt("EvbeVia-Saida");

            // Holds Credits, which is added to the numerator; it is unrelated to the getSaldo call
            // that picks the threshold branch.
            float saldo = PlayerDatabase.GetInt("EvbeVia-Credits");

            // Counters for the slot picked by the current PrizeLinesBet and Bet; the value may be
            // zeroed on the next step.
            float vJackpot = GetIncJackpot() + GetIncFreeGame() + GetIncLuckyWheel();

            // getSaldo returns Entrada minus Saida plus Credits. The comparison is strict, so a
            // balance of 49999 clears the counters and a balance of exactly 50000 keeps them. A
            // negative balance also counts as under the threshold.
            if (getSaldo() < 50000)
            {
                 // Example: Entrada 100000, Saida 40000, Credits 20000 gives a balance of 40000.
                 // That is under 50000, so the counters are ignored and the result is (40000 +
                 // 20000) / 100000 * 100 = 60.
                 vJackpot = 0;
            }

            // Same float division as the other overload. An Entrada of 0 yields infinity or NaN
            // rather than throwing.
            float perce = (saida + saldo + vJackpot) / tEntrada * 100;

            // The result is a percentage on a 0-to-100 scale when payouts are below intake, and
            // above 100 when they exceed it.
            return perce;
        }

        /// <summary>
        /// Returns the stored "EvbeVia-PerceConf" value unchanged. It is read fresh on every call,
        /// so a change in the store shows up at once.
        /// </summary>
        protected int getPerceConf()
        {
            // The local reuses the name tEntrada but holds the PerceConf key, not the Entrada key
            // that getPerce and getSaldo read.
            int tEntrada = PlayerDatabase.GetInt("EvbeVia-PerceConf");

            // No scaling is applied, so this int sits on whatever scale the store holds, while
            // getPerce returns a float percentage.
            return tEntrada;
            
        }

        /// <summary>
        /// Balance figure: intake minus the sum of Saida and Credits, all computed in int.
        /// getPerce() compares it with 50000 to decide whether to count the counters.
        /// </summary>
        protected int getSaldo()
        {
            // Read from PlayerDatabase, the same source getPerce uses for Entrada.
            int tEntrada = PlayerDatabase.GetInt("EvbeVia-Entrada");
            // Saida again comes from Databases.Player, while Credits comes from PlayerDatabase.
            // Both are added before the subtraction, so the balance treats unspent credits the
            // same as money already paid out.
            int saida = Databases.Player.GetInt("EvbeVia-Saida") + PlayerDatabase.GetInt("EvbeVia-Credits");
            
            // Example: Entrada 80000, Saida 25000, Credits 5000 gives 80000 - 30000 = 50000. That
            // is exactly at getPerce()'s threshold, so the counters are kept.
            return tEntrada - saida;

        }

        /// <summary>
        /// Ratio of the Premiado total to the Apostado total from GameDatabase, returned as a
        /// fraction rather than a percentage.
        /// </summary>
        protected float getRejogo()
        {

            // Read from GameDatabase, not PlayerDatabase, so it is kept separately from the
            // Entrada and Saida figures.
            float apostado = GameDatabase.GetInt("Apostado");
            // Converted to float so that the division below keeps its fractional part instead of
            // truncating as int division would.
            float premiado = GameDatabase.GetInt("Premiado");

            // Example: Apostado 2000, Premiado 1500 gives 0.75. With Apostado 0, float division
            // gives positive infinity, or NaN if Premiado is also 0, rather than an exception.
            return premiado / apostado;

        }

        /// <summary>
        /// Returns the LW counter for the current line-and-bet slot. Slot = 8 × (position of
        /// PrizeLinesBet in 3, 5, 10, 15, 25) + Bet / 5, giving 1 to 40. Any pair outside those
        /// lines or the bets 5 to 40 in steps of 5 returns 0. The Set, Increase and Decrease
        /// wrappers use the same table, so a change here must be mirrored in all of them.
        /// </summary>
        protected float GetIncLuckyWheel()
        {
            // PrizeLinesBet is checked first and Bet second; the values tested are distinct, so at
            // most one branch matches and the order of tests does not change the result.
            if (Controller.PrizeLinesBet == 3)
            {
                if (Controller.Bet == 5)
                    return GameDatabase.GetIncLW(1);
                else
                    if (Controller.Bet == 10)
                    return GameDatabase.GetIncLW(2);
                else
                    if (Controller.Bet == 15)
                    return GameDatabase.GetIncLW(3);
                else
                    if (Controller.Bet == 20)
                    return GameDatabase.GetIncLW(4);
                else
                    if (Controller.Bet == 25)
                    return GameDatabase.GetIncLW(5);
                else
                    if (Controller.Bet == 30)
                    return GameDatabase.GetIncLW(6);
                else
                    if (Controller.Bet == 35)
                    return GameDatabase.GetIncLW(7);
                else
                    if (Controller.Bet == 40)
                    return GameDatabase.GetIncLW(8);
            }
            else
                if (Controller.PrizeLinesBet == 5)
            {
                if (Controller.Bet == 5)
                    return GameDatabase.GetIncLW(9);
                else
                    if (Controller.Bet == 10)
                    return GameDatabase.GetIncLW(10);
                else
                    if (Controller.Bet == 15)
                    return GameDatabase.GetIncLW(11);
                else
                    if (Controller.Bet == 20)
                    return GameDatabase.GetIncLW(12);
                else
                    if (Controller.Bet == 25)
                    return GameDatabase.GetIncLW(13);
                else
                    if (Controller.Bet == 30)
                    return GameDatabase.GetIncLW(14);
                else
                    if (Controller.Bet == 35)
                    return GameDatabase.GetIncLW(15);
                else
                    if (Controller.Bet == 40)
                    return GameDatabase.GetIncLW(16);
            }
            else
                if (Controller.PrizeLinesBet == 10)
            {
                if (Controller.Bet == 5)
                    return GameDatabase.GetIncLW(17);
                else
                    if (Controller.Bet == 10)
                    return GameDatabase.GetIncLW(18);
                else
                    if (Controller.Bet == 15)
                    return GameDatabase.GetIncLW(19);
                else
                    if (Controller.Bet == 20)
                    return GameDatabase.GetIncLW(20);
                else
                    if (Controller.Bet == 25)
                    return GameDatabase.GetIncLW(21);
                else
                    if (Controller.Bet == 30)
                    return GameDatabase.GetIncLW(22);
                else
                    if (Controller.Bet == 35)
                    return GameDatabase.GetIncLW(23);
                else
                    if (Controller.Bet == 40)
                    return GameDatabase.GetIncLW(24);
            }
            else
                if (Controller.PrizeLinesBet == 15)
            {
                if (Controller.Bet == 5)
                    return GameDatabase.GetIncLW(25);
                else
                    if (Controller.Bet == 10)
                    return GameDatabase.GetIncLW(26);
                else
                    if (Controller.Bet == 15)
                    return GameDatabase.GetIncLW(27);
                else
                    if (Controller.Bet == 20)
                    return GameDatabase.GetIncLW(28);
                else
                    if (Controller.Bet == 25)
                    return GameDatabase.GetIncLW(29);
                else
                    if (Controller.Bet == 30)
                    return GameDatabase.GetIncLW(30);
                else
                    if (Controller.Bet == 35)
                    return GameDatabase.GetIncLW(31);
                else
                    if (Controller.Bet == 40)
                    return GameDatabase.GetIncLW(32);
            }
            else
                if (Controller.PrizeLinesBet == 25)
            {
                if (Controller.Bet == 5)
                    return GameDatabase.GetIncLW(33);
                else
                    if (Controller.Bet == 10)
                    return GameDatabase.GetIncLW(34);
                else
                    if (Controller.Bet == 15)
                    return GameDatabase.GetIncLW(35);
                else
                    if (Controller.Bet == 20)
                    return GameDatabase.GetIncLW(36);
                else
                    if (Controller.Bet == 25)
                    return GameDatabase.GetIncLW(37);
                else
                    if (Controller.Bet == 30)
                    return GameDatabase.GetIncLW(38);
                else
                    if (Controller.Bet == 35)
                    return GameDatabase.GetIncLW(39);
                else
                    if (Controller.Bet == 40)
                    return GameDatabase.GetIncLW(40);
            }

            return 0;
        }

        /// <summary>
        /// FG counterpart of GetIncLuckyWheel: it uses the same slot table, returns
        /// GameDatabase.GetIncFG for the slot, and returns 0 for an unmatched pair. getPerce adds
        /// it alongside the LW and JP counters, so all three must map a pair to the same slot.
        /// </summary>
        protected float GetIncFreeGame()
        {
            // The outer test picks a block of eight slots, and the inner chain picks the position
            // within it from Bet.
            if (Controller.PrizeLinesBet == 3)
            {
                if (Controller.Bet == 5)
                    return GameDatabase.GetIncFG(1);
                else
                    if (Controller.Bet == 10)
                    return GameDatabase.GetIncFG(2);
                else
                    if (Controller.Bet == 15)
                    return GameDatabase.GetIncFG(3);
                else
                    if (Controller.Bet == 20)
                    return GameDatabase.GetIncFG(4);
                else
                    if (Controller.Bet == 25)
                    return GameDatabase.GetIncFG(5);
                else
                    if (Controller.Bet == 30)
                    return GameDatabase.GetIncFG(6);
                else
                    if (Controller.Bet == 35)
                    return GameDatabase.GetIncFG(7);
                else
                    if (Controller.Bet == 40)
                    return GameDatabase.GetIncFG(8);
            }
            else
                if (Controller.PrizeLinesBet == 5)
            {
                if (Controller.Bet == 5)
                    return GameDatabase.GetIncFG(9);
                else
                    if (Controller.Bet == 10)
                    return GameDatabase.GetIncFG(10);
                else
                    if (Controller.Bet == 15)
                    return GameDatabase.GetIncFG(11);
                else
                    if (Controller.Bet == 20)
                    return GameDatabase.GetIncFG(12);
                else
                    if (Controller.Bet == 25)
                    return GameDatabase.GetIncFG(13);
                else
                    if (Controller.Bet == 30)
                    return GameDatabase.GetIncFG(14);
                else
                    if (Controller.Bet == 35)
                    return GameDatabase.GetIncFG(15);
                else
                    if (Controller.Bet == 40)
                    return GameDatabase.GetIncFG(16);
            }
            else
                if (Controller.PrizeLinesBet == 10)
            {
                if (Controller.Bet == 5)
                    return GameDatabase.GetIncFG(17);
                else
                    if (Controller.Bet == 10)
                    return GameDatabase.GetIncFG(18);
                else
                    if (Controller.Bet == 15)
                    return GameDatabase.GetIncFG(19);
                else
                    if (Controller.Bet == 20)
                    return GameDatabase.GetIncFG(20);
                else
                    if (Controller.Bet == 25)
                    return GameDatabase.GetIncFG(21);
                else
                    if (Controller.Bet == 30)
                    return GameDatabase.GetIncFG(22);
                else
                    if (Controller.Bet == 35)
                    return GameDatabase.GetIncFG(23);
                else
                    if (Controller.Bet == 40)
                    return GameDatabase.GetIncFG(24);
            }
            else
                if (Controller.PrizeLinesBet == 15)
            {
                if (Controller.Bet == 5)
                    return GameDatabase.GetIncFG(25);
                else
                    if (Controller.Bet == 10)
                    return GameDatabase.GetIncFG(26);
                else
                    if (Controller.Bet == 15)
                    return GameDatabase.GetIncFG(27);
                else
                    if (Controller.Bet == 20)
                    return GameDatabase.GetIncFG(28);
                else
                    if (Controller.Bet == 25)
                    return GameDatabase.GetIncFG(29);
                else
                    if (Controller.Bet == 30)
                    return GameDatabase.GetIncFG(30);
                else
                    if (Controller.Bet == 35)
                    return GameDatabase.GetIncFG(31);
                else
                    if (Controller.Bet == 40)
                    return GameDatabase.GetIncFG(32);
            }
            else
                if (Controller.PrizeLinesBet == 25)
            {
                if (Controller.Bet == 5)
                    return GameDatabase.GetIncFG(33);
                else
                    if (Controller.Bet == 10)
                    return GameDatabase.GetIncFG(34);
                else
                    if (Controller.Bet == 15)
                    return GameDatabase.GetIncFG(35);
                else
                    if (Controller.Bet == 20)
                    return GameDatabase.GetIncFG(36);
                else
                    if (Controller.Bet == 25)
                    return GameDatabase.GetIncFG(37);
                else
                    if (Controller.Bet == 30)
                    return GameDatabase.GetIncFG(38);
                else
                    if (Controller.Bet == 35)
                    return GameDatabase.GetIncFG(39);
                else
                    if (Controller.Bet == 40)
                    return GameDatabase.GetIncFG(40);
            }

            // Fallback for pairs outside the table, so getPerce still gets a number and the FG
            // term contributes nothing.
            return 0;
        }

        /// <summary>
        /// JP counterpart of the two getters above, with the same slot table and the same 0
        /// fallback. In getPerce(), its value and the other two counters are discarded while
        /// getSaldo is under 50000, but in getPerce(par1) they are always added.
        /// </summary>
        protected float GetIncJackpot()
        {
            // Same branch order as the other wrappers: PrizeLinesBet first, Bet second.
            if (Controller.PrizeLinesBet == 3)
            {
                if (Controller.Bet == 5)
                    return GameDatabase.GetIncJP(1);
                else
                    if (Controller.Bet == 10)
                    return GameDatabase.GetIncJP(2);
                else
                    if (Controller.Bet == 15)
                    return GameDatabase.GetIncJP(3);
                else
                    if (Controller.Bet == 20)
                    return GameDatabase.GetIncJP(4);
                else
                    if (Controller.Bet == 25)
                    return GameDatabase.GetIncJP(5);
                else
                    if (Controller.Bet == 30)
                    return GameDatabase.GetIncJP(6);
                else
                    if (Controller.Bet == 35)
                    return GameDatabase.GetIncJP(7);
                else
                    if (Controller.Bet == 40)
                    return GameDatabase.GetIncJP(8);
            }
            else
                if (Controller.PrizeLinesBet == 5)
            {
                if (Controller.Bet == 5)
                    return GameDatabase.GetIncJP(9);
                else
                    if (Controller.Bet == 10)
                    return GameDatabase.GetIncJP(10);
                else
                    if (Controller.Bet == 15)
                    return GameDatabase.GetIncJP(11);
                else
                    if (Controller.Bet == 20)
                    return GameDatabase.GetIncJP(12);
                else
                    if (Controller.Bet == 25)
                    return GameDatabase.GetIncJP(13);
                else
                    if (Controller.Bet == 30)
                    return GameDatabase.GetIncJP(14);
                else
                    if (Controller.Bet == 35)
                    return GameDatabase.GetIncJP(15);
                else
                    if (Controller.Bet == 40)
                    return GameDatabase.GetIncJP(16);
            }
            else
                if (Controller.PrizeLinesBet == 10)
            {
                if (Controller.Bet == 5)
                    return GameDatabase.GetIncJP(17);
                else
                    if (Controller.Bet == 10)
                    return GameDatabase.GetIncJP(18);
                else
                    if (Controller.Bet == 15)
                    return GameDatabase.GetIncJP(19);
                else
                    if (Controller.Bet == 20)
                    return GameDatabase.GetIncJP(20);
                else
                    if (Controller.Bet == 25)
                    return GameDatabase.GetIncJP(21);
                else
                    if (Controller.Bet == 30)
                    return GameDatabase.GetIncJP(22);
                else
                    if (Controller.Bet == 35)
                    return GameDatabase.GetIncJP(23);
                else
                    if (Controller.Bet == 40)
                    return GameDatabase.GetIncJP(24);
            }
            else
                if (Controller.PrizeLinesBet == 15)
            {
                if (Controller.Bet == 5)
                    return GameDatabase.GetIncJP(25);
                else
                    if (Controller.Bet == 10)
                    return GameDatabase.GetIncJP(26);
                else
                    if (Controller.Bet == 15)
                    return GameDatabase.GetIncJP(27);
                else
                    if (Controller.Bet == 20)
                    return GameDatabase.GetIncJP(28);
                else
                    if (Controller.Bet == 25)
                    return GameDatabase.GetIncJP(29);
                else
                    if (Controller.Bet == 30)
                    return GameDatabase.GetIncJP(30);
                else
                    if (Controller.Bet == 35)
                    return GameDatabase.GetIncJP(31);
                else
                    if (Controller.Bet == 40)
                    return GameDatabase.GetIncJP(32);
            }
            else
                if (Controller.PrizeLinesBet == 25)
            {
                if (Controller.Bet == 5)
                    return GameDatabase.GetIncJP(33);
                else
                    if (Controller.Bet == 10)
                    return GameDatabase.GetIncJP(34);
                else
                    if (Controller.Bet == 15)
                    return GameDatabase.GetIncJP(35);
                else
                    if (Controller.Bet == 20)
                    return GameDatabase.GetIncJP(36);
                else
                    if (Controller.Bet == 25)
                    return GameDatabase.GetIncJP(37);
                else
                    if (Controller.Bet == 30)
                    return GameDatabase.GetIncJP(38);
                else
                    if (Controller.Bet == 35)
                    return GameDatabase.GetIncJP(39);
                else
                    if (Controller.Bet == 40)
                    return GameDatabase.GetIncJP(40);
            }

            // Returned for any unmatched pair, so the JP term in getPerce is 0.
            return 0;
        }


        /// <summary>
        /// Hands par1 to GameDatabase.SetIncLW for the current slot, using the same table as
        /// GetIncLuckyWheel, so a later GetIncLuckyWheel with the same PrizeLinesBet and Bet reads
        /// that slot. For a pair outside the table no call is made and nothing signals it.
        /// </summary>
        protected void SetIncLuckyWheel(float par1)
        {
            // The slot is taken from the controller at call time. If PrizeLinesBet or Bet changes
            // between a Get and a Set, the two calls touch different slots.
            if (Controller.PrizeLinesBet == 3)
            {
                if (Controller.Bet == 5)
                    GameDatabase.SetIncLW(1, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.SetIncLW(2, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.SetIncLW(3, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.SetIncLW(4, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.SetIncLW(5, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.SetIncLW(6, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.SetIncLW(7, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.SetIncLW(8, par1);
            }
            else
                if (Controller.PrizeLinesBet == 5)
            {
                if (Controller.Bet == 5)
                    GameDatabase.SetIncLW(9, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.SetIncLW(10, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.SetIncLW(11, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.SetIncLW(12, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.SetIncLW(13, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.SetIncLW(14, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.SetIncLW(15, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.SetIncLW(16, par1);
            }
            else
                if (Controller.PrizeLinesBet == 10)
            {
                if (Controller.Bet == 5)
                    GameDatabase.SetIncLW(17, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.SetIncLW(18, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.SetIncLW(19, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.SetIncLW(20, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.SetIncLW(21, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.SetIncLW(22, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.SetIncLW(23, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.SetIncLW(24, par1);
            }
            else
                if (Controller.PrizeLinesBet == 15)
            {
                if (Controller.Bet == 5)
                    GameDatabase.SetIncLW(25, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.SetIncLW(26, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.SetIncLW(27, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.SetIncLW(28, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.SetIncLW(29, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.SetIncLW(30, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.SetIncLW(31, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.SetIncLW(32, par1);
            }
            else
                if (Controller.PrizeLinesBet == 25)
            {
                if (Controller.Bet == 5)
                    GameDatabase.SetIncLW(33, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.SetIncLW(34, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.SetIncLW(35, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.SetIncLW(36, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.SetIncLW(37, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.SetIncLW(38, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.SetIncLW(39, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.SetIncLW(40, par1);
            }
        }

        /// <summary>
        /// Hands par1 to GameDatabase.SetIncFG for the current slot, mirroring GetIncFreeGame's
        /// table. An unmatched line-and-bet pair makes no call, so the method returns without
        /// effect.
        /// </summary>
        protected void SetIncFreeGame(float par1)
        {
            // The outer test picks the block of eight slots from PrizeLinesBet.
            if (Controller.PrizeLinesBet == 3)
            {
                if (Controller.Bet == 5)
                    GameDatabase.SetIncFG(1, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.SetIncFG(2, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.SetIncFG(3, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.SetIncFG(4, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.SetIncFG(5, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.SetIncFG(6, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.SetIncFG(7, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.SetIncFG(8, par1);
            }
            else
                if (Controller.PrizeLinesBet == 5)
            {
                if (Controller.Bet == 5)
                    GameDatabase.SetIncFG(9, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.SetIncFG(10, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.SetIncFG(11, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.SetIncFG(12, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.SetIncFG(13, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.SetIncFG(14, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.SetIncFG(15, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.SetIncFG(16, par1);
            }
            else
                if (Controller.PrizeLinesBet == 10)
            {
                if (Controller.Bet == 5)
                    GameDatabase.SetIncFG(17, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.SetIncFG(18, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.SetIncFG(19, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.SetIncFG(20, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.SetIncFG(21, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.SetIncFG(22, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.SetIncFG(23, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.SetIncFG(24, par1);
            }
            else
                if (Controller.PrizeLinesBet == 15)
            {
                if (Controller.Bet == 5)
                    GameDatabase.SetIncFG(25, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.SetIncFG(26, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.SetIncFG(27, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.SetIncFG(28, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.SetIncFG(29, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.SetIncFG(30, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.SetIncFG(31, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.SetIncFG(32, par1);
            }
            else
                if (Controller.PrizeLinesBet == 25)
            {
                if (Controller.Bet == 5)
                    GameDatabase.SetIncFG(33, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.SetIncFG(34, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.SetIncFG(35, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.SetIncFG(36, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.SetIncFG(37, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.SetIncFG(38, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.SetIncFG(39, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.SetIncFG(40, par1);
            }
        }

        /// <summary>
        /// Hands par1 to GameDatabase.SetIncJP for the current slot, using the same table as
        /// GetIncJackpot. A pair outside the table is ignored without error.
        /// </summary>
        protected void SetIncJackpot(float par1)
        {
            // As in every wrapper, the controller is read on each call rather than cached, so the
            // slot follows the live bet settings.
            if (Controller.PrizeLinesBet == 3)
            {
                if (Controller.Bet == 5)
                    GameDatabase.SetIncJP(1, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.SetIncJP(2, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.SetIncJP(3, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.SetIncJP(4, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.SetIncJP(5, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.SetIncJP(6, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.SetIncJP(7, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.SetIncJP(8, par1);
            }
            else
                if (Controller.PrizeLinesBet == 5)
            {
                if (Controller.Bet == 5)
                    GameDatabase.SetIncJP(9, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.SetIncJP(10, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.SetIncJP(11, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.SetIncJP(12, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.SetIncJP(13, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.SetIncJP(14, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.SetIncJP(15, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.SetIncJP(16, par1);
            }
            else
                if (Controller.PrizeLinesBet == 10)
            {
                if (Controller.Bet == 5)
                    GameDatabase.SetIncJP(17, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.SetIncJP(18, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.SetIncJP(19, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.SetIncJP(20, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.SetIncJP(21, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.SetIncJP(22, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.SetIncJP(23, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.SetIncJP(24, par1);
            }
            else
                if (Controller.PrizeLinesBet == 15)
            {
                if (Controller.Bet == 5)
                    GameDatabase.SetIncJP(25, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.SetIncJP(26, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.SetIncJP(27, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.SetIncJP(28, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.SetIncJP(29, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.SetIncJP(30, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.SetIncJP(31, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.SetIncJP(32, par1);
            }
            else
                if (Controller.PrizeLinesBet == 25)
            {
                if (Controller.Bet == 5)
                    GameDatabase.SetIncJP(33, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.SetIncJP(34, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.SetIncJP(35, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.SetIncJP(36, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.SetIncJP(37, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.SetIncJP(38, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.SetIncJP(39, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.SetIncJP(40, par1);
            }
        }





        /// <summary>
        /// Passes par1 to GameDatabase.IncreaseIncLW for the current slot. What that call does with
        /// the amount is up to GameDatabase; this method only picks the slot. It uses the same
        /// table as the getter, so GetIncLuckyWheel with unchanged controller values reads the slot
        /// this call touched. Unmatched pairs make no call.
        /// </summary>
        protected void IncreaseIncLuckyWheel(float par1)
        {
            // The lines value picks the block and Bet the position: slot = 8 × block + Bet / 5.
            if (Controller.PrizeLinesBet == 3)
            {
                if (Controller.Bet == 5)
                    GameDatabase.IncreaseIncLW(1, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.IncreaseIncLW(2, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.IncreaseIncLW(3, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.IncreaseIncLW(4, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.IncreaseIncLW(5, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.IncreaseIncLW(6, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.IncreaseIncLW(7, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.IncreaseIncLW(8, par1);
            }
            else
                if (Controller.PrizeLinesBet == 5)
            {
                if (Controller.Bet == 5)
                    GameDatabase.IncreaseIncLW(9, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.IncreaseIncLW(10, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.IncreaseIncLW(11, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.IncreaseIncLW(12, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.IncreaseIncLW(13, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.IncreaseIncLW(14, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.IncreaseIncLW(15, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.IncreaseIncLW(16, par1);
            }
            else
                if (Controller.PrizeLinesBet == 10)
            {
                if (Controller.Bet == 5)
                    GameDatabase.IncreaseIncLW(17, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.IncreaseIncLW(18, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.IncreaseIncLW(19, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.IncreaseIncLW(20, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.IncreaseIncLW(21, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.IncreaseIncLW(22, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.IncreaseIncLW(23, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.IncreaseIncLW(24, par1);
            }
            else
                if (Controller.PrizeLinesBet == 15)
            {
                if (Controller.Bet == 5)
                    GameDatabase.IncreaseIncLW(25, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.IncreaseIncLW(26, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.IncreaseIncLW(27, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.IncreaseIncLW(28, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.IncreaseIncLW(29, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.IncreaseIncLW(30, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.IncreaseIncLW(31, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.IncreaseIncLW(32, par1);
            }
            else
                if (Controller.PrizeLinesBet == 25)
            {
                if (Controller.Bet == 5)
                    GameDatabase.IncreaseIncLW(33, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.IncreaseIncLW(34, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.IncreaseIncLW(35, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.IncreaseIncLW(36, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.IncreaseIncLW(37, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.IncreaseIncLW(38, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.IncreaseIncLW(39, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.IncreaseIncLW(40, par1);
            }
        }

        /// <summary>
        /// Passes par1 to GameDatabase.IncreaseIncFG for the current slot, with the same table as
        /// GetIncFreeGame and SetIncFreeGame. Pairs outside the table make no call.
        /// </summary>
        protected void IncreaseIncFreeGame(float par1)
        {
            // Changing the line or bet values handled here without changing the matching Get, Set
            // and Decrease wrappers would make the counters this method touches differ from the
            // ones getPerce adds.
            if (Controller.PrizeLinesBet == 3)
            {
                if (Controller.Bet == 5)
                    GameDatabase.IncreaseIncFG(1, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.IncreaseIncFG(2, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.IncreaseIncFG(3, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.IncreaseIncFG(4, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.IncreaseIncFG(5, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.IncreaseIncFG(6, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.IncreaseIncFG(7, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.IncreaseIncFG(8, par1);
            }
            else
                if (Controller.PrizeLinesBet == 5)
            {
                if (Controller.Bet == 5)
                    GameDatabase.IncreaseIncFG(9, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.IncreaseIncFG(10, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.IncreaseIncFG(11, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.IncreaseIncFG(12, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.IncreaseIncFG(13, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.IncreaseIncFG(14, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.IncreaseIncFG(15, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.IncreaseIncFG(16, par1);
            }
            else
                if (Controller.PrizeLinesBet == 10)
            {
                if (Controller.Bet == 5)
                    GameDatabase.IncreaseIncFG(17, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.IncreaseIncFG(18, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.IncreaseIncFG(19, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.IncreaseIncFG(20, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.IncreaseIncFG(21, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.IncreaseIncFG(22, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.IncreaseIncFG(23, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.IncreaseIncFG(24, par1);
            }
            else
                if (Controller.PrizeLinesBet == 15)
            {
                if (Controller.Bet == 5)
                    GameDatabase.IncreaseIncFG(25, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.IncreaseIncFG(26, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.IncreaseIncFG(27, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.IncreaseIncFG(28, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.IncreaseIncFG(29, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.IncreaseIncFG(30, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.IncreaseIncFG(31, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.IncreaseIncFG(32, par1);
            }
            else
                if (Controller.PrizeLinesBet == 25)
            {
                if (Controller.Bet == 5)
                    GameDatabase.IncreaseIncFG(33, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.IncreaseIncFG(34, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.IncreaseIncFG(35, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.IncreaseIncFG(36, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.IncreaseIncFG(37, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.IncreaseIncFG(38, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.IncreaseIncFG(39, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.IncreaseIncFG(40, par1);
            }
        }

        /// <summary>
        /// Passes par1 to GameDatabase.IncreaseIncJP for the current slot, with the same mapping as
        /// GetIncJackpot. Unmatched pairs make no call, so nothing shows that no slot was touched.
        /// </summary>
        protected void IncreaseIncJackpot(float par1)
        {
            // The chain is evaluated once per call. Only the first matching PrizeLinesBet block is
            // entered, and within it only the first matching Bet.
            if (Controller.PrizeLinesBet == 3)
            {
                if (Controller.Bet == 5)
                    GameDatabase.IncreaseIncJP(1, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.IncreaseIncJP(2, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.IncreaseIncJP(3, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.IncreaseIncJP(4, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.IncreaseIncJP(5, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.IncreaseIncJP(6, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.IncreaseIncJP(7, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.IncreaseIncJP(8, par1);
            }
            else
                if (Controller.PrizeLinesBet == 5)
            {
                if (Controller.Bet == 5)
                    GameDatabase.IncreaseIncJP(9, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.IncreaseIncJP(10, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.IncreaseIncJP(11, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.IncreaseIncJP(12, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.IncreaseIncJP(13, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.IncreaseIncJP(14, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.IncreaseIncJP(15, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.IncreaseIncJP(16, par1);
            }
            else
                if (Controller.PrizeLinesBet == 10)
            {
                if (Controller.Bet == 5)
                    GameDatabase.IncreaseIncJP(17, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.IncreaseIncJP(18, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.IncreaseIncJP(19, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.IncreaseIncJP(20, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.IncreaseIncJP(21, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.IncreaseIncJP(22, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.IncreaseIncJP(23, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.IncreaseIncJP(24, par1);
            }
            else
                if (Controller.PrizeLinesBet == 15)
            {
                if (Controller.Bet == 5)
                    GameDatabase.IncreaseIncJP(25, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.IncreaseIncJP(26, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.IncreaseIncJP(27, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.IncreaseIncJP(28, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.IncreaseIncJP(29, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.IncreaseIncJP(30, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.IncreaseIncJP(31, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.IncreaseIncJP(32, par1);
            }
            else
                if (Controller.PrizeLinesBet == 25)
            {
                if (Controller.Bet == 5)
                    GameDatabase.IncreaseIncJP(33, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.IncreaseIncJP(34, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.IncreaseIncJP(35, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.IncreaseIncJP(36, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.IncreaseIncJP(37, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.IncreaseIncJP(38, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.IncreaseIncJP(39, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.IncreaseIncJP(40, par1);
            }
        }

        /// <summary>
        /// Passes par1 to GameDatabase.DecreaseIncLW for the current slot, using the same table as
        /// the other LW wrappers. Any floor or clamping would be GameDatabase's concern, since this
        /// method only picks the slot. Unmatched pairs make no call.
        /// </summary>
        protected void DecreaseIncLuckyWheel(float par1)
        {
            // The slot depends on the controller values at call time, so reading then decreasing
            // in one step needs PrizeLinesBet and Bet unchanged between the two calls.
            if (Controller.PrizeLinesBet == 3)
            {
                if (Controller.Bet == 5)
                    GameDatabase.DecreaseIncLW(1, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.DecreaseIncLW(2, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.DecreaseIncLW(3, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.DecreaseIncLW(4, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.DecreaseIncLW(5, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.DecreaseIncLW(6, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.DecreaseIncLW(7, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.DecreaseIncLW(8, par1);
            }
            else
                if (Controller.PrizeLinesBet == 5)
            {
                if (Controller.Bet == 5)
                    GameDatabase.DecreaseIncLW(9, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.DecreaseIncLW(10, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.DecreaseIncLW(11, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.DecreaseIncLW(12, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.DecreaseIncLW(13, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.DecreaseIncLW(14, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.DecreaseIncLW(15, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.DecreaseIncLW(16, par1);
            }
            else
                if (Controller.PrizeLinesBet == 10)
            {
                if (Controller.Bet == 5)
                    GameDatabase.DecreaseIncLW(17, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.DecreaseIncLW(18, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.DecreaseIncLW(19, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.DecreaseIncLW(20, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.DecreaseIncLW(21, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.DecreaseIncLW(22, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.DecreaseIncLW(23, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.DecreaseIncLW(24, par1);
            }
            else
                if (Controller.PrizeLinesBet == 15)
            {
                if (Controller.Bet == 5)
                    GameDatabase.DecreaseIncLW(25, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.DecreaseIncLW(26, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.DecreaseIncLW(27, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.DecreaseIncLW(28, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.DecreaseIncLW(29, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.DecreaseIncLW(30, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.DecreaseIncLW(31, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.DecreaseIncLW(32, par1);
            }
            else
                if (Controller.PrizeLinesBet == 25)
            {
                if (Controller.Bet == 5)
                    GameDatabase.DecreaseIncLW(33, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.DecreaseIncLW(34, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.DecreaseIncLW(35, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.DecreaseIncLW(36, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.DecreaseIncLW(37, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.DecreaseIncLW(38, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.DecreaseIncLW(39, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.DecreaseIncLW(40, par1);
            }
        }

        /// <summary>
        /// Passes par1 to GameDatabase.DecreaseIncFG for the current slot, with the same table as
        /// GetIncFreeGame. Pairs the table does not cover make no call.
        /// </summary>
        protected void DecreaseIncFreeGame(float par1)
        {
            // PrizeLinesBet selects one of five blocks; values other than 3, 5, 10, 15 or 25 skip
            // every block.
            if (Controller.PrizeLinesBet == 3)
            {
                if (Controller.Bet == 5)
                    GameDatabase.DecreaseIncFG(1, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.DecreaseIncFG(2, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.DecreaseIncFG(3, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.DecreaseIncFG(4, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.DecreaseIncFG(5, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.DecreaseIncFG(6, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.DecreaseIncFG(7, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.DecreaseIncFG(8, par1);
            }
            else
                if (Controller.PrizeLinesBet == 5)
            {
                if (Controller.Bet == 5)
                    GameDatabase.DecreaseIncFG(9, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.DecreaseIncFG(10, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.DecreaseIncFG(11, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.DecreaseIncFG(12, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.DecreaseIncFG(13, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.DecreaseIncFG(14, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.DecreaseIncFG(15, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.DecreaseIncFG(16, par1);
            }
            else
                if (Controller.PrizeLinesBet == 10)
            {
                if (Controller.Bet == 5)
                    GameDatabase.DecreaseIncFG(17, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.DecreaseIncFG(18, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.DecreaseIncFG(19, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.DecreaseIncFG(20, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.DecreaseIncFG(21, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.DecreaseIncFG(22, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.DecreaseIncFG(23, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.DecreaseIncFG(24, par1);
            }
            else
                if (Controller.PrizeLinesBet == 15)
            {
                if (Controller.Bet == 5)
                    GameDatabase.DecreaseIncFG(25, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.DecreaseIncFG(26, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.DecreaseIncFG(27, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.DecreaseIncFG(28, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.DecreaseIncFG(29, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.DecreaseIncFG(30, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.DecreaseIncFG(31, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.DecreaseIncFG(32, par1);
            }
            else
                if (Controller.PrizeLinesBet == 25)
            {
                if (Controller.Bet == 5)
                    GameDatabase.DecreaseIncFG(33, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.DecreaseIncFG(34, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.DecreaseIncFG(35, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.DecreaseIncFG(36, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.DecreaseIncFG(37, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.DecreaseIncFG(38, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.DecreaseIncFG(39, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.DecreaseIncFG(40, par1);
            }
        }

        /// <summary>
        /// Passes par1 to GameDatabase.DecreaseIncJP for the current slot, using the same mapping
        /// as the other JP wrappers, so a following GetIncJackpot under the same bet settings reads
        /// that slot. Unmatched pairs make no call.
        /// </summary>
        protected void DecreaseIncJackpot(float par1)
        {
            // This is the last of the twelve wrappers sharing the slot table; all must keep
            // identical line and bet values and offsets.
            if (Controller.PrizeLinesBet == 3)
            {
                if (Controller.Bet == 5)
                    GameDatabase.DecreaseIncJP(1, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.DecreaseIncJP(2, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.DecreaseIncJP(3, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.DecreaseIncJP(4, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.DecreaseIncJP(5, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.DecreaseIncJP(6, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.DecreaseIncJP(7, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.DecreaseIncJP(8, par1);
            }
            else
                if (Controller.PrizeLinesBet == 5)
            {
                if (Controller.Bet == 5)
                    GameDatabase.DecreaseIncJP(9, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.DecreaseIncJP(10, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.DecreaseIncJP(11, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.DecreaseIncJP(12, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.DecreaseIncJP(13, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.DecreaseIncJP(14, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.DecreaseIncJP(15, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.DecreaseIncJP(16, par1);
            }
            else
                if (Controller.PrizeLinesBet == 10)
            {
                if (Controller.Bet == 5)
                    GameDatabase.DecreaseIncJP(17, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.DecreaseIncJP(18, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.DecreaseIncJP(19, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.DecreaseIncJP(20, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.DecreaseIncJP(21, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.DecreaseIncJP(22, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.DecreaseIncJP(23, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.DecreaseIncJP(24, par1);
            }
            else
                if (Controller.PrizeLinesBet == 15)
            {
                if (Controller.Bet == 5)
                    GameDatabase.DecreaseIncJP(25, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.DecreaseIncJP(26, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.DecreaseIncJP(27, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.DecreaseIncJP(28, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.DecreaseIncJP(29, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.DecreaseIncJP(30, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.DecreaseIncJP(31, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.DecreaseIncJP(32, par1);
            }
            else
                if (Controller.PrizeLinesBet == 25)
            {
                if (Controller.Bet == 5)
                    GameDatabase.DecreaseIncJP(33, par1);
                else
                    if (Controller.Bet == 10)
                    GameDatabase.DecreaseIncJP(34, par1);
                else
                    if (Controller.Bet == 15)
                    GameDatabase.DecreaseIncJP(35, par1);
                else
                    if (Controller.Bet == 20)
                    GameDatabase.DecreaseIncJP(36, par1);
                else
                    if (Controller.Bet == 25)
                    GameDatabase.DecreaseIncJP(37, par1);
                else
                    if (Controller.Bet == 30)
                    GameDatabase.DecreaseIncJP(38, par1);
                else
                    if (Controller.Bet == 35)
                    GameDatabase.DecreaseIncJP(39, par1);
                else
                    if (Controller.Bet == 40)
                    GameDatabase.DecreaseIncJP(40, par1);
            }
        }
    }
}
