/*
 * Keeps a 3-by-5 grid of Slot children and gives every slot the shared sprite lists on Awake.
 * Later calls address a slot by line and row and pass on its new state. It also tracks the slots
 * playing the free-game TV animation. Each later slot in a round starts after a delay taken from
 * the first slot's animating time. One fade-out pass then reports when every tracked slot has
 * finished.
 */
namespace EvbeVia.TorveRo.UI {
    using System;
	using System.Collections.Generic;
	using UnityEngine;
	using Gameplay;

	public class SlotsController : MonoBehaviour {
        [Serializable]
        public class FigureSprites {
            public Sprite chosen;
            public Sprite chosenFreeGame;
            public Sprite dimmed;
            public List<Sprite> animating;
		}

		[SerializeField] List<FigureSprites> figuresSprites;
        [SerializeField] List<Sprite> choosingSprites;
        [SerializeField] List<Sprite> choosingFreeGameSprites;
        [SerializeField] List<Sprite> borderSprites;
		[SerializeField] List<Sprite> freeGameTVAnimatingSprites;
		[SerializeField] List<Sprite> freeGameTVFadeOutSprites;

		Slot[,] slots;
		List<Slot> activeFreeGameTVSlots;

		private const string PATH = "Assets/game/images/slot/Refactored/";

		private const string FREEGAME_PATH = "Assets/game/images/free/Refactored/";

		private const string EXTENSION = ".png";

		public bool ShowFreeGameSprites {
			set {
				foreach (var slot in this.slots) {
					slot.ShowFreeGameSprites = value;
				}
			}
		}

		void Awake() {
			this.activeFreeGameTVSlots = new List<Slot>();
			PopulateSlots();
		}


		/// <summary>
		/// Each child's name gives its position: the first character is the line and the second is
		/// the row. A child named "24" lands at slots[2, 4], so names must give a line from 0 to 2
		/// and a row from 0 to 4.
		/// </summary>
		void PopulateSlots() {
			slots = new Slot[3, 5];
			for (int i = 0; i < transform.childCount; i++) {
				var slot = transform.GetChild(i).GetComponent<Slot>();
                var line = int.Parse(slot.name.Substring(0, 1));
                var row = int.Parse(slot.name.Substring(1, 1));
				slots[ line, row] = slot;
                
                slot.FiguresSprites = this.figuresSprites;
                slot.ChoosingSprites  = this.choosingSprites;
                slot.ChoosingFreeGameSprites = this.choosingFreeGameSprites;
                slot.BorderSprites = this.borderSprites;
				slot.FreeGameTVAnimatingSprites = this.freeGameTVAnimatingSprites;
				slot.FreeGameTVFadeOutSprites = this.freeGameTVFadeOutSprites;
			}
		}


		public void UpdateSlots(List<SlotUpdate> slotUpdates) {
			foreach (var slotUpdate in slotUpdates) {
				var slot = GetSlot(slotUpdate);
				slot.SetState(slotUpdate.newState, slotUpdate.figure);
			}
		}


		public void StartFreeGameTV(int line, int row) {
			float delay = 0;
			// Only the first tracked slot sets the delay, so the first call of a round starts at
			// once with zero delay.
			if (this.activeFreeGameTVSlots.Count > 0) {
				delay = this.activeFreeGameTVSlots[0].FreeGameTVAnimatingTime;
			}
			var slot = this.slots[line, row];
			slot.StartFreeGameTV(delay);
			this.activeFreeGameTVSlots.Add(slot);
			slot.SetState(Slot.State.Chosen, Figure.FreeGame);
		}


		/// <summary>
		/// The callback counts finished fade-outs against the total taken before the list is
		/// cleared, so onFinish runs once, after the last one. With no tracked slots, onFinish
		/// never runs.
		/// </summary>
		public void StartFreeGameTVFadeOuts(Action onFinish) {
			int count = 0;
			int total = this.activeFreeGameTVSlots.Count;
			foreach (var slot in this.activeFreeGameTVSlots) {
				slot.StartFreeGameTVFadeOut(() => {	
					count++;
					if (count == total && onFinish != null) {
						onFinish();
					}
				});
			}
			// Clearing right after starting the fade-outs lets the next StartFreeGameTV begin with
			// zero delay. The callbacks keep their own count and total.
			this.activeFreeGameTVSlots.Clear();
		}

		Slot GetSlot(SlotUpdate slotUpdate) {
			return slots[slotUpdate.line, slotUpdate.row];
		}
	}
}
