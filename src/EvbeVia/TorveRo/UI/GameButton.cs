/*
 * Wraps a UI Button so that clicks raise a plain OnClick event and its look can be swapped between
 * named sprite sets. Awake must run before Interactable or SetSprite is used, because both rely on
 * the Button and Image it caches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EvbeVia.TorveRo.UI
{
	public class GameButton : MonoBehaviour
	{
		[Serializable]
		public class ButtonSprites
		{
			public string name;

			public Sprite normalSprite;

			public Sprite pressedSprite;

			public Sprite disabledSprite;
		}

		[SerializeField]
		private List<ButtonSprites> sprites;

		protected Button button;

		protected Image image;

		public bool Interactable
		{
			get
			{
				return button.interactable;
			}
			set
			{
				button.interactable = value;
			}
		}

		public event Action OnClick;

		protected virtual void Awake()
		{
			button = GetComponent<Button>();
			image = GetComponent<Image>();
			button.onClick.AddListener(HandleOnClick);
		}

		private void HandleOnClick()
		{
			if (this.OnClick != null)
			{
				this.OnClick();
			}
		}

		public void SetSprite(string name)
		{
			ButtonSprites buttonSprites = sprites.Find((ButtonSprites sprite) => sprite.name.Equals(name));
			// A new SpriteState replaces the old one, so only the pressed and disabled sprites are
			// set and the others fall back to null.
			button.spriteState = new SpriteState
			{
				pressedSprite = buttonSprites.pressedSprite,
				disabledSprite = buttonSprites.disabledSprite
			};
			image.sprite = buttonSprites.normalSprite;
		}
	}
}
