/*
 * Drives one jackpot card through closed, focused and result states. Setting a result state first
 * shows the selected object; when its animation ends, the matching result object appears and
 * OnStateAnimationStart fires. When the result animation ends, the background animator runs fast
 * and OnResultRevealed fires. After a delay the speed returns to normal, except on Exit, and
 * OnStateAnimationEnd fires. Win adds a step that shows WinReward, so WinReward must be set before
 * the win animation finishes.
 */
using System;
using Beebyte.Obfuscator;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EvbeVia.TorveRo.UI.Jackpot
{
	public class Card : MonoBehaviour
	{
		public enum State
		{
			Closed,
			Focused,
			Win,
			Restart,
			GrandWheel,
			Exit
		}

		[SerializeField]
		private Animator backgroundAnimator;

		[SerializeField]
		private float backgroundFastSpeed = 15f;

		[SerializeField]
		private GameObject focused;

		[SerializeField]
		private GameObject selected;

		[SerializeField]
		private float stateAnimationEndInterval = 1f;

		[SerializeField]
		private GameObject win;

		[SerializeField]
		private GameObject restart;

		[SerializeField]
		private GameObject grandWheel;

		[SerializeField]
		private GameObject exit;

		[SerializeField]
		private GameObject winAnimation;

		[SerializeField]
		private GameObject winBackgroundOn;

		[SerializeField]
		private GameObject winBackgroundOff;

		[SerializeField]
		private float winShowValueInterval = 1.5f;

		[SerializeField]
		private Text winText;

		[SerializeField]
		private Font winFontOn;

		[SerializeField]
		private Font winFontOff;

		/// <summary>
		/// Focus and result objects keyed by state; Closed has no entry, and selected is handled
		/// separately from the map.
		/// </summary>
		private Dictionary<State, GameObject> stateGameObjects;

		private State currentState;

		public State CurrentState
		{
			get
			{
				return currentState;
			}
			set
			{
				currentState = value;
				switch (currentState)
				{
				case State.Closed:
					DisableAll();
					break;
				case State.Focused:
					DisableAllExcept(State.Focused);
					break;
				case State.Win:
				case State.Restart:
				case State.GrandWheel:
				case State.Exit:
					DisableAll();
					selected.SetActive(value: true);
					break;
				}
			}
		}

		public int WinReward { get; set; }

		public bool BackgroundBlinking
		{
			set
			{
				if (value)
				{
					// Restarts the Blinking animation from its beginning on layer 0 instead of
					// resuming it.
					backgroundAnimator.Play("Blinking", 0, 0f);
				}
				else
				{
					backgroundAnimator.Play("BackgroundLightOff");
				}
			}
		}

		public event Action OnStateAnimationStart;

		public event Action OnResultRevealed;

		public event Action OnStateAnimationEnd;

		private void Awake()
		{
			stateGameObjects = new Dictionary<State, GameObject>
			{
				{
					State.Focused,
					focused
				},
				{
					State.Win,
					win
				},
				{
					State.Restart,
					restart
				},
				{
					State.GrandWheel,
					grandWheel
				},
				{
					State.Exit,
					exit
				}
			};
			selected.GetComponent<AnimationEndNotifier>().OnAnimationEnd += OnSelectedAnimationEnd;
			winAnimation.GetComponent<AnimationEndNotifier>().OnAnimationEnd += OnWinAnimationEnd;
			// winAnimation has two handlers, which run in this order: OnWinAnimationEnd shows the
			// value, then OnAnimationEnd speeds up the background and reports the reveal.
			winAnimation.GetComponent<AnimationEndNotifier>().OnAnimationEnd += OnAnimationEnd;
			restart.GetComponent<AnimationEndNotifier>().OnAnimationEnd += OnAnimationEnd;
			grandWheel.GetComponent<AnimationEndNotifier>().OnAnimationEnd += OnAnimationEnd;
			exit.GetComponent<AnimationEndNotifier>().OnAnimationEnd += OnAnimationEnd;
		}

		private void OnEnable()
		{
			NormalBackgroundSpeed();
		}

		private void OnSelectedAnimationEnd()
		{
			switch (currentState)
			{
			case State.Win:
			case State.Restart:
			case State.GrandWheel:
			case State.Exit:
				// Hides selected and shows only the object for the chosen result.
				DisableAllExcept(currentState);
				break;
			}
			if (currentState == State.Win)
			{
				winAnimation.SetActive(value: true);
				winBackgroundOn.SetActive(value: false);
				winBackgroundOff.SetActive(value: false);
				winText.gameObject.SetActive(value: false);
			}
			if (this.OnStateAnimationStart != null)
			{
				this.OnStateAnimationStart();
			}
		}

		private void OnWinAnimationEnd()
		{
			winAnimation.SetActive(value: false);
			winBackgroundOn.SetActive(value: true);
			winText.gameObject.SetActive(value: true);
			winText.text = WinReward.ToString();
			winText.font = winFontOn;
			// With the default interval, the value stays lit for 1.5 s; then the off background
			// and font appear and the state ends. Invoke finds the method by name, so
			// EndWinAnimation must keep that name.
			Invoke("EndWinAnimation", winShowValueInterval);
		}

		[SkipRename]
		private void EndWinAnimation()
		{
			winBackgroundOn.SetActive(value: false);
			winBackgroundOff.SetActive(value: true);
			winText.font = winFontOff;
			EndStateAnimation();
		}

		private void OnAnimationEnd()
		{
			FastBackgroundSpeed();
			if (this.OnResultRevealed != null)
			{
				this.OnResultRevealed();
			}
			// Win ends through EndWinAnimation instead, so it does not end twice.
			if (currentState != State.Win)
			{
				Invoke("EndStateAnimation", stateAnimationEndInterval);
			}
		}

		private void EndStateAnimation()
		{
			// On Exit the background keeps its fast speed.
			if (CurrentState != State.Exit)
			{
				NormalBackgroundSpeed();
			}
			if (this.OnStateAnimationEnd != null)
			{
				this.OnStateAnimationEnd();
			}
		}

		private void FastBackgroundSpeed()
		{
			backgroundAnimator.speed = backgroundFastSpeed;
		}

		private void NormalBackgroundSpeed()
		{
			backgroundAnimator.speed = 1f;
		}

		private void DisableAll()
		{
			selected.SetActive(value: false);
			foreach (KeyValuePair<State, GameObject> stateGameObject in stateGameObjects)
			{
				stateGameObject.Value.SetActive(value: false);
			}
		}

		private void DisableAllExcept(State state)
		{
			selected.SetActive(value: false);
			foreach (KeyValuePair<State, GameObject> stateGameObject in stateGameObjects)
			{
				// Each mapped object is active only if its key matches; a key with no entry, such
				// as Closed, hides them all.
				stateGameObject.Value.SetActive(stateGameObject.Key == state);
			}
		}
	}
}
