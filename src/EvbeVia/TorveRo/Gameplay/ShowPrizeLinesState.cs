/*
 * Steps through the line prizes earned on the current spin one at a time, highlighting each line's
 * slots and line number and adding its reward to the gain. On enable, a coroutine keeps only the
 * line prizes from the controller's earned prizes and shows each one, pausing lineInterval seconds
 * after each. It then hands off to the show-prizes state, or to the pre-lucky-wheel state when the
 * raffler asks for the lucky wheel. Both target states are fetched from the same GameObject in
 * Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace EvbeVia.TorveRo.Gameplay
{
    public class ShowPrizeLinesState : State
    {
        private State showPrizeState;
        private State preLuckyWheelState;

        /// <summary>
        /// Seconds each line stays on screen. The pause also follows the last line, so 3 lines at
        /// 0.5 s delay the handoff by 1.5 s.
        /// </summary>
        [SerializeField]
        private float lineInterval = 0.5f;

        protected override void Awake()
        {
            base.Awake();
            showPrizeState = GetComponent<ShowPrizesState>();
            preLuckyWheelState = GetComponent<PreLuckyWheelState>();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // State.OnDisable stops all coroutines, so leaving this state early cancels the lines
            // not yet shown.
            StartCoroutine(ShowPrizeLinesProcess());
        }

        private IEnumerator ShowPrizeLinesProcess()
        {
            var lineEarnedPrizes = new List<LineEarnedPrize>();

            foreach (var earnedPrize in references.controller.EarnedPrizes)
            {
                // The `as` cast yields null for prizes that are not line prizes, so those are
                // skipped here and never add to the gain in this state.
                var lineEarnedPrize = earnedPrize as LineEarnedPrize;
                if (lineEarnedPrize != null)
                    lineEarnedPrizes.Add(lineEarnedPrize);
            }

            // With no line prizes, the message and buttons are left alone and the state changes at
            // once, in the same frame.
            if (lineEarnedPrizes.Count > 0)
            {
                references.message.CurrentText = UI.Message.Text.Win;

                // Outside a free game, button 7 shows the "Init" sprite and is the only
                // interactable button. During a free game the buttons are left as they are.
                if (!references.freeGameController.Enabled)
                {
                    references.buttons.button7.SetSprite("Init");
                    DisableAllButtonsExcept(references.buttons.button7);
                }

                foreach (var lineEarnedPrize in lineEarnedPrizes)
                {
                    ShowPrizeLine(lineEarnedPrize);
                    UpdateGain(lineEarnedPrize);

                    yield return new WaitForSeconds(lineInterval);
                }
            }

            ChangeState(!references.startRaffler.RunLuckyWheel ? showPrizeState : preLuckyWheelState);
        }

        private void ShowPrizeLine(LineEarnedPrize earnedPrize)
        {
            UpdateSlots(earnedPrize);
            UpdatePrizeLineNumbers(earnedPrize);
            references.soundPlayer.PlayOneShot("prizeLine", null);
        }

        /// <summary>
        /// Builds 15 updates, one per cell of the 3x5 grid. Cells on the prize line that the prize
        /// matched blink, other cells on that line are marked Chosen, and every cell off the line
        /// is dimmed.
        /// </summary>
        private void UpdateSlots(LineEarnedPrize earnedPrize)
        {
            var figures = references.startRaffler.Current;
            var slotUpdates = new List<UI.SlotUpdate>();

            for (int line = 0; line < 3; line++)
            {
                for (int row = 0; row < 5; row++)
                {
                    var state = UI.Slot.State.Dimmed;

                    if (earnedPrize.PrizeLine.Contains(line, row))
                    {
                        if (earnedPrize.ContainsSlotIndex(line, row))
                            state = UI.Slot.State.Blinking;
                        else
                            state = UI.Slot.State.Chosen;
                    }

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

        private void UpdatePrizeLineNumbers(LineEarnedPrize earnedPrize)
        {
            var currentPrizeLinesBet = references.controller.GetPrizeLinesBetFromIndex(references.controller.PrizeLinesBetIndex);
            var numberUpdates = new List<UI.PrizeLineNumberUpdate>();

            for (int n = 1; n <= 25; n++)
            {
                var state = UI.PrizeLineNumber.State.Squared;

                if (n <= currentPrizeLinesBet)
                    state = earnedPrize.PrizeLine.Index == n ? UI.PrizeLineNumber.State.Hidden : UI.PrizeLineNumber.State.Enabled;

                numberUpdates.Add(new UI.PrizeLineNumberUpdate()
                {
                    number = n,
                    newState = state
                });
            }

            references.prizeLineNumbersController.UpdateState(numberUpdates);
        }

        private void UpdateGain(EarnedPrize earnedPrize)
        {
            var rewardPrize = earnedPrize.PrizeInfo as RewardPrize;

            if (rewardPrize == null)
                return;

            // The gain accumulates across lines. A reward of 20 at a bet of 5 adds 100 on top of
            // earlier lines.
            references.controller.Gain += rewardPrize.Reward * references.controller.Bet;
            references.gainValue.Value = references.controller.Gain;
        }
    }
}
