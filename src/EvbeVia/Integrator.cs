/*
 * Connects the game scene to GlobalDatabase and to a ServerGame component on the same object.
 * Start mirrors the player's credit value into GlobalDatabase and carries over pending entrada. It
 * hooks every game button, the seventh button's long press and the jackpot start button to reset
 * server activity, then polls ServerGame twice a second for credit or cash-out commands. OnDestroy
 * removes the same subscriptions, so it relies on the fields Start filled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EvbeVia.TorveRo.Gameplay;
using EvbeVia.TorveRo.UI;

namespace EvbeVia
{
    public class Integrator : MonoBehaviour
    {
        [SerializeField]
        private GameController gameController;
        [SerializeField]
        private GameObject cashOutScreen;
        [SerializeField]
        private ConfigureState configureState;
        [SerializeField]
        private KeyboardInput keyboardInput;

        private ServerGame serverGame;
        private JackpotState jackpotState;
        private List<GameButton> gameButtons;

        private void Start()
        {
            serverGame = GetComponent<ServerGame>();

            Databases.Player.RegisterIntUpdateListener (
                "EvbeVia-Credits", OnCreditsUpdate
            );

            // GetAcumulado(4) reads the integer jackpot key, which defaults to 30000, so an unset
            // value gives 3000000.
            Database d = new Database();
            
            // In cents, rounded: a stored jackpot of 300.25 gives 30025.
            configureState.JackpotMax = (int)System.Math.Round(d.GetAcumulado(4) * 100);

            // Seeds the player credit key from GlobalDatabase after the update listener is
            // registered, so the two start from the same amount.
            Databases.Player.SetInt ("EvbeVia-Credits", GlobalDatabase.Instance.Credits);
            
            Databases.Player.OnIncreaseCreditsFromExternal += OnIncreaseCreditsFromExternal;
            Databases.Player.OnRemoveAllCreditsFromExternal += OnRemoveAllCreditsFromExternal;

            RescuePendingEntrada();

            var references = gameController.References;

            gameButtons = new List<GameButton>() {
                references.buttons.button1, references.buttons.button2, references.buttons.button3, references.buttons.button4,
                references.buttons.button5, references.buttons.button6, references.buttons.button7
            };

            gameButtons.ForEach(button =>
            {
                button.OnClick += GameButton_OnClick;
            });

            // Index 6 is button7; a long press there also counts as activity, and the button needs
            // a ButtonLongPress component or this line throws.
            gameButtons [6].GetComponent<ButtonLongPress>().onLongPress.AddListener(GameButton_OnClick);

            jackpotState = FindObjectOfType<JackpotState>();
            jackpotState.OnInitButtonClick += GameButton_OnClick;

            StartCoroutine(CheckServerGameProcess());
        }

        private void OnDestroy()
        {
            Databases.Player.UnregisterIntUpdateListener (
                "EvbeVia-Credits", OnCreditsUpdate
            );

            Databases.Player.OnIncreaseCreditsFromExternal -= OnIncreaseCreditsFromExternal;
            Databases.Player.OnRemoveAllCreditsFromExternal -= OnRemoveAllCreditsFromExternal;

            gameButtons.ForEach(button =>
            {
                button.OnClick -= GameButton_OnClick;
            });
            
            jackpotState.OnInitButtonClick -= GameButton_OnClick;
        }

        /// <summary>
        /// Only a positive pending amount is added to the player's entrada key.
        /// </summary>
        private void RescuePendingEntrada ()
        {
            int pendingEntrada = GlobalDatabase.Instance.RescuePendingEntrada();

            if (pendingEntrada > 0)
            {
                Debug.Log ("Integrator - RescuePendingEntrada: " + pendingEntrada);
                Databases.Player.IncreaseInt ("EvbeVia-Entrada", pendingEntrada);
            }
        }

        private void GameButton_OnClick()
        {
            serverGame.resetActivity();
        }
        
        private void OnCreditsUpdate (int amount)
        {
            GlobalDatabase.Instance.Credits = amount;
        }

        private void OnIncreaseCreditsFromExternal (int amount)
        {
            serverGame.resetActivity();
            GlobalDatabase.Instance.IncreaseEntrada (amount);
        }

        private void OnRemoveAllCreditsFromExternal (int amount)
        {
            serverGame.resetActivity();
            GlobalDatabase.Instance.CashOut (amount);
        }

        /// <summary>
        /// Each tick reads the server value and clears it before acting, so each value is handled
        /// once. Positive values add that many credits, -7 starts the cash-out flow, and anything
        /// else is dropped.
        /// </summary>
        private IEnumerator CheckServerGameProcess ()
        {
            while (true)
            {
                yield return new WaitForSeconds (0.5f);

                // The cast truncates a fractional value toward zero.
                int credits = (int) serverGame.getValor();
                serverGame.resetValor();

                if (credits > 0)
                {
                    Databases.Player.IncreaseCreditsFromExternal (credits);
                }else if (credits == -7)
                {
                    CashOut();
                }
            }
        }

        /// <summary>
        /// Two-step confirmation: with credits present, the first call only opens the cash-out
        /// screen, and a second call while it is open removes all credits and closes it. Nothing
        /// happens at zero credits.
        /// </summary>
        public void CashOut ()
        {
            if (Databases.Player.GetInt ("EvbeVia-Credits") == 0)
            {
                return;
            }
            
            if (!cashOutScreen.activeSelf)
            {
                cashOutScreen.SetActive (true);
                return;
            }

            Databases.Player.RemoveAllCreditsFromExternal();
            cashOutScreen.SetActive (false);
        }
    }
}
