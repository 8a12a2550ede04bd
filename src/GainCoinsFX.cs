/*
 * Plays a coin-reward animation. Run records the starting balance and the prize, then a coroutine
 * spawns one UI coin per coinValue of the prize at timed intervals. Each coin is tweened from
 * startPosition to endPosition while it spins. On arrival it raises the counter text, plays a
 * rate-limited sound, and is hidden and pooled for reuse. reachedCoins and coinsAmount are shared
 * across these coroutines, and Run is ignored while a previous batch is still in flight.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GainCoinsFX : MonoBehaviour
{
    [SerializeField] private int coinValue = 100;
    [SerializeField] private Text gainText;
    [SerializeField] private GameObject uiCoinPrefab;
    [SerializeField] private RectTransform endPosition;
    [SerializeField] private float coinAnimationMinTime;
    [SerializeField] private float coinAnimationMaxTime;
    [SerializeField] private TimeForCoinsAmount allAnimationMinTime;
    [SerializeField] private TimeForCoinsAmount allAnimationMaxTime;
    [SerializeField] private float rotationSpeed = 300;
    [SerializeField] private List<LeanTweenType> tweenTypes;
    [SerializeField] private AudioClip coinAudioClip;

    private int startCoins;
    private int currentCoins;
    private int prize;
    private int coinsAmount;
    private int reachedCoins;
    private RectTransform startPosition;
    private float lastCoinSoundTime;
    private List<GameObject> pool = new List<GameObject>();

    public void Run(int startCoins, int prize, RectTransform startPosition)
    {
        // Both counters start at 0, so the first call passes; later calls are dropped until every
        // coin of the last batch has arrived.
        if (reachedCoins < coinsAmount)
            return;

        this.startCoins = startCoins;
        this.currentCoins = startCoins;
        this.startPosition = startPosition;
        this.prize = prize;
        this.reachedCoins = 0;
        this.lastCoinSoundTime = 0f;

        StartCoroutine(RunProcess());
    }

    private IEnumerator RunProcess()
    {
        // Integer division: a prize of 250 with coinValue 100 gives 2 coins, and the leftover 50
        // appears only in the final text; a prize below coinValue skips the animation.
        coinsAmount = prize / coinValue;
        if (coinsAmount == 0)
        {
            gainText.text = (startCoins + prize).ToString();
            yield break;
        }
        // Total duration is interpolated between the two configured points, e.g. {10 coins, 1 s}
        // and {50 coins, 3 s} with 30 coins gives t = 0.5 and 2 s; InverseLerp clamps, so counts
        // outside the range use the endpoint times.
        float inverseLerp = Mathf.InverseLerp(allAnimationMinTime.coins, allAnimationMaxTime.coins, coinsAmount);
        float animationTime = inverseLerp * (allAnimationMaxTime.time - allAnimationMinTime.time)
            + allAnimationMinTime.time;
        float stepInterval = (animationTime / coinsAmount);
        // Deadlines accumulate from the start time, so a long frame makes the loop spawn overdue
        // coins immediately instead of drifting later.
        float timeToNextCoin = Time.time;
        
        for (int i = 0; i < coinsAmount; i++) {
            NewCoin();
            timeToNextCoin += stepInterval;
            while (Time.time < timeToNextCoin)
                yield return null;
        }
    }

    private void NewCoin() {
        GameObject coin = GetCoin();
        float tweenTime = Random.Range(coinAnimationMinTime, coinAnimationMaxTime);

        // X and Y are tweened separately so that only Y gets a randomly chosen ease, which curves
        // each coin's path; tweenTypes must hold at least one entry.
        LeanTween.moveLocalX(coin, endPosition.anchoredPosition.x, tweenTime);

        var tweenType = tweenTypes[Random.Range(0, tweenTypes.Count)];
        LeanTween.moveLocalY(coin, endPosition.anchoredPosition.y, tweenTime)
            .setEase(tweenType);

        // The spin runs for the same tweenTime, so CoinEndReached fires as the movement ends.
        StartCoroutine(RotateAndFinish(coin, tweenTime));
    }

    private IEnumerator RotateAndFinish(GameObject coin, float time)
    {
        float timePassed = 0f;

        int rotationSide = Random.value >= 0.5f ? 1 : -1;

        while (timePassed < time) {
            coin.transform.Rotate(new Vector3(0, 0, rotationSide) * Time.deltaTime * rotationSpeed);
            timePassed += Time.deltaTime;
            yield return null;
        }

        CoinEndReached(coin);
    }

    private void CoinEndReached(GameObject coin)
    {
        reachedCoins++;
        UpdateCoinsText();

        PlayCoinSound();

        AddToPool(coin);
    }

    private void UpdateCoinsText()
    {
        // Intermediate arrivals add coinValue; the last one sets the exact total, e.g. 1000 + 250
        // shows 1100 and then 1250.
        if (reachedCoins < coinsAmount)
        {
            currentCoins += coinValue;
            gainText.text = currentCoins.ToString();
        }
        else
        {
            gainText.text = (startCoins + prize).ToString();
        }
    }
    
    private GameObject GetCoin()
    {
        GameObject coin = pool.Count == 0
            ? Instantiate()
            : GetFromPool();
        ((RectTransform)coin.transform).anchoredPosition = startPosition.anchoredPosition;
        return coin;
    }

    /// <summary>
    /// This parameterless overload hides Object.Instantiate; the call inside passes arguments and
    /// so resolves to Unity's version.
    /// </summary>
    private GameObject Instantiate()
    {
        GameObject coin = Instantiate(uiCoinPrefab, transform.position, Quaternion.identity);
        coin.transform.SetParent(transform);
        // SetParent keeps world scale by default, so the prefab's local scale is reapplied.
        coin.transform.localScale = uiCoinPrefab.transform.localScale;
        return coin;
    }

    private GameObject GetFromPool()
    {
        // Coins are reused first-in, first-out.
        GameObject coin = pool[0];
        pool.RemoveAt(0);
        coin.GetComponent<Image>().enabled = true;
        return coin;
    }

    private void AddToPool(GameObject coin)
    {
        // Only the Image is disabled, so the coin object stays active while pooled.
        coin.GetComponent<Image>().enabled = false;
        pool.Add(coin);
    }


    private void PlayCoinSound()
    {
        // Sounds play at most once per 0.05 s; Run resets lastCoinSoundTime so a new batch sounds
        // at once.
        float time = Time.time - lastCoinSoundTime;
        if(time > 0.05f)
        {
            AudioManager.Instance.Play(coinAudioClip);
            lastCoinSoundTime = Time.time;
        }
    }

    /// <summary>
    /// Pairs a coin count with a total duration; the two configured instances are the interpolation
    /// endpoints.
    /// </summary>
    [System.Serializable]
    public class TimeForCoinsAmount
    {
        public int coins;
        public float time;
    }
}
