/*
 * Holds player-wide values: credits, lifetime credits in and out, a first-run flag and PerceConf.
 * On Start it seeds PerceConf to 70 on the first run, or whenever PerceConf reads 0. External
 * credit operations update Credits together with the Entrada or Saida total, then raise the
 * matching event with the amount moved.
 */
using System;

namespace EvbeVia
{
    /// <summary>
    /// Player-wide values. Keys are stored with an empty prefix, so the full "EvbeVia-" names are
    /// the stored names.
    /// </summary>
    public class PlayerDatabase : Database
    {
        public class IntKey
        {
            public const string Credits = "EvbeVia-Credits";
            public const string Entrada = "EvbeVia-Entrada";
            public const string Saida = "EvbeVia-Saida";
            public const string FirstRun = "EvbeVia-FirstRun";
            public const string PerceConf = "EvbeVia-PerceConf";
        }

        private static class Constants
        {
            public const int PERCE_MAX = 70;
        }

        #region Events

        public event Action<int> OnIncreaseCreditsFromExternal;
        public event Action<int> OnRemoveAllCreditsFromExternal;

        #endregion

        #region Database

        protected override void Awake()
        {
            base.Awake();

            keyPrefix = string.Empty;
        }

        private void Start()
        {
            // The seeding block runs only while FirstRun reads 0; writing 1 keeps it from running
            // again.
            var first = GetInt(IntKey.FirstRun) == 0;
            
            if (first)
            {
                SetInt(IntKey.FirstRun, 1);
                SetInt(IntKey.PerceConf, Constants.PERCE_MAX);
            }

            // This second check also repairs a PerceConf that was set to 0 after the first run, so
            // it leaves Start as 70 rather than 0.
            if (GetInt(IntKey.PerceConf) == 0)
            {
                SetInt(IntKey.PerceConf, Constants.PERCE_MAX);
            }
        }

        #endregion

        /// <summary>
        /// Credits and Entrada grow by the same amount, which keeps the Entrada minus Saida balance
        /// in step with inserted credits. The event fires only after both writes.
        /// </summary>
        public void IncreaseCreditsFromExternal(int amount)
        {
            IncreaseInt(IntKey.Credits, amount);
            IncreaseInt(IntKey.Entrada, amount);

            if (OnIncreaseCreditsFromExternal != null)
                OnIncreaseCreditsFromExternal(amount);
        }

        public void RemoveAllCreditsFromExternal()
        {
            // The balance is read before zeroing, so Saida grows by the full amount removed.
            // Example: 750 credits gives Credits 0, Saida +750, and the event receives 750.
            int amount = GetInt(IntKey.Credits);
            SetInt(IntKey.Credits, 0);
            IncreaseInt(IntKey.Saida, amount);

            if (OnRemoveAllCreditsFromExternal != null)
                OnRemoveAllCreditsFromExternal(amount);
        }

        /// <summary>
        /// Only the in/out totals are cleared; Credits is left unchanged.
        /// </summary>
        public void ClearVirtual()
        {
            SetInt(IntKey.Entrada, 0);
            SetInt(IntKey.Saida, 0);
        }
    }
}
