/*
 * Runs one spin. On enable it prepares free-game bookkeeping if a free game is running, clears the
 * game gain and starts ChoosingProcess. That coroutine takes a new 3×5 figure grid from
 * startRaffler, sets every slot spinning, then reveals the five columns one at a time,
 * timeBetweenRows apart or all at once after Stop. During a free game with an on-screen FreeGame
 * prize, FreeGame symbols are shown as substitute figures and their positions are queued for
 * RemoteControl. ChangeState then picks the prize lines, the lucky wheel, another free spin, the
 * end of the free game, or ConfigureState.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EvbeVia.TorveRo.UI;
using EvbeVia.TorveRo.UI.FreeGame;

namespace EvbeVia.TorveRo.Gameplay
{
	/// <summary>
	/// Seven Inspector-assigned buttons; button7 is Init in ConfigureState and Stop during a spin.
	/// </summary>
	[Serializable]
	public class ButtonReferences
	{
		public GameButton button1;
		public GameButton button2;
		public GameButton button3;
		public GameButton button4;
		public GameButton button5;
		public GameButton button6;
		public GameButton button7;
	}
	
	public class ChoosingState : State 
	{
		[SerializeField] private float timeBetweenRows = 0.3f;
		[SerializeField] private float finalTime = 0.5f;
        /// <summary>
        /// Delay before the next free spin when a free spin earned nothing, used in place of
        /// finalTime.
        /// </summary>
        [SerializeField] private float freeGameFinalTimeWithoutEarnedPrize = 1f;
        
        [SerializeField] private Text freeGameMaxRepetitions = null;
        [SerializeField] private RemoteControl remoteControl = null;
        
        /// <summary>
        /// All states are fetched from the same GameObject; choosingState is this component, so a
        /// free game can re-enter it for the next spin.
        /// </summary>
        private State configureState;
		private State showPrizeLinesState;
		private State preLuckyWheelState;
		private State choosingState;
		private Figure[,] figures;
		private int currentRow;
		/// <summary>
		/// Positions of substituted FreeGame slots, filled while columns are revealed and cleared
		/// once RemoteControl has shown them.
		/// </summary>
		private Queue<RemoteControl.SlotInfo> remoteControlTargets;
		private bool hasScreenFreeGame;
		/// <summary>
		/// Set by the Stop button and reset on each enable; it cuts the per-column wait short.
		/// </summary>
		private bool forceStop;
		
		private const string SOUND_SPIN_START = "spin-start";
		private const string SOUND_SPIN_ROW_STOP = "spin-row-stop";

		#region MonoBehaviour

		protected override void Awake()
		{
			base.Awake();

			configureState = GetComponent<ConfigureState>();
			showPrizeLinesState = GetComponent<ShowPrizeLinesState>();
			preLuckyWheelState = GetComponent<PreLuckyWheelState>();
			choosingState = GetComponent<ChoosingState>();

			remoteControlTargets = new Queue<RemoteControl.SlotInfo>();
		}

		protected override void OnEnable()
		{
			base.OnEnable();

			if (references.freeGameController.Enabled)
			{
				references.controller.ClearEarnedPrizes();
				references.leds.SetRunning();
				references.soundPlayer.StopAllExcept("freegame-background");

				// The counter grows before the spin, so CurrentRepetition is the number of the
				// spin now playing; ChangeState compares it with MaxRepetitions.
				references.freeGameController.IncreaseRepetition();
				references.freeGameCurrentRepetitions.text = references.freeGameController.CurrentRepetition.ToString();

				UpdateFreeGameGain();
				UpdatePrizeLineNumbers();
			}

			references.controller.ClearGameGain();
			forceStop = false;

			StartCoroutine(ChoosingProcess());
		}

        protected override void OnDisable()
		{
			base.OnDisable();

			references.soundPlayer.StopOneShot(SOUND_SPIN_START);
		}

		#endregion

		/// <summary>
		/// Counts FreeGame figures in the 3×5 grid, so the result is 0 to 15.
		/// </summary>
		private int FreeGameFiguresAmount
		{
			get
			{
				int result = 0;

				for (int i = 0; i < 3; i++)
				{
					for (int j = 0; j < 5; j++)
					{
						if (figures[i, j] == Figure.FreeGame)
							result++;
					}
				}

				return result;
			}
		}

		/// <summary>
		/// Marks line numbers 1..25: those up to the number of lines bet become NotEarned and the
		/// rest NotBet. For example, 10 lines bet gives 1-10 NotEarned and 11-25 NotBet.
		/// </summary>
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

		private IEnumerator ChoosingProcess()
		{
			references.message.CurrentText = Message.Text.GoodLucky;
			references.soundPlayer.PlayOneShot(SOUND_SPIN_START);

			// A free spin cannot be stopped, so every button is disabled; a normal spin keeps only
			// button7, now showing Stop.
			if (references.freeGameController.Enabled)
			{
				DisableAllButtons();
			}
			else
			{
				references.buttons.button7.SetSprite("Stop");
                DisableAllButtonsExcept(references.buttons.button7);
            }

			// StartNew must run before Current is read, or the previous grid would be shown.
			references.startRaffler.StartNew();
			figures = references.startRaffler.Current;

			// True only during a free game in which an earned prize is an on-screen FreeGame; each
			// such spin adds one to MaxRepetitions.
			hasScreenFreeGame = references.freeGameController.Enabled && references.controller.EarnedPrizes.Exists(ep => ep.PrizeInfo.Figure == Figure.FreeGame && ep.PrizeInfo.CheckType == PrizeCheckType.OnScreen);

			if (hasScreenFreeGame)
			{
				references.freeGameController.IncreaseMaxRepetitions();

				freeGameMaxRepetitions.text = references.freeGameController.MaxRepetitions.ToString();
			}

			SetAllSlotsToChoosing();

			float timePassed = 0;
			currentRow = 0;

			// With the default 0.3 s, the five columns stop about 1.5 s after the spin starts.
			// Once forceStop is set, the inner wait is skipped, so all remaining columns stop in
			// the same frame.
			while (currentRow < 5)
			{
				while (timePassed < timeBetweenRows && !forceStop)
				{
					timePassed += Time.deltaTime;
					yield return null;
				}

				SetRowSlotsToChosen(currentRow);

				// This keeps the row-stop sound from stacking when several columns stop together.
				if (!references.soundPlayer.IsPlaying(SOUND_SPIN_ROW_STOP))
					references.soundPlayer.PlayOneShot(SOUND_SPIN_ROW_STOP);

				timePassed = 0;
				currentRow++;
			}

			LogEarnedPrizes();
			
			// With queued targets, the state change is deferred until RemoteControl reports it has
			// finished.
			if (remoteControlTargets.Count == 0)
			{
				ChangeState();
			}
			else
			{
				ShowRemoteControl();
			}
		}

		/// <summary>
		/// When no prize was earned, the lucky wheel takes priority over free-game handling. The
		/// last free spin leaves state null and moves to rewardingState from FinalizeFreeGame's
		/// callback, so the call at the end is skipped.
		/// </summary>
		private void ChangeState()
		{
			State state = null;
			float waitTime = finalTime;

			if (references.controller.EarnedPrizes.Count == 0)
			{
				if (references.startRaffler.RunLuckyWheel)
				{
					state = preLuckyWheelState;
				}
				else if (references.freeGameController.Enabled)
				{
					if (references.freeGameController.CurrentRepetition == references.freeGameController.MaxRepetitions)
					{
						FinalizeFreeGame(() => ChangeState(rewardingState));
					}
					else
					{
						state = choosingState;
						waitTime = freeGameFinalTimeWithoutEarnedPrize;
					}
				}
				else
				{
					state = configureState;
				}
			}
			else
			{
				state = showPrizeLinesState;

				// When every earned prize is a ScreenEarnedPrize, the move to prize lines happens
				// without the finalTime pause.
				if (references.controller.EarnedPrizes.TrueForAll(ep => ep is ScreenEarnedPrize))
				{
					waitTime = 0f;
				}
			}

			if (state != null)
			{
				ChangeState(state, waitTime);
			}
		}

		private void ShowRemoteControl()
		{
			// The callback clears the queue so the next spin starts with no leftover targets, then
			// makes the deferred state change.
			remoteControl.Show(remoteControlTargets, () =>
			{
				remoteControlTargets.Clear();
				ChangeState();
			});
		}

		private void SetAllSlotsToChoosing()
		{
			List<SlotUpdate> updates = new List<SlotUpdate>();

			for (int i = 0; i < 3; i++)
			{
				for (int j = 0; j < 5; j++)
				{
					updates.Add(new SlotUpdate { line = i, row = j, newState = Slot.State.Choosing });
				}
			}

			references.slotsController.UpdateSlots(updates);
		}

		/// <summary>
		/// Reveals the three slots of one column. A substituted FreeGame changes only the displayed
		/// figure; the figures grid keeps FreeGame.
		/// </summary>
		private void SetRowSlotsToChosen(int rowToUpdate)
		{
			List<SlotUpdate> updates = new List<SlotUpdate>();

			for (int i = 0; i < 3; i++)
			{
				Figure figure = figures[i, rowToUpdate];

				if (hasScreenFreeGame && figure == Figure.FreeGame)
				{
					figure = GetFreeGameFigureSubstitute(i, rowToUpdate);
					remoteControlTargets.Enqueue(new RemoteControl.SlotInfo { line = i, row = rowToUpdate });
				}

				updates.Add(new SlotUpdate { line = i, row = rowToUpdate, newState = Slot.State.Chosen, figure = figure });
			}

			references.slotsController.UpdateSlots(updates);
		}

		private Figure GetFreeGameFigureSubstitute(int line, int row)
		{
			List<Figure> allFigures = new List<Figure>();
			List<Figure> validFigures = new List<Figure>();
			var values = Enum.GetValues(typeof(Figure));

			foreach (var value in values)
			{
				allFigures.Add((Figure)value);
			}

			validFigures.AddRange(allFigures);
			validFigures.Remove(Figure.FreeGame);

			List<Prize> prizesOnScreen = references.controller.Prizes.FindAll(prize => prize.CheckType == PrizeCheckType.OnScreen);

			foreach (Prize prize in prizesOnScreen)
			{
				validFigures.Remove(prize.Figure);
			}

			if (row > 0)
			{
				validFigures.Remove(figures[line, row - 1]); // Same line

				if (line > 0)
					validFigures.Remove(figures[line - 1, row - 1]); // One more line above

				if (line < 2)
					validFigures.Remove(figures[line + 1, row - 1]); // One more line below
			}

			if (row < 4)
			{
				validFigures.Remove(figures[line, row + 1]); // Same line

				if (line > 0)
					validFigures.Remove(figures[line - 1, row + 1]); // One more line above

				if (line < 2)
					validFigures.Remove(figures[line + 1, row + 1]); // One more line below
			}

			// If every figure was excluded, the fallback draws from all figures, FreeGame
			// included. Range's int upper bound is exclusive, so any valid list index can be
			// drawn.
			return validFigures.Count == 0 ? allFigures[UnityEngine.Random.Range(0, allFigures.Count)] : validFigures[UnityEngine.Random.Range(0, validFigures.Count)];
		}

		/// <summary>
		/// Builds, for each earned prize, its slot positions as line-row pairs joined by " / ",
		/// e.g. "0-0 / 1-1 / 2-2".
		/// </summary>
		private void LogEarnedPrizes()
		{
			foreach (EarnedPrize earnedPrize in references.controller.EarnedPrizes)
			{
				string indexes = string.Empty;

				for (int i = 0; i < earnedPrize.SlotIndexes.Count; i++)
				{
					indexes += earnedPrize.SlotIndexes[i].Line + "-" + earnedPrize.SlotIndexes[i].Row;

					if (i < earnedPrize.SlotIndexes.Count - 1)
					{
						indexes += " / ";
					}
				}
			}
		}

		/// <summary>
		/// Setting forceStop lets ChoosingProcess reveal all remaining columns at once.
		/// </summary>
		protected override void Button7Click()
		{
			base.Button7Click();

			forceStop = true;
		}
	}
}
