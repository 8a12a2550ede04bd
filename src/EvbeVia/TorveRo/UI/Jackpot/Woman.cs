/*
 * Plays character animations, each held by a child object named after a State. Setting
 * CurrentState hides the previous child and shows the new one. When an animation ends, subscribers
 * learn which state finished, and every state except Exit falls back to Idle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EvbeVia.TorveRo.UI.Jackpot
{
	public class Woman : MonoBehaviour
	{
		public enum State
		{
			Idle,
			Win,
			GrandWheel,
			Exit
		}

		private Dictionary<State, GameObject> states;

		private GameObject currentStateGameObject;

		private State currentState;

		public State CurrentState
		{
			get
			{
				return currentState;
			}
			set
			{
				if (currentStateGameObject != null)
				{
					currentStateGameObject.SetActive(value: false);
				}
				currentState = value;
				currentStateGameObject = states[value];
				currentStateGameObject.SetActive(value: true);
			}
		}

		public event Action<State> OnStateAnimationEnd;

		private void Awake()
		{
			states = new Dictionary<State, GameObject>();
			for (int i = 0; i < base.transform.childCount; i++)
			{
				Transform child = base.transform.GetChild(i);
				// Each child name must parse as a State and be unique, or Enum.Parse or Add
				// throws; assigning a state that has no child also throws.
				states.Add((State)Enum.Parse(typeof(State), child.name), child.gameObject);
			}
			foreach (KeyValuePair<State, GameObject> state in states)
			{
				state.Value.GetComponentInChildren<AnimationEndNotifier>().OnAnimationEnd += OnAnimationEnd;
				state.Value.SetActive(value: false);
			}
		}

		private void OnEnable()
		{
			CurrentState = State.Idle;
		}

		private void OnAnimationEnd()
		{
			if (this.OnStateAnimationEnd != null)
			{
				this.OnStateAnimationEnd(CurrentState);
			}
			if (CurrentState != State.Exit)
			{
				CurrentState = State.Idle;
			}
		}
	}
}
