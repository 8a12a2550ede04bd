/*
 * Picks a roulette outcome that keeps the stored payout ratio within MAX_RATE. Awake sorts the
 * results by reward. Raffle takes the largest reward that keeps (total gain + reward) / total
 * spent at or below 0.75, then adds it to the saved gain.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Random = UnityEngine.Random;

public class RouletteMath : MonoBehaviour {
    private const float MAX_RATE = 0.75f;

    private const string PF_GLOBAL_TOTAL_SPENT = "GlobalTotalSpent";
    private const string PF_GLOBAL_TOTAL_GAIN = "GlobalTotalGain";

    [SerializeField]
    private List<Result> results;

    void Awake() {
        results = results.OrderBy(r => r.reward).ToList();
    }

    public Result Raffle() {
        int totalSpent = PlayerPrefs.GetInt(PF_GLOBAL_TOTAL_SPENT, 0);
        int totalGain = PlayerPrefs.GetInt(PF_GLOBAL_TOTAL_GAIN, 0);
        Result bestOption = results[0];

        // With nothing spent, the lowest reward is returned. For example, spent 1000, gain 600 and
        // rewards 0/100/200 give ratios 0.6 and 0.7, which pass, and 0.8, which stops the loop, so
        // 100 is chosen.
        if (totalSpent > 0) {
            foreach (var result in results) {
                float rate = (float) (totalGain + result.reward) / (float) totalSpent;

                if (rate > MAX_RATE)
                    break;

                bestOption = result;
            }
        }

        PlayerPrefs.SetInt(PF_GLOBAL_TOTAL_GAIN, totalGain + bestOption.reward);
        PlayerPrefs.Save();

        return bestOption;
    }

    [System.Serializable]
    public class Result {
        public float rotation;
        public int reward;
    }
}
