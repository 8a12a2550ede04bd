/*
 * Defines the TorveRo game's stored key names. It wraps the base float storage with indexed
 * accessors for three families of float counters, IncJP, IncFG and IncLW, each addressed by
 * appending a decimal index to a base name. ClearVirtual zeros indexes 1 through 40 of all three
 * families and touches no other key.
 */
namespace EvbeVia.TorveRo
{
    /// <summary>
    /// Game-specific counters and indexed floats. Awake sets keyPrefix to "EvbeVia-TVM-", unlike
    /// the player database's empty prefix.
    /// </summary>
    public class Database : EvbeVia.Database
    {
        public class IntKey
        {
            public const string Apostado = "Apostado";
            public const string ApostadoVirtual = "ApostadoVirtual";

            public const string Premiado = "Premiado";
            public const string PremiadoVirtual = "PremiadoVirtual";

            public const string Rodada = "Rodada";

            public const string LuckyWheelBonus = "LuckyWheelBonus";

            public const string IncrementoAcumulado = "IncrementoAcumulado";

            public const string LastLuckyWheel = "LastLuckyWheel";
            public const string LastFreeGame = "LastFreeGame";
            public const string LastJackpot = "LastJackpot";

            public const string DobraWin = "DobraWin";
            public const string DobraLose = "DobraLose";

            public const string LastBet = "LastBet";
            /// <summary>
            /// ConfigureState stores the prize-lines index (1 to 5) under this key, not the number
            /// of lines.
            /// </summary>
            public const string LastPrizeLinestBet = "LastPrizeLinesBet";
        }

        public class FloatKey
        {
            public const string IncJP = "IncJP"; // IncJP1
            public const string IncFG = "IncFG"; // IncFG1
            public const string IncLW = "IncLW"; // IncLW1
            /// <summary>
            /// IncAcumulado is the only float key here used without an index.
            /// </summary>
            public const string IncAcumulado = "IncAcumulado";
        }

        #region Database

        protected override void Awake()
        {
            base.Awake();

            keyPrefix = "EvbeVia-TVM-";
        }

        #endregion

        #region IncJP

        /// <summary>
        /// The key is the base name followed by the index with no padding. For example, index 12
        /// reads "IncJP12" and index 1 reads "IncJP1", so the two never share a key.
        /// </summary>
        public float GetIncJP(int index)
        {
            return GetFloat(FloatKey.IncJP + index.ToString());
        }
        public void SetIncJP(int index, float value)
        {
            SetFloat(FloatKey.IncJP + index.ToString(), value);
        }

        /// <summary>
        /// Increase and Decrease pass the same composed key to the base float helpers, so all four
        /// accessors of a family at one index share one stored value.
        /// </summary>
        public void IncreaseIncJP(int index, float value)
        {
            IncreaseFloat(FloatKey.IncJP + index.ToString(), value);
        }

        public void DecreaseIncJP(int index, float value)
        {
            DecreaseFloat(FloatKey.IncJP + index.ToString(), value);
        }

        #endregion

        #region IncFG

        public float GetIncFG(int index)
        {
            return GetFloat(FloatKey.IncFG + index.ToString());
        }
        public void SetIncFG(int index, float value)
        {
            SetFloat(FloatKey.IncFG + index.ToString(), value);
        }

        public void IncreaseIncFG(int index, float value)
        {
            IncreaseFloat(FloatKey.IncFG + index.ToString(), value);
        }

        public void DecreaseIncFG(int index, float value)
        {
            DecreaseFloat(FloatKey.IncFG + index.ToString(), value);
        }

        #endregion

        #region IncLW

        public float GetIncLW(int index)
        {
            return GetFloat(FloatKey.IncLW + index.ToString());
        }
        public void SetIncLW(int index, float value)
        {
            SetFloat(FloatKey.IncLW + index.ToString(), value);
        }

        public void IncreaseIncLW(int index, float value)
        {
            IncreaseFloat(FloatKey.IncLW + index.ToString(), value);
        }

        public void DecreaseIncLW(int index, float value)
        {
            DecreaseFloat(FloatKey.IncLW + index.ToString(), value);
        }

        #endregion

        /// <summary>
        /// Indexes outside 1..40 are not cleared, and neither are IncAcumulado nor any int counter.
        /// </summary>
        public void ClearVirtual()
        {
            for (int i = 1; i <= 40; i++)
            {
                SetIncJP(i, 0);
                SetIncFG(i, 0);
                SetIncLW(i, 0);
            }
        }
    }
}
