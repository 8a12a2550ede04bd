/*
 * Shows the combined result of a spin and decides what comes next: jackpot, free game, rewarding,
 * or waiting for the player to take or double. OnEnable branches on PreviousState. After the line
 * display or the lucky wheel, a jackpot is checked first, then a free-game trigger, then a timed
 * move to rewarding during a free game; otherwise take/double buttons appear. After the jackpot
 * the same chain runs without the jackpot check and offers only take. After a free game it
 * continues straight on. Buttons lead to dobra or rewarding, and a long press on button 7 opens
 * auto play.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UI = EvbeVia.TorveRo.UI;

namespace EvbeVia.TorveRo.Gameplay
{
    public class ShowPrizesState : State
    {
        /// <summary>
        /// Delay in seconds before an automatic take fires while auto play is active.
        /// </summary>
        [SerializeField]
        private float timeToAutoTake = 2.0f;

        [SerializeField]
        private float timeToStartJackpot = 3.0f;

        [SerializeField]
        private float timeToStartFreeGame = 3.0f;

        [SerializeField]
        private float timeToContinueAfterFreeGame = 1.0f;

        /// <summary>
        /// Delay before moving to rewarding when a spin inside a running free game ends here.
        /// </summary>
        [SerializeField]
        private float freeGameTimeToRewardingState = 2.5f;

        [SerializeField]
        private float screenFreeGamePrizeToChoosingState = 4.08f;

        [SerializeField]
        private int minRewardToPlaySpecialSound = 2500;

        [SerializeField]
        private int minRewardToShowWoman = 5000;

        [SerializeField]
        private int minRewardToShowMan = 10000;

        private State dobraState;
        private State jackpotState;
        private State freeGameState;
        private State choosingState;

        /// <summary>
        /// Figures whose presence among the earned prizes starts the great-prize sound.
        /// </summary>
        private List<Figure> greatFigures;

        protected override void Awake()
        {
            base.Awake();

            dobraState = GetComponent<DobraState>();
            jackpotState = GetComponent<JackpotState>();
            freeGameState = GetComponent<FreeGameState>();
            choosingState = GetComponent<ChoosingState>();

            greatFigures = new List<Figure>()
            {
                Figure.House,
                Figure.Ship,
                Figure.Airplane,
                Figure.Girl,
                Figure.Man
            };
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            bool hasJackpotPrize = references.controller.EarnedPrizes.Exists(ep => ep.PrizeInfo.Figure == Figure.Jackpot);
            // A free-game figure earned while a free game is already running does not start
            // another free game from this state.
            bool hasFreeGamePrize = references.controller.EarnedPrizes.Exists(ep => ep.PrizeInfo.Figure == Figure.FreeGame && !references.freeGameController.Enabled);
            bool allowLuckyWheelPrize = references.startRaffler.RunLuckyWheel;

            // For any other previous state no transition, button or sound logic runs; only the
            // slots and line numbers below are refreshed.
            if (PreviousState is ShowPrizeLinesState || PreviousState is LuckyWheelState)
            {
                if (hasJackpotPrize)
                    StartCoroutine(StartJackpot());
                else if (hasFreeGamePrize)
                    StartCoroutine(StartFreeGame());
                else if (references.freeGameController.Enabled)
                    ChangeState(rewardingState, freeGameTimeToRewardingState);
                else
                {
                    // When the lucky wheel ran, only take is offered, with no double option.
                    if (allowLuckyWheelPrize)
                        EnableTakeButton();
                    else
                        EnableDoubleAndTakeButtons();

                    ExecuteAutoTake();
                    TryToStartSpecialSound();
                }
            }
            else if (PreviousState is JackpotState)
            {
                if (hasFreeGamePrize)
                    StartCoroutine(StartFreeGame());
                else if (references.freeGameController.Enabled)
                    ChangeState(rewardingState, freeGameTimeToRewardingState);
                else
                {
                    EnableTakeButton();
                    ExecuteAutoTake();
                    TryToStartSpecialSound();
                }
            }
            else if (PreviousState is FreeGameState)
            {
                ContinueAfterFreeGame();
            }

            // This runs after the branching, so the blinking result is shown even while a delayed
            // or coroutine-driven state change is pending.
            UpdateSlots();

            if (!(PreviousState is FreeGameState))
                UpdatePrizeLineNumbers();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            // Stops the message toggle that EnableDoubleAndTakeButtons may have started.
            references.message.StopToggle();
        }

        /// <summary>
        /// Plays the start clip only if a great figure was earned and neither great-prize clip is
        /// already playing. By C# precedence, the loop then starts if this state is still enabled,
        /// or if rewarding is enabled while the win panel is closed.
        /// </summary>
        private void TryToStartSpecialSound()
        {
            if (references.controller.EarnedPrizes.Exists(ep => greatFigures.Contains(ep.PrizeInfo.Figure)))
            {
                if (references.soundPlayer.IsPlaying("greatPrize-start") || references.soundPlayer.IsPlaying("greatPrize-loop"))
                    return;

                references.soundPlayer.PlayOneShot("greatPrize-start", () => {
                    if (enabled || rewardingState.enabled && !references.youWin.Opened)
                        references.soundPlayer.PlayLoop("greatPrize-loop");
                });
            }
        }

        /// <summary>
        /// Disables every button during the wait. The wait is a coroutine, so leaving this state
        /// first cancels the jackpot start.
        /// </summary>
        private IEnumerator StartJackpot()
        {
            references.message.CurrentText = UI.Message.Text.JuegoJack;
            DisableAllButtons();
            references.leds.SetRunning();
            references.soundPlayer.PlayOneShot("jackpot-start", null);

            yield return new WaitForSeconds(timeToStartJackpot);

            ChangeState(jackpotState);
        }

        private IEnumerator StartFreeGame()
        {
            references.message.CurrentText = UI.Message.Text.Free;
            DisableAllButtons();
            references.leds.SetRunning();
            references.soundPlayer.PlayOneShot("freegame-start", null);

            yield return new WaitForSeconds(timeToStartFreeGame);

            ChangeState(freeGameState);
        }

        /// <summary>
        /// A gain of zero or less after the free game leads to the choosing state; any positive
        /// gain leads to rewarding, both after timeToContinueAfterFreeGame.
        /// </summary>
        private void ContinueAfterFreeGame()
        {
            references.soundPlayer.PlayLoop("freegame-background");

            var nextState = references.controller.Gain <= 0 ? choosingState : (State)rewardingState;
            ChangeState(nextState, timeToContinueAfterFreeGame);
        }

        private void EnableTakeButton()
        {
            references.message.CurrentText = UI.Message.Text.Take;
            DisableAllButtonsExcept(references.buttons.button7);
            references.buttons.button7.SetSprite("Take");
        }

        private void EnableDoubleAndTakeButtons()
        {
            references.message.StartToggle(new UI.Message.Text[] { UI.Message.Text.TakeDouble,
                                           UI.Message.Text.Win });
            DisableAllButtonsExcept(references.buttons.button3, references.buttons.button7);
            references.buttons.button3.SetSprite("Double");
            references.buttons.button7.SetSprite("Take");
        }

        /// <summary>
        /// Invoke looks the method up by the string name, so renaming AutoTake breaks it.
        /// State.OnDisable calls CancelInvoke, which drops a pending call.
        /// </summary>
        private void ExecuteAutoTake()
        {
            if (references.autoPlay.Activated)
                Invoke("AutoTake", timeToAutoTake);
        }

        /// <summary>
        /// Every cell belonging to any earned prize blinks and the rest show normally, unlike the
        /// line display, which dims cells off the line.
        /// </summary>
        private void UpdateSlots()
        {
            var figures = references.startRaffler.Current;
            var slotUpdates = new List<UI.SlotUpdate>();

            for (int line = 0; line < 3; line++)
            {
                for (int row = 0; row < 5; row++)
                {
                    bool contains = references.controller.EarnedPrizes.Exists(earnedPrize => earnedPrize.ContainsSlotIndex(line, row));
                    var state = contains ? UI.Slot.State.Blinking : UI.Slot.State.Normal;

                    slotUpdates.Add(new UI.SlotUpdate()
                    {
                        line = line,
                        row = row,
                        newState = state,
                        figure = figures[line, row]
                    });
                }
            }

            references.slotsController.UpdateSlots(slotUpdates);
        }

        private void UpdatePrizeLineNumbers()
        {
            var currentPrizeLinesBet = references.controller.GetPrizeLinesBetFromIndex(references.controller.PrizeLinesBetIndex);
            var numberUpdates = new List<UI.PrizeLineNumberUpdate>();

            for (int n = 1; n <= 25; n++)
            {
                var state = UI.PrizeLineNumber.State.Squared;

                // A number is hidden when any earned line prize uses it, so several lines can be
                // hidden together.
                if (n <= currentPrizeLinesBet)
                    state = references.controller.EarnedPrizes.Exists(ep => ep is LineEarnedPrize && (ep as LineEarnedPrize).PrizeLine.Index == n) ? UI.PrizeLineNumber.State.Hidden : UI.PrizeLineNumber.State.Enabled;

                numberUpdates.Add(new UI.PrizeLineNumberUpdate()
                {
                    number = n,
                    newState = state
                });
            }

            references.prizeLineNumbersController.UpdateState(numberUpdates);
        }

        protected override void Button3Click()
        {
            base.Button3Click();
            ChangeState(dobraState);
        }

        protected override void Button7Click()
        {
            base.Button7Click();
            ChangeState(rewardingState);
        }

        protected override void Button7LongPress()
        {
            base.Button7LongPress();
            // Hands AutoTake to the auto-play panel as its callback.
            references.autoPlay.Open(AutoTake);
        }

        private void AutoTake()
        {
            // The invoke or the panel callback can arrive after this state was left or auto play
            // was switched off, so both are checked again.
            if (this.enabled && references.autoPlay.Activated)
                Button7Click();
        }
    }

    /// <summary>
    /// Plain holder for a line/row pair on the slot grid.
    /// </summary>
    public class SlotIndex
    {
        public int Line { get; set; }
        public int Row { get; set; }
    }
}
