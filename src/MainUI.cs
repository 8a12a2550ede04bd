/*
 * Fills a kiosk screen from the current country configuration. Awake fixes the screen settings,
 * collects the AppButtonUI of every child under appButtonsParent, subscribes to SystemConfig's
 * country and time-price events, and then paints once. Both event handlers lead into UpdateAll or
 * UpdateTimePrice, which read the price from the SystemConfig singleton rather than from the event
 * argument.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class MainUI : MonoBehaviour
{
	[SerializeField]
	private Image kioskImage;
	[SerializeField]
	private Text priceText;
	[SerializeField]
	private Transform appButtonsParent;

	/// <summary>
	/// Holds one entry per child of appButtonsParent, in child order; a child without an
	/// AppButtonUI adds null.
	/// </summary>
	private List<AppButtonUI> appButtons;

	
	private void Awake()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		ScreenHelper.SetResolution(800, 600);
		Screen.orientation = ScreenOrientation.LandscapeLeft;

		appButtons = new List<AppButtonUI>();

		// pegar todos os botoes
		for (int idx = 0; idx < appButtonsParent.childCount; idx++)
		{
			appButtons.Add(appButtonsParent.GetChild(idx).GetComponent<AppButtonUI>());
		}

		SystemConfig.Instance.OnCountryUpdate += OnCountryUpdate;
		SystemConfig.Instance.OnTimePriceUpdate += OnTimePriceUpdate;

		UpdateAll(SystemConfig.Instance.CurrentCountryConfig);
	}

	private void OnCountryUpdate(SystemConfig.CountryConfig countryConfig)
	{
		UpdateAll(countryConfig);
	}
	
	private void UpdateAll(SystemConfig.CountryConfig countryConfig)
	{
		UpdateTimePrice();

		kioskImage.sprite = countryConfig.KioskIcon;

		var appConfigs = countryConfig.AppConfigs;
		// Pairs buttons and app configs by index up to the shorter list, so 6 buttons and 4
		// configs leave the last 2 buttons unchanged.
		for (int idx = 0, len = Mathf.Min(appButtons.Count, appConfigs.Count); idx < len; idx++)
		{
			appButtons[idx].Icon = appConfigs[idx].Icon;
			appButtons[idx].Url = appConfigs[idx].Url;
		}
	}

	private void OnTimePriceUpdate(float timePrice)
	{
		UpdateTimePrice();
	}

	private void UpdateTimePrice()
	{
		priceText.text = string.Format("{0}{1:F2}", SystemConfig.Instance.CurrentCountryConfig.CurrencySymbol, SystemConfig.Instance.TimePrice);
	}
}
