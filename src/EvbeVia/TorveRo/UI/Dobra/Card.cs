/*
 * Shows one playing card from its suit and number. Numbers up to 10 use the A10 image, whose
 * sprite is built at runtime by drawing a number sprite over a suit background in a new texture.
 * Higher numbers use the JQK image with a prebuilt sprite found by name. Only one of the two
 * images is active at a time.
 */
using System;
using System.Collections.Generic;
using EvbeVia.TorveRo.Gameplay.Dobra;
using UnityEngine;
using UnityEngine.UI;

namespace EvbeVia.TorveRo.UI.Dobra
{
	public class Card : MonoBehaviour
	{
		[Serializable]
		public class A10
		{
			public Image backgroundImage;
			public List<Sprite> backgroundSprites;
			public List<Sprite> numberSprites;
		}

		[Serializable]
		public class JQK
		{
			public Image backgroundImage;
			public List<Sprite> backgroundSprites;
		}

		[SerializeField]
		private A10 a10;

		[SerializeField]
		private JQK jqk;

		private CardConfiguration config;

		/// <summary>
		/// Runtime sprite owned by the card; it and its texture are destroyed before the next one
		/// is built.
		/// </summary>
		private Sprite createdSprite;

		public CardConfiguration CurrentConfiguration => config;

		public void Set(CardConfiguration configuration)
		{
			// Same suit and number as the card already shown: nothing is rebuilt.
			if (config != null && config.suit == configuration.suit && config.number == configuration.number)
			{
				return;
			}
			config = configuration;
			if (configuration.number <= 10)
			{
				SetA10();
			}
			else
			{
				SetJQK();
			}
		}

		private void SetA10()
		{
			a10.backgroundImage.gameObject.SetActive(value: true);
			jqk.backgroundImage.gameObject.SetActive(value: false);
			if (createdSprite != null)
			{
				Destroy(createdSprite.texture);
				Destroy(createdSprite);
			}
			createdSprite = CreateA10Sprite();
			a10.backgroundImage.sprite = createdSprite;
		}

		private void SetJQK()
		{
			a10.backgroundImage.gameObject.SetActive(value: false);
			jqk.backgroundImage.gameObject.SetActive(value: true);
			// Example: number 12 with Suit.Spade looks up a sprite named Q-Spade.
			string spriteName = GetNumberString(config.number) + "-" + config.suit;
			jqk.backgroundImage.sprite = jqk.backgroundSprites.Find((Sprite sprite) => sprite.name.Equals(spriteName));
		}

		private string GetNumberString(int number)
		{
			switch (number)
			{
			case 1:
				return "A";
			case 11:
				return "J";
			case 12:
				return "Q";
			case 13:
				return "K";
			default:
				return number.ToString();
			}
		}

		private string GetSuitColor(Suit suit)
		{
			switch (suit)
			{
			case Suit.Spade:
			case Suit.Club:
				return "Black";
			case Suit.Heart:
			case Suit.Diamond:
				return "Red";
			default:
				return string.Empty;
			}
		}

		private Sprite CreateA10Sprite()
		{
			// Example: number 1 with Suit.Heart needs a number sprite named A-Red and a background
			// sprite named Heart.
			string spriteName = GetNumberString(config.number) + "-" + GetSuitColor(config.suit);
			Sprite backgroundSprite = a10.backgroundSprites.Find((Sprite sprite) => sprite.name.Equals(config.suit.ToString()));
			Sprite numberSprite = a10.numberSprites.Find((Sprite sprite) => sprite.name.Equals(spriteName));
			// The texture takes the background's size, and the number is drawn flush with its top
			// edge because texture rows count up from the bottom. A 120-high background and a
			// 40-high number give a y offset of 80.
			Texture2D texture2D = new Texture2D((int)backgroundSprite.textureRect.width, (int)backgroundSprite.textureRect.height);
			ApplySprite(texture2D, backgroundSprite, Vector2.zero);
			ApplySprite(texture2D, numberSprite, new Vector2(0f, (int)backgroundSprite.textureRect.height - (int)numberSprite.textureRect.height));
			texture2D.Apply();
			Rect rect = new Rect(0f, 0f, texture2D.width, texture2D.height);
			Vector2 pivot = new Vector2((float)texture2D.width / 2f, (float)texture2D.height / 2f);
			return Sprite.Create(texture2D, rect, pivot);
		}

		/// <summary>
		/// Copies the sprite's rect pixel by pixel into the target, shifted by offset; the source
		/// texture must be readable for GetPixel to work.
		/// </summary>
		private void ApplySprite(Texture2D texture, Sprite sprite, Vector2 offset)
		{
			int width = (int)sprite.textureRect.width;
			int height = (int)sprite.textureRect.height;
			int startX = (int)sprite.textureRect.x;
			int startY = (int)sprite.textureRect.y;
			for (int i = 0; i < width; i++)
			{
				for (int j = 0; j < height; j++)
				{
					texture.SetPixel(i + (int)offset.x, j + (int)offset.y, sprite.texture.GetPixel(i + startX, j + startY));
				}
			}
		}
	}
}
