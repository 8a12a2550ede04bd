/*
 * Shows a toggleable stats panel, switched by the S key. While the panel is visible it is
 * refreshed every frame with the player's credits in (Entrada), credits out (Saida), their
 * difference, and out as a rounded percentage of in. It also offers button handlers that add a
 * fixed 1000 credits through the player database, and that zero the in/out counters, the TorveRo
 * round and bet counters, the indexed float counters and the player's credits.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EvbeVia
{
    public class MathStatsUI : MonoBehaviour
    {
        [SerializeField] private GameObject root = null;

        [SerializeField] private Text entrada = null;
        [SerializeField] private Text saida = null;
        [SerializeField] private Text saldo = null;
        [SerializeField] private Text porcentagem = null;

        #region MonoBehaviour

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.S))
                Toggle();

            // Texts are only recomputed while the panel is shown, so a hidden panel costs nothing
            // beyond the key check.
            if (root.activeSelf)
                UpdateTexts();
        }

        #endregion

        public void Toggle()
        {
            root.SetActive(!root.activeSelf);
        }

        public void InsertCredits()
        {
            // The amount goes through IncreaseCreditsFromExternal, so both Credits and Entrada
            // grow by 1000 and its event fires.
            int amount = 1000;
            Databases.Player.IncreaseCreditsFromExternal(amount);
        }

        private void UpdateTexts()
        {
            var tvmdb = Databases.TorveRo;
            int player_Entrada = Databases.Player.GetInt(PlayerDatabase.IntKey.Entrada);
            int player_Saida = Databases.Player.GetInt(PlayerDatabase.IntKey.Saida);
            int _saldo = (player_Entrada) - player_Saida;

            // Example: Saida 300 and Entrada 1200 give 25. With Entrada 0 the float division
            // yields NaN (0/0) or Infinity, which the check below turns into "---".
            float _porcentagem = ((float)player_Saida / player_Entrada * 100);
            _porcentagem = Mathf.Round(_porcentagem);

            entrada.text = player_Entrada.ToString();
            saida.text = player_Saida.ToString();
            saldo.text = _saldo.ToString();

            if (!float.IsNaN(_porcentagem) && !float.IsInfinity(_porcentagem))
                porcentagem.text = _porcentagem.ToString() + "%";
            else
                porcentagem.text = "---";
        }

        public void OnResetButtonClick()
        {
            var playerdb = Databases.Player;
            var tvmdb = Databases.TorveRo;

            // TorveRo keys are given bare, because that database applies its own prefix, while
            // player keys carry the full "EvbeVia-" name because the player prefix is empty.
            tvmdb.SetInt("Rodada", 0);
            tvmdb.SetInt("DobraLose", 0);
            tvmdb.SetInt("DobraWin", 0);

            playerdb.SetInt("EvbeVia-Entrada", 0);
            playerdb.SetInt("EvbeVia-Saida", 0);
            tvmdb.SetInt("Premiado", 0);
            tvmdb.SetInt("Apostado", 0);
            tvmdb.SetInt("PremiadoVirtual", 0);
            tvmdb.SetInt("ApostadoVirtual", 0);
            tvmdb.SetInt("IncrementoAcumulado", 0);

            // Uses the same index range, 1 to 40, as TorveRo.Database.ClearVirtual.
            for (int i = 1; i <= 40; i++)
            {
                tvmdb.SetIncJP(i, 0);
                tvmdb.SetIncFG(i, 0);
                tvmdb.SetIncLW(i, 0);
            }

            // IncAcumulado is a float key, separate from the int IncrementoAcumulado zeroed above.
            tvmdb.SetFloat("IncAcumulado", 0f);
            playerdb.SetInt("EvbeVia-Credits", 0);
        }
    }
}
