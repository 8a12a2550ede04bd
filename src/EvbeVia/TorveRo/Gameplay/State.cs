/*
 * Base for game-state components that share one GameObject with the GameController and pass
 * control by enabling the next state and disabling the current one. Enabling a state subscribes
 * its seven button handlers. Disabling unsubscribes them and stops its coroutines and pending
 * Invoke calls, so only the enabled state reacts to input and timers. ChangeState records the
 * caller as the next state's PreviousState, which subclasses branch on in OnEnable. It also
 * provides shared helpers for button interactivity, free-game prize flags and gain, and ending a
 * free game via the coin animation and a callback.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UI = EvbeVia.TorveRo.UI;

namespace EvbeVia.TorveRo.Gameplay
{
    public abstract class State : MonoBehaviour
    {
        /// <summary>
        /// Set by the state that hands over control, just before this state is enabled.
        /// </summary>
        public State PreviousState { get; private set; }

        protected References references;

        private List<UI.GameButton> allButtons;
        /// <summary>
        /// Handle of the pending delayed change, kept so that only one such change can be waiting
        /// at a time.
        /// </summary>
        private Coroutine changeStateProcess;

        protected State rewardingState;
        private System.Action onFinishFreeGameCallback;

        protected virtual void Awake()
        {
            // Requires a GameController on the same GameObject; the References are read once here
            // and shared by all state logic.
            references = GetComponent<GameController>().References;

            allButtons = new List<UI.GameButton>()
            {
                references.buttons.button1,
                references.buttons.button2,
                references.buttons.button3,
                references.buttons.button4,
                references.buttons.button5,
                references.buttons.button6,
                references.buttons.button7
            };

            rewardingState = GetComponent<RewardingState>();
        }

        protected virtual void ChangeState(State nextState, float time)
        {
            // A new delayed change cancels any earlier pending one, so the last call wins.
            StopChangeStateProcess();
            changeStateProcess = StartCoroutine(WaitAndChangeState(nextState, time));
        }

        IEnumerator WaitAndChangeState(State nextState, float time)
        {
            yield return new WaitForSeconds(time);
            // The handle is cleared first because ChangeState disables this state, and OnDisable
            // would otherwise try to stop the coroutine that is running.
            changeStateProcess = null;
            ChangeState(nextState);
        }

        protected virtual void ChangeState(State nextState)
        {
            // Disabling first runs this state's OnDisable, removing its button handlers before the
            // next state's OnEnable adds its own. PreviousState is set before enabling because
            // OnEnable reads it.
            enabled = false;
            nextState.PreviousState = this;
            nextState.enabled = true;
        }

        protected virtual void OnEnable()
        {
            var buttons = references.buttons;

            buttons.button1.OnClick += Button1Click;
            buttons.button2.OnClick += Button2Click;
            buttons.button3.OnClick += Button3Click;
            buttons.button4.OnClick += Button4Click;
            buttons.button5.OnClick += Button5Click;
            buttons.button6.OnClick += Button6Click;
            buttons.button7.OnClick += Button7Click;
            buttons.button7.GetComponent<ButtonLongPress>().onLongPress.AddListener(Button7LongPress);
        }

        protected virtual void OnDisable()
        {
            var buttons = references.buttons;

            buttons.button1.OnClick -= Button1Click;
            buttons.button2.OnClick -= Button2Click;
            buttons.button3.OnClick -= Button3Click;
            buttons.button4.OnClick -= Button4Click;
            buttons.button5.OnClick -= Button5Click;
            buttons.button6.OnClick -= Button6Click;
            buttons.button7.OnClick -= Button7Click;

            // Unity's bool conversion is false once the button object is destroyed, which skips
            // GetComponent on it, for example during teardown.
            if (buttons.button7)
                buttons.button7.GetComponent<ButtonLongPress>().onLongPress.RemoveListener(Button7LongPress);

            StopChangeStateProcess();
            StopAllCoroutines();
            CancelInvoke();
        }

        private void StopChangeStateProcess()
        {
            if (changeStateProcess == null)
                return;

            StopCoroutine(changeStateProcess);
            changeStateProcess = null;
        }

        protected virtual void Button1Click()
        {
        }

        protected virtual void Button2Click()
        {
        }

        protected virtual void Button3Click()
        {
        }

        protected virtual void Button4Click()
        {
        }

        protected virtual void Button5Click()
        {
        }

        protected virtual void Button6Click()
        {
        }

        protected virtual void Button7Click()
        {
        }

        protected virtual void Button7LongPress()
        {
        }

        protected void DisableAllButtons()
        {
            // Passing no buttons makes all seven non-interactable.
            DisableAllButtonsExcept();
        }

        /// <summary>
        /// Each button in allButtons becomes interactable only if listed. For example, passing
        /// button3 and button7 leaves only those two enabled and turns off the other five.
        /// </summary>
        protected void DisableAllButtonsExcept(params UI.GameButton[] buttonsToEnable)
        {
            var buttonsToEnableList = buttonsToEnable.ToList();

            foreach (var button in allButtons)
                button.Interactable = buttonsToEnableList.Contains(button);
        }

        protected void EnableAllButtons()
        {
            allButtons.ForEach(button => button.Interactable = true);
        }

        protected void EnableFreeGameElements()
        {
            references.freeGameCanvas.enabled = true;
            references.bottomElements.ShowButton7Above = true;
        }

        protected void DisableFreeGameElements()
        {
            references.freeGameCanvas.enabled = false;
            references.bottomElements.ShowButton7Above = false;
        }

        protected void UpdateFreeGamePrizes()
        {
            // SeparatedInLine free-game prizes are active only outside a free game, and the
            // OnScreen one only during it.
            var separatedInLinePrizes = references.controller.Prizes.FindAll(p => p.Figure == Figure.FreeGame && p.CheckType == PrizeCheckType.SeparatedInLine);
            var onScreenPrize = references.controller.Prizes.Find(p => p.Figure == Figure.FreeGame && p.CheckType == PrizeCheckType.OnScreen);

            separatedInLinePrizes.ForEach(p => p.Enabled = !references.freeGameController.Enabled);
            onScreenPrize.Enabled = references.freeGameController.Enabled;
        }

        protected void UpdateFreeGameGain()
        {
            // The first repetition (and a count of zero) is left unmultiplied.
            if (references.freeGameController.CurrentRepetition <= 1)
                return;

            var totalGain = references.controller.Gain;
            var gameGain = references.controller.GameGain;
            var multiplication = references.freeGameController.Multiplication;
            var newFreeGameGain = gameGain * multiplication;

            references.freeGameController.IncrementGain(newFreeGameGain);
            // Replaces this game's gain in the total with its multiplied amount. With a total of
            // 300, a game gain of 100 and a multiplication of 3, the free-game gain grows by 300
            // and the total becomes 300 − 100 + 300 = 500.
            references.controller.Gain = totalGain - gameGain + newFreeGameGain;
            references.gainValue.Value = references.controller.Gain;
        }

        /// <summary>
        /// Stores onFinish and starts the coin animation. Its two events hide the free-game visuals
        /// and then run onFinish. UpdateFreeGamePrizes runs after Stop, so the prize flags follow
        /// the controller's stopped state.
        /// </summary>
        protected void FinalizeFreeGame(System.Action onFinish)
        {
            onFinishFreeGameCallback = onFinish;
            references.freeGameRaffler.Finalize(references.freeGameController.Gain);
            references.freeGameController.Stop();
            UpdateFreeGamePrizes();
            references.freeGameCoins.OnHideBackground += FreeGameCoins_OnHideBackground;
            references.freeGameCoins.OnAnimationEnd += FreeGameCoins_OnAnimationEnd;
            references.freeGameCoins.gameObject.SetActive(true);
            references.soundPlayer.StopLoop("freegame-background");
            references.soundPlayer.PlayOneShot("freegame-coins", null);
        }

        private void FreeGameCoins_OnHideBackground()
        {
            // Each coin handler removes itself first, so it runs once per FinalizeFreeGame call.
            references.freeGameCoins.OnHideBackground -= FreeGameCoins_OnHideBackground;
            references.slotsController.ShowFreeGameSprites = false;
            references.freeGameRoot.SetActive(false);
            references.bottomElements.ShowButton7Above = false;
        }

        private void FreeGameCoins_OnAnimationEnd()
        {
            references.freeGameCoins.OnAnimationEnd -= FreeGameCoins_OnAnimationEnd;
            references.freeGameCoins.gameObject.SetActive(false);
            references.freeGameTitleAnimator.enabled = false;

            // The callback is cleared after it runs, so a later animation end cannot run it again.
            onFinishFreeGameCallback.Invoke();
            onFinishFreeGameCallback = null;
        }
    }
}
