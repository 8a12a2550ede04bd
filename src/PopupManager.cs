/*
 * Schedules popups. Now requests show immediately, and OnGameFinish requests wait in a list until
 * a raffle game ends. A game with no gain shows the list at once, while a game with a gain defers
 * it until OnSetCredits. Queued popups open one at a time in descending priority, each after the
 * previous one reports OnHidden. A request counter lets several popups share a single shadow
 * object.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PopupManager : MonoBehaviour
{
    public enum TimeToShow
    {
        Now = 0,
        OnGameFinish = 1
    }

    [SerializeField]
    private GameObject shadow;

    private List<Popup> popupsToOpen = new List<Popup>();

    private int shadowRequest;

    private bool waitingSetCredits;

    private void Awake()
    {
        // OnGameFinished is reached through the type, so the handler is removed in OnDestroy to
        // stop calls on a destroyed manager.
        RaffleManager.OnGameFinished += RaffleManager_OnGameFinished;
    }

    private void OnDestroy()
    {
        RaffleManager.OnGameFinished -= RaffleManager_OnGameFinished;
    }

    private void RaffleManager_OnGameFinished(int gain)
    {
        if (gain == 0)
            TryToShowNextOnGameFinishPopup();
        else
            waitingSetCredits = true;
    }

    private void OnSetCredits(DatabaseHandler.OnSetCreditsEvent evt)
    {
        if (!waitingSetCredits)
            return;

        TryToShowNextOnGameFinishPopup();
        waitingSetCredits = false;
    }

    private void TryToShowNextOnGameFinishPopup()
    {
        if (popupsToOpen.Count == 0)
            return;

        // OrderByDescending is stable, so popups with equal priority keep their registration
        // order.
        popupsToOpen = popupsToOpen.OrderByDescending(p => p.Priority).ToList();

        ShowNextOnGameFinishPopup();
    }

    private void ShowNextOnGameFinishPopup()
    {
        Popup popup = popupsToOpen[0];
        popupsToOpen.RemoveAt(0);

        ShowShadow();
        popup.Show();

        // The last popup releases the shadow on OnHide, as soon as hiding begins. Earlier popups
        // wait for OnHidden, so the next one opens only after the previous one has slid out.
        if (popupsToOpen.Count == 0)
            popup.OnHide += OnGameFinishPopup_OnHide;
        else
            popup.OnHidden += OnGameFinishPopup_OnHidden;
    }

    private void OnGameFinishPopup_OnHide(Popup popup)
    {
        popup.OnHide -= OnGameFinishPopup_OnHide;
        HideShadow();
    }

    private void OnGameFinishPopup_OnHidden(Popup popup)
    {
        popup.OnHidden -= OnGameFinishPopup_OnHidden;
        HideShadow();
        ShowNextOnGameFinishPopup();
    }

    public bool IsRegisteredToShow(Popup popup, TimeToShow timeToShow)
    {
        // For Now, being registered just means the popup is currently visible.
        if (timeToShow == TimeToShow.Now)
            return popup.Visible;
        else
            return popupsToOpen.Contains(popup);
    }

    public void RegisterToShow(Popup popup, TimeToShow timeToShow)
    {
        if (timeToShow == TimeToShow.Now)
        {
            ShowShadow();
            popup.Show();
            popup.OnHide += NowPopup_OnHide;
        }
        else
            popupsToOpen.Add(popup);
    }

    public void UnregisterToShow(Popup popup, TimeToShow timeToShow)
    {
        if (timeToShow == TimeToShow.Now)
            popup.Hide();
        else
            popupsToOpen.Remove(popup);
    }

    private void NowPopup_OnHide(Popup popup)
    {
        popup.OnHide -= NowPopup_OnHide;
        HideShadow();
    }

    private void ShowShadow()
    {
        // Each ShowShadow is paired with one HideShadow from a hide handler. For example, two Now
        // popups raise the count to 2, and the shadow stays up until both have hidden.
        shadowRequest++;

        if (shadowRequest > 0)
            shadow.SetActive(true);
    }

    private void HideShadow()
    {
        shadowRequest--;

        if (shadowRequest == 0)
            shadow.SetActive(false);
    }
}
