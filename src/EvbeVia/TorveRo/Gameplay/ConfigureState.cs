/*
 * Handles the betting state between spins. On enable it restores stored values on the first round
 * or redraws the last raffle later, shows status messages, and schedules an automatic start when
 * autoplay is active and credits cover the wager. Buttons cycle the prize-lines index, raise the
 * bet, set the maximum bet, open help or cash out. Setting Bet or the lines index recomputes
 * Aumento (bet × lines), and that in turn recomputes the jackpot amounts. button7 pays Aumento out
 * of Credits, adds it to both Apostado counters and switches to ChoosingState.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EvbeVia.TorveRo.UI;

namespace EvbeVia.TorveRo.Gameplay
{
    public class ConfigureState : State
    {
        [SerializeField] private GameObject storePopup = null;
        [SerializeField] private Integrator integrator = null;

        private State choosingState;
        /// <summary>
        /// The bet moves in steps of MIN_BET from 5 up to 40, then wraps back to 5.
        /// </summary>
        private const int MIN_BET = 5;
        private const int MAX_BET = 40;

        [SerializeField] private int insertCreditsValue = 500;

        [SerializeField] private float timeToAutoPlay = 1f;

        /// <summary>
        /// The first enable loads stored values and shows a random grid; later enables redraw the
        /// last raffle's grid.
        /// </summary>
        private bool firstRound = true;
        /// <summary>
        /// Captured after a bet is paid. If Credits still equal it when this state returns, no
        /// prize was added and "Pierde" shows. Example: 1000 credits minus a 200 wager is 800;
        /// returning at 800 shows "Pierde". The initial -1 does not match a non-negative balance.
        /// </summary>
        private int lastCredits = -1;

        /// <summary>
        /// Zero means UpdateJackpot falls back to 160000.
        /// </summary>
        public int JackpotMax { get; set; }
        #region References

        private int Credits
        {
            get { return references.controller.Credits; }
            set
            {
                references.controller.Credits = value;
                references.creditsValue.Value = value;
            }
        }

        /// <summary>
        /// Each write persists LastBet, updates the text and recomputes Aumento, and through it the
        /// jackpot.
        /// </summary>
        private int Bet
        {
            get { return references.controller.Bet; }
            set
            {
                Databases.TorveRo.SetInt(Database.IntKey.LastBet, value);

                references.controller.Bet = value;
                references.betText.text = value.ToString();
                UpdateAumento();
            }
        }

        private int PrizeLinesBetIndex
        {
            get { return references.controller.PrizeLinesBetIndex; }
        }

        private int PrizeLinesBet
        {
            get { return references.controller.PrizeLinesBet; }
        }

        /// <summary>
        /// Writing Aumento refreshes the jackpot amounts, so every Bet or lines change ends in
        /// UpdateJackpot.
        /// </summary>
        private int Aumento
        {
            get { return references.controller.Aumento; }
            set
            {
                references.controller.Aumento = value;
                references.aumentoValue.Value = value;

                UpdateJackpot();
            }
        }

        #endregion

        #region MonoBehaviour

        protected override void Awake()
        {
            base.Awake();

            choosingState = GetComponent<ChoosingState>();

            // Registered in Awake and removed in OnDestroy rather than on enable/disable, so
            // credit changes keep arriving while this state is inactive.
            Databases.Player.RegisterIntUpdateListener(PlayerDatabase.IntKey.Credits, PlayerDatabase_OnCreditsUpdate);
        }

        private void OnDestroy()
        {
            Databases.Player.UnregisterIntUpdateListener(PlayerDatabase.IntKey.Credits, PlayerDatabase_OnCreditsUpdate);
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            StartCoroutine(MessageProcess());

            references.leds.SetRunning();
            references.soundPlayer.StopAll();

            references.buttons.button2.SetSprite("Empty");
            references.buttons.button3.SetSprite("Help");
            references.buttons.button4.SetSprite("Lines");
            references.buttons.button7.SetSprite("Init");

            EnableAllButtons();

            if (firstRound)
            {
                StartValues();
                SimulateLastRaffle();
                firstRound = false;
            }
            else
            {
                ResetAll();
            }

            // Invoke finds AutoInit by name, so renaming that method breaks autoplay without a
            // compile error.
            if (references.autoPlay.Activated)
            {
                if (Credits >= Aumento)
                {
                    Invoke("AutoInit", timeToAutoPlay);
                }
                else
                {
                    references.autoPlay.Close();
                    OnNoCredits();
                }
            }
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            // Stops the PressInit/LineOrBet toggle started by MessageProcess.
            references.message.StopToggle();
        }

        private IEnumerator MessageProcess()
        {
            if (Credits == lastCredits)
            {
                references.message.CurrentText = Message.Text.Pierde;
        
                yield return new WaitForSeconds(1f);
            }

            references.message.StartToggle(Message.Text.PressInit, Message.Text.LineOrBet);
        }

        #endregion

        /// <summary>
        /// A stored 0 (nothing saved yet) becomes bet 5 and lines index 5. Bet is set before the
        /// lines index; both recompute Aumento, so the final value uses both stored values. The
        /// lines are not drawn on this first load.
        /// </summary>
        private void StartValues()
        {
            Credits = Databases.Player.GetInt(PlayerDatabase.IntKey.Credits);
            
            int lastBet = Databases.TorveRo.GetInt(Database.IntKey.LastBet);
            
            if (lastBet == 0)
                lastBet = 5;
            
            Bet = lastBet;
            
            int lastLines = Databases.TorveRo.GetInt(Database.IntKey.LastPrizeLinestBet);
            if (lastLines == 0)
                lastLines = 5;

            SetPrizeLinesBetIndex(lastLines, false);
        }

        /// <summary>
        /// Casts 0..count-1 to Figure, which matches enum members only while their values run
        /// contiguously from 0.
        /// </summary>
        private void SimulateLastRaffle()
        {
            int figuresMax = Enum.GetValues(typeof(Figure)).Length;
            List<SlotUpdate> updates = new List<SlotUpdate>();

            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 5; j++)
                {
                    updates.Add(new SlotUpdate { line = i, row = j, newState = Slot.State.Chosen, figure = (Figure)UnityEngine.Random.Range(0, figuresMax) });
                }
            }

            references.slotsController.UpdateSlots(updates);
        }

        /// <summary>
        /// The stored value is the index, while the displayed text is the line count that the
        /// controller derives from it.
        /// </summary>
        private void SetPrizeLinesBetIndex(int prizeLinesBetIndex, bool showLines)
        {
            Databases.TorveRo.SetInt(Database.IntKey.LastPrizeLinestBet, prizeLinesBetIndex);
            
            references.controller.PrizeLinesBetIndex = prizeLinesBetIndex;
            references.prizeLinesBetText.text = PrizeLinesBet.ToString();
            UpdateAumento();

            if (!showLines)
                return;

            references.prizeLinesController.Show(prizeLinesBetIndex);
            UpdatePrizeLineNumbers();
        }

        private void UpdateAumento()
        {
            // Example: bet 10 with 25 lines gives Aumento 250.
            Aumento = Bet * PrizeLinesBet;
        }

        /// <summary>
        /// Tiers by Aumento: below 50 hides the jackpot; 50-179 gives half of grand; 180-259 gives
        /// three quarters; 260 and above gives the full amount. Major is half of grand and minor is
        /// a quarter. Example with the 160000 default and Aumento 250: grand 120000, major 60000,
        /// minor 30000.
        /// </summary>
        private void UpdateJackpot()
        {
            float grand = JackpotMax != 0 ? JackpotMax: 160000;

            if (Aumento < 50)
            {
                grand = 0;
            }
            else if (Aumento >= 50 && Aumento < 180)
            {
                grand *= 0.5f;
            }
            else if (Aumento >= 180 && Aumento < 260)
            {
                grand *= 0.75f;
            }

            float major = grand * 0.5f;
            float minor = major * 0.5f;

            // The int casts truncate any fraction from the multipliers.
            references.controller.Grand = (int)grand;
            references.controller.Major = (int)major;
            references.controller.Minor = (int)minor;

            if (grand == 0f)
            {
                references.grand.enabled = false;
                references.major.enabled = false;
                references.minor.enabled = false;
            }
            else
            {
                references.grand.enabled = true;
                references.major.enabled = true;
                references.minor.enabled = true;

                references.grand.text = grand.ToString();
                references.major.text = major.ToString();
                references.minor.text = minor.ToString();
            }
        }

        /// <summary>
        /// Shows the last raffle's grid again and resets the line numbers and earned prizes for the
        /// next bet.
        /// </summary>
        private void ResetAll()
        {
            ResetSlots();
            UpdatePrizeLineNumbers();

            references.controller.ClearEarnedPrizes();
        }

        private void ResetSlots()
        {
            Figure[,] figures = references.startRaffler.Current;
            List<SlotUpdate> updates = new List<SlotUpdate>();

            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 5; j++)
                {
                    updates.Add(new SlotUpdate { line = i, row = j, newState = Slot.State.Chosen, figure = figures[i, j] });
                }
            }

            references.slotsController.UpdateSlots(updates);
        }

        private void UpdatePrizeLineNumbers()
        {
            int numberOfLinesBet = references.controller.GetPrizeLinesBetFromIndex(references.controller.PrizeLinesBetIndex);
            List<PrizeLineNumberUpdate> updates = new List<PrizeLineNumberUpdate>();

            for (int i = 1; i <= 25; i++)
            {
                updates.Add(new PrizeLineNumberUpdate
                {
                    number = i,
                    newState = i <= numberOfLinesBet ? PrizeLineNumber.State.NotEarned : PrizeLineNumber.State.NotBet
                });
            }

            references.prizeLineNumbersController.UpdateState(updates);
        }

        /// <summary>
        /// Returns true when it closed the screen; callers then skip their own action, so a press
        /// with the cash-out screen open only closes it.
        /// </summary>
        private bool CloseCashOutScreen()
        {
            if (references.cashOutScreen.activeSelf)
            {
                references.cashOutScreen.SetActive(false);
                
                return true;
            }

            return false;
        }

        #region GameButton

        protected override void Button1Click()
        {
            base.Button1Click();

            integrator.CashOut();
        }

        protected override void Button3Click()
        {
            base.Button3Click();

            if (CloseCashOutScreen())
                return;

            references.helpScreen.SetActive(true);
        }

        protected override void Button4Click()
        {
            base.Button4Click();

            if (CloseCashOutScreen())
                return;

            // The index cycles 1→2→3→4→5→1; for example, 5 % 5 + 1 = 1.
            int index = (PrizeLinesBetIndex % 5) + 1;
            SetPrizeLinesBetIndex(index, true);
            references.soundPlayer.PlayOneShot("selectLines");
        }

        protected override void Button5Click()
        {
            base.Button5Click();

            if (CloseCashOutScreen())
                return;

            // On wrap the setter runs twice: 40 + 5 = 45 is briefly stored and shown before
            // MIN_BET replaces it.
            Bet += MIN_BET;

            if (Bet > MAX_BET)
            {
                Bet = MIN_BET;
            }

            references.soundPlayer.PlayOneShot("bet");
        }

        protected override void Button6Click()
        {
            base.Button6Click();

            if (CloseCashOutScreen())
                return;

            Bet = MAX_BET;
            SetPrizeLinesBetIndex(5, true);
        }

        protected override void Button7Click()
        {
            base.Button7Click();

            if (CloseCashOutScreen())
                return;

            // A wager larger than the balance starts nothing.
            if (Aumento > Credits)
            {
                OnNoCredits();
                return;
            }

            // The wager is recorded in both Apostado and ApostadoVirtual; lastCredits takes the
            // balance after the deduction.
            Credits -= Aumento;
            Databases.TorveRo.IncreaseInt(Database.IntKey.Apostado, Aumento);
            Databases.TorveRo.IncreaseInt(Database.IntKey.ApostadoVirtual, Aumento);

            lastCredits = Credits;

			references.prizeLinesController.Hide();
            ChangeState(choosingState);
        }

        protected override void Button7LongPress()
        {
            base.Button7LongPress();

            // Long press opens autoplay with AutoInit as the callback.
            references.autoPlay.Open(AutoInit);
        }

        private void AutoInit()
        {
            // The delayed Invoke can fire after this state was left or autoplay was closed, so
            // both are checked before starting.
            if (enabled && references.autoPlay.Activated)
            {
                Button7Click();
            }
        }

        #endregion

        #region Database

        /// <summary>
        /// Mirrors each database credit change into the controller and the display, including while
        /// this state is disabled.
        /// </summary>
        private void PlayerDatabase_OnCreditsUpdate(int credits)
        {
            Credits = credits;
        }

        #endregion

        private void OnNoCredits()
        {
        }
    }
}
