/*
 * Stores machine counters and settings in PlayerPrefs, and derives payout percentages from them.
 * The generic Get/Set methods prepend keyPrefix and notify per-key listener lists held in
 * dictionaries built in Awake, while the named accessors use fixed "hallo-" keys without the
 * prefix. Credits are not kept in PlayerPrefs here: they live in GlobalDatabase.Instance, and the
 * credito field caches the last value this instance read or wrote. downDificult, getSaldo and
 * Sobra read entrada, saida, credits and the IncSlot totals to compute money returned as a
 * percentage of money inserted, and the cash-in and cash-out methods move those counters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EvbeVia.TorveRo;

namespace EvbeVia
{
    public class Database : MonoBehaviour
    {

        /// <summary>
        /// Static, so subscribers hear updates raised by any Database instance; each event carries
        /// the new absolute value.
        /// </summary>
        public static event Action<int> OnCreditsUpdate;
        public static event Action<int> OnApostadoUpdate;
        public static event Action<int> OnPremiadoUpdate;

        /// <summary>
        /// Maps a prefixed key to the callbacks for it; a key appears once something registers for
        /// it, and unregistering leaves an empty list in place.
        /// </summary>
        private Dictionary<string, List<Action<int>>> intUpdateListeners;
        private Dictionary<string, List<Action<int>>> intIncreaseListeners;
        private Dictionary<string, List<Action<int>>> intDecreaseListeners;
        private Dictionary<string, List<Action<float>>> floatUpdateListeners;
        private Dictionary<string, List<Action<float>>> floatIncreaseListeners;
        private Dictionary<string, List<Action<float>>> floatDecreaseListeners;
        private Dictionary<string, List<Action<string>>> stringUpdateListeners;
        /// <summary>
        /// Prepended to every key by GetFullKey; empty by default, so generic keys match
        /// PlayerPrefs keys directly.
        /// </summary>
        protected string keyPrefix = string.Empty;

        private int leitura;
        public double acum1max;
        public double acum2max;
        public double acum3max;
        public double acum4max;
        public double acum6max;

        public double acum1ini;
        public double acum2ini;
        public double acum3ini;
        public double acum4ini;
        public double acum6ini;

        private double porcentagem;
        public double acupor;
        private int entrada;
        private int saida;
        private int credito;
        private int totalCaixa;
        private int centavosBingo;

        private DatabaseHandler databaseHandler;

        /// <summary>
        /// Builds the listener dictionaries; every Register, Unregister and SetInt/SetFloat call
        /// dereferences them, so none of those can run before Awake.
        /// </summary>
        protected virtual void Awake()
        {
            intUpdateListeners = new Dictionary<string, List<Action<int>>>();
            intIncreaseListeners = new Dictionary<string, List<Action<int>>>();
            intDecreaseListeners = new Dictionary<string, List<Action<int>>>();
            floatUpdateListeners = new Dictionary<string, List<Action<float>>>();
            floatIncreaseListeners = new Dictionary<string, List<Action<float>>>();
            floatDecreaseListeners = new Dictionary<string, List<Action<float>>>();
            stringUpdateListeners = new Dictionary<string, List<Action<string>>>();
        }

        public void RegisterIntUpdateListener(string key, Action<int> callback)
        {
            RegisterIntCallback(key, callback, intUpdateListeners);
        }

        public void UnregisterIntUpdateListener(string key, Action<int> callback)
        {
            UnregisterIntCallback(key, callback, intUpdateListeners);
        }

        public void RegisterIntIncreaseListener(string key, Action<int> callback)
        {
            RegisterIntCallback(key, callback, intIncreaseListeners);
        }

        public void UnregisterIntIncreaseListener(string key, Action<int> callback)
        {
            UnregisterIntCallback(key, callback, intIncreaseListeners);
        }

        public void RegisterIntDecreaseListener(string key, Action<int> callback)
        {
            RegisterIntCallback(key, callback, intDecreaseListeners);
        }

        public void UnregisterIntDecreaseListener(string key, Action<int> callback)
        {
            UnregisterIntCallback(key, callback, intDecreaseListeners);
        }

        /// <summary>
        /// Creates the list on the first registration for a key. The same callback may be added
        /// more than once and is then called once per entry.
        /// </summary>
        private void RegisterIntCallback(string key, Action<int> callback, Dictionary<string, List<Action<int>>> dictionary)
        {
            key = GetFullKey(key);

            List<Action<int>> callbackList;
            if (!dictionary.TryGetValue(key, out callbackList))
            {
                callbackList = new List<Action<int>>();
                dictionary.Add(key, callbackList);
            }

            callbackList.Add(callback);
        }

        /// <summary>
        /// Unknown keys are ignored. List.Remove drops only the first matching entry, so a callback
        /// registered twice needs two calls to stop.
        /// </summary>
        private void UnregisterIntCallback(string key, Action<int> callback, Dictionary<string, List<Action<int>>> dictionary)
        {
            key = GetFullKey(key);

            List<Action<int>> callbackList;
            if (!dictionary.TryGetValue(key, out callbackList))
            {
                return;
            }

            callbackList.Remove(callback);
        }

        public void RegisterFloatUpdateListener(string key, Action<float> callback)
        {
            RegisterFloatCallback(key, callback, floatUpdateListeners);
        }

        public void UnregisterFloatUpdateListener(string key, Action<float> callback)
        {
            UnregisterFloatCallback(key, callback, floatUpdateListeners);
        }

        public void RegisterFloatIncreaseListener(string key, Action<float> callback)
        {
            RegisterFloatCallback(key, callback, floatIncreaseListeners);
        }

        public void UnregisterFloatIncreaseListener(string key, Action<float> callback)
        {
            UnregisterFloatCallback(key, callback, floatIncreaseListeners);
        }

        public void RegisterFloatDecreaseListener(string key, Action<float> callback)
        {
            RegisterFloatCallback(key, callback, floatDecreaseListeners);
        }

        public void UnregisterFloatDecreaseListener(string key, Action<float> callback)
        {
            UnregisterFloatCallback(key, callback, floatDecreaseListeners);
        }

        private void RegisterFloatCallback(string key, Action<float> callback, Dictionary<string, List<Action<float>>> dictionary)
        {
            key = GetFullKey(key);

            List<Action<float>> callbackList;
            if (!dictionary.TryGetValue(key, out callbackList))
            {
                callbackList = new List<Action<float>>();
                dictionary.Add(key, callbackList);
            }

            callbackList.Add(callback);
        }

        private void UnregisterFloatCallback(string key, Action<float> callback, Dictionary<string, List<Action<float>>> dictionary)
        {
            key = GetFullKey(key);

            List<Action<float>> callbackList;
            if (!dictionary.TryGetValue(key, out callbackList))
            {
                return;
            }

            callbackList.Remove(callback);
        }

        public void RegisterStringUpdateListener(string key, Action<string> callback)
        {
            RegisterStringCallback(key, callback, stringUpdateListeners);
        }

        public void UnregisterStringUpdateListener(string key, Action<string> callback)
        {
            UnregisterStringCallback(key, callback, stringUpdateListeners);
        }

        private void RegisterStringCallback(string key, Action<string> callback, Dictionary<string, List<Action<string>>> dictionary)
        {
            key = GetFullKey(key);

            List<Action<string>> callbackList;
            if (!dictionary.TryGetValue(key, out callbackList))
            {
                callbackList = new List<Action<string>>();
                dictionary.Add(key, callbackList);
            }

            callbackList.Add(callback);
        }

        private void UnregisterStringCallback(string key, Action<string> callback, Dictionary<string, List<Action<string>>> dictionary)
        {
            key = GetFullKey(key);

            List<Action<string>> callbackList;
            if (!dictionary.TryGetValue(key, out callbackList))
            {
                return;
            }

            callbackList.Remove(callback);
        }

        /// <summary>
        /// Missing keys read as 0.
        /// </summary>
        public int GetInt(string key)
        {
            key = GetFullKey(key);
            return PlayerPrefs.GetInt(key, 0);
        }

        /// <summary>
        /// Writes and saves only when the value changes. It then calls the update listeners with
        /// the new value, and either the increase listeners with the gain or the decrease listeners
        /// with the loss as a positive number. Example: stored 5 and new 8 give update(8) and
        /// increase(3); stored 8 and new 5 give update(5) and decrease(3).
        /// </summary>
        public void SetInt(string key, int value)
        {
            // GetInt applies the prefix itself, so it gets the raw key before the key is prefixed
            // here; prefixing first would read a doubly prefixed key.
            int diff = GetInt(key);

            key = GetFullKey(key);

            // Computed while diff still holds the stored value; the next line turns diff into the
            // change.
            bool increase = value > diff;

            diff = value - diff;

            // No write and no notification when the value is unchanged.
            if (diff == 0)
            {
                return;
            }

            PlayerPrefs.SetInt(key, value);
            PlayerPrefs.Save();

            List<Action<int>> funcs;
            if (intUpdateListeners.TryGetValue(key, out funcs))
            {
                funcs.ForEach(listener => listener.Invoke(value));
            }

            if (increase)
            {
                if (intIncreaseListeners.TryGetValue(key, out funcs))
                {
                    funcs.ForEach(listener => listener.Invoke(diff));
                }
            }
            else
            {
                if (intDecreaseListeners.TryGetValue(key, out funcs))
                {
                    funcs.ForEach(listener => listener.Invoke(-diff));
                }
            }
        }

        /// <summary>
        /// Read-modify-write through SetInt, so the change listeners fire; a negative value acts as
        /// a decrease.
        /// </summary>
        public void IncreaseInt(string key, int value)
        {
            SetInt(key, GetInt(key) + value);
        }

        public void DecreaseInt(string key, int value)
        {
            SetInt(key, GetInt(key) - value);
        }

        public float GetFloat(string key)
        {
            key = GetFullKey(key);
            return PlayerPrefs.GetFloat(key, 0f);
        }

        /// <summary>
        /// Works like SetInt for floats; the equality test is exact, so any nonzero float
        /// difference is saved and notified.
        /// </summary>
        public void SetFloat(string key, float value)
        {
            float diff = GetFloat(key);

            key = GetFullKey(key);

            bool increase = value > diff;

            diff = value - diff;

            if (diff == 0)
            {
                return;
            }

            PlayerPrefs.SetFloat(key, value);
            PlayerPrefs.Save();

            List<Action<float>> funcs;
            if (floatUpdateListeners.TryGetValue(key, out funcs))
            {
                funcs.ForEach(listener => listener.Invoke(value));
            }

            if (increase)
            {
                if (floatIncreaseListeners.TryGetValue(key, out funcs))
                {
                    funcs.ForEach(listener => listener.Invoke(diff));
                }
            }
            else
            {
                if (floatDecreaseListeners.TryGetValue(key, out funcs))
                {
                    funcs.ForEach(listener => listener.Invoke(-diff));
                }
            }
        }

        public void IncreaseFloat(string key, float value)
        {
            SetFloat(key, GetFloat(key) + value);
        }

        public void DecreaseFloat(string key, float value)
        {
            SetFloat(key, GetFloat(key) - value);
        }

        public string GetString(string key)
        {
            key = GetFullKey(key);
            return PlayerPrefs.GetString(key, string.Empty);
        }

        public void SetString(string key, string value)
        {
            key = GetFullKey(key);

            PlayerPrefs.SetString(key, value);
            PlayerPrefs.Save();
        }

        private string GetFullKey(string key)
        {
            return keyPrefix + key;
        }


        /// <summary>
        /// Returns true when the returned share of inserted money is at or below the dificul()
        /// threshold. The share is 100 × (saida + credits + bonus + IncSlot4) / entrada, computed
        /// in float. Example: saida 300, credits 100, bonus 0, IncSlot4 0 and entrada 1000 give 40,
        /// and with the default threshold of 40 the result is true. With entrada 0 the share stays
        /// 0.
        /// </summary>
        public bool downDificult(int bonus)
        {
            porcentagem = 0;
            saida = PlayerPrefs.GetInt("hallo-saida", 0);
            entrada = PlayerPrefs.GetInt("hallo-entrada", 0);
            credito = GlobalDatabase.Instance.Credits;

            // Only increment slot 4 is counted here, whatever GetMatematicaSlot returns.
            float op = saida + credito + bonus + GetIncSlot(4);

            if (entrada > 0)
                porcentagem = (100 * (op / entrada));

            bool resultado = (porcentagem <= dificul());

            Debug.Log("*******************************************");
            if (resultado)
            {
                Debug.Log("RETENÇÃO DESATIVADA");
            }
            else
            {
                Debug.Log("RETENÇÃO ATIVADA");
            }
            Debug.Log("*******************************************");
            return resultado;
        }

        /// <summary>
        /// Integer percentage of inserted money that has come back, or 0 when nothing has been
        /// inserted. With MatematicaSlot 1 only IncSlot4 is added; otherwise IncSlot1 through
        /// IncSlot8 are.
        /// </summary>
        public int getSaldo()
        {
            saida = PlayerPrefs.GetInt("hallo-saida", 0);
            entrada = PlayerPrefs.GetInt("hallo-entrada", 0);
            credito = GlobalDatabase.Instance.Credits;

            int result = 0;
            if (entrada <= 0)
            {
                return result;
            }

            if (GetMatematicaSlot() == 1)
            {
                // The cast truncates the float sum before multiplying. Example: saida 300, credits
                // 100 and IncSlot4 0.5 give 400, then 40000 / 1000 entrada = 40 by integer
                // division.
                result = (int)(saida + credito + GetIncSlot(4)) * 100 / entrada;
            }
            else
            {
                result = (int)(saida + credito +
                                GetIncSlot(1) +
                                GetIncSlot(2) +
                                GetIncSlot(3) +
                                GetIncSlot(4) +
                                GetIncSlot(5) +
                                GetIncSlot(6) +
                                GetIncSlot(7) +
                                GetIncSlot(8));
                result = result * 100 / entrada;
            }



            return result;
        }


        /// <summary>
        /// Returns how many percentage points remain below the target return: positive means under
        /// target, negative means over. The target is dificul() when MatematicaSlot is 1; otherwise
        /// ModoSlot sets it, and unknown modes fall back to 50.
        /// </summary>
        public int Sobra(int bonus)
        {
            int valor = 0;

            porcentagem = 0;
            saida = PlayerPrefs.GetInt("hallo-saida", 0);
            entrada = PlayerPrefs.GetInt("hallo-entrada", 0);
            credito = GlobalDatabase.Instance.Credits;

            int retorno;
            float op;

            if (GetMatematicaSlot() == 1)
            {
                retorno = dificul();

                op = saida + credito + bonus + GetIncSlot(4);
            }
            else
            {
                if (GetModoSlot() == 1) //aumenta 20%
                    retorno = 80;
                else if (GetModoSlot() == 2) //aumenta 30%
                    retorno = 70;
                else if (GetModoSlot() == 3) //aumenta 40%
                    retorno = 60;
                else
                    retorno = 50;

                // This branch adds the bonus plus IncSlot1 through IncSlot8, matching the second
                // branch of getSaldo.
                op = saida + credito + bonus + GetIncSlot(1) + GetIncSlot(2) + GetIncSlot(3) + GetIncSlot(4) + GetIncSlot(5) + GetIncSlot(6) + GetIncSlot(7) + GetIncSlot(8);
            }

            if (entrada > 0)
                porcentagem = (100 * (op / entrada));

            // porcentagem is truncated toward zero. Example: target 70 (ModoSlot 2) and
            // porcentagem 45.7 give 70 - 45 = 25.
            int sobr = (retorno + valor) - (int)porcentagem;

            Debug.Log("*******************************************");

            Debug.Log("Quanto veio de bonus para somar: " + bonus);
            Debug.Log("PERCE CONFI: " + retorno);
            Debug.Log("PERCE ATUAL: " + porcentagem);
            Debug.Log("PERCE SOBRA: " + sobr);

            Debug.Log("*******************************************");
            return sobr;
        }

        /// <summary>
        /// Stored as a string because PlayerPrefs has no double type; the "R" format round-trips
        /// the full double value. Bypasses keyPrefix.
        /// </summary>
        public static void SetDouble(string key, double val)
        {
            PlayerPrefs.SetString(key, DoubleToString(val));
            PlayerPrefs.Save();
        }

        /// <summary>
        /// The default goes through the same string form, so a missing key parses back to
        /// defaultValue; an empty stored string reads as 0.
        /// </summary>
        public static double GetDouble(string key, double defaultValue)
        {
            string defaultStr = DoubleToString(defaultValue);
            var targetStr = PlayerPrefs.GetString(key, defaultStr);
            return StringToDouble(targetStr);
        }

        static string DoubleToString(double target)
        {
            return target.ToString("R");
        }

        static double StringToDouble(string target)
        {
            if (string.IsNullOrEmpty(target))
                return 0;

            return (double)double.Parse(target);
        }

        public string pegaSigla()
        {
            return PlayerPrefs.GetString("hallo-Sigla", "000000");
        }

        public void pegaSigla(string sig)
        {
            PlayerPrefs.SetString("hallo-Sigla", sig);
        }

        public void SetAcumefect(double n)
        {
            SetDouble("hallo-Acumefect", n);
        }

        public double GetAcumefect()
        {
            return GetDouble("hallo-Acumefect", 0);
        }

        public float GetScore()
        {
            return PlayerPrefs.GetFloat("hallo-score");
        }

        public void SetScore(float score)
        {
            PlayerPrefs.SetFloat("hallo-score", score);
        }

        /// <summary>
        /// Refreshes the cached credito from GlobalDatabase; SetCredito compares against this
        /// cache.
        /// </summary>
        public int GetCredito()
        {
            credito = GlobalDatabase.Instance.Credits;
            return credito;
        }

        /// <summary>
        /// Credits expressed in bingo units: 250 credits with centavos 50 give 5.0. The division is
        /// in float, so a stored centavos of 0 yields infinity or NaN rather than an exception.
        /// </summary>
        public float GetCreditoBingo()
        {
            return ((float)GetCredito() / (float)GetCentavosBingo());
        }

        /// <summary>
        /// Compares with the cached field, not with GlobalDatabase, so the early return holds only
        /// while the cache is current. On a change it writes GlobalDatabase, then notifies the
        /// handler and the static OnCreditsUpdate event.
        /// </summary>
        public void SetCredito(int cred)
        {
            if (credito == cred)
            {
                return;
            }
            credito = cred;
            GlobalDatabase.Instance.Credits = cred;
            if (databaseHandler != null)
                databaseHandler.RaiseOnSetCredits(this, cred);

            if (OnCreditsUpdate != null)
                OnCreditsUpdate(credito);
        }

        public void SetCreditoBingo(int cred)
        {
            SetCredito(cred * GetCentavosBingo());
        }

        /// <summary>
        /// Raises three counters by amount: the GlobalDatabase entrada, the credits, and the local
        /// hallo-entrada counter that the percentage methods divide by.
        /// </summary>
        public void InsertCreditsFromExternal(int amount)
        {
            GlobalDatabase.Instance.IncreaseEntrada(amount);
            SetCredito(GetCredito() + amount);
            entrada = PlayerPrefs.GetInt("hallo-entrada", 0) + amount;
            PlayerPrefs.SetInt("hallo-entrada", entrada);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Converts bingo units to credits by centavos first: 3 with centavos 50 adds 150. Unlike
        /// InsertCreditsFromExternal, it leaves hallo-entrada unchanged.
        /// </summary>
        public void InsertCreditsBingoFromExternal(int amount)
        {
            amount = amount * GetCentavosBingo();

            GlobalDatabase.Instance.IncreaseEntrada(amount);
            SetCredito(GetCredito() + amount);
        }

        /// <summary>
        /// Adds the current credits to hallo-saida, passes the same amount to
        /// GlobalDatabase.CashOut, then zeroes credits. The order matters: GetCredito refreshes
        /// credito, which CashOut then reads, and zeroing earlier would cash out nothing.
        /// </summary>
        public void CashOut()
        {
            // Identifica quantos creditos reais já teve de saída
            saida = PlayerPrefs.GetInt("hallo-saida", 0) + GetCredito();
            PlayerPrefs.SetInt("hallo-saida", saida);
            PlayerPrefs.Save();
            GlobalDatabase.Instance.CashOut(credito);
            SetCredito(0);
        }

        /// <summary>
        /// Cashes out the full credit amount without adding it to hallo-saida.
        /// </summary>
        public void CashOutBingo()
        {
            GlobalDatabase.Instance.CashOut(GetCredito());
            SetCredito(0);
        }

        /// <summary>
        /// Return threshold in percent, used by downDificult and by Sobra when MatematicaSlot is 1;
        /// 40 when unset.
        /// </summary>
        public int dificul()
        {
            return PlayerPrefs.GetInt("hallo-dificul", 40);
        }

        public void SetDificul(int dif)
        {
            int atual = PlayerPrefs.GetInt("hallo-dificul", 0);
            if (atual == dif)
            {
                return;
            }
            PlayerPrefs.SetInt("hallo-dificul", dif);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Zeroes entrada, saida, apostado, premiado and IncSlot1 through IncSlot10, so every
        /// percentage method restarts from zero; credits and jackpot values are kept. The apostado
        /// and premiado setters also raise their update events.
        /// </summary>
        public void ClearVirtual()
        {
            entrada = 0;
            PlayerPrefs.SetInt("hallo-entrada", 0);
            saida = 0;
            PlayerPrefs.SetInt("hallo-saida", 0);
            SetApostado(0);
            SetPremiado(0);
            PlayerPrefs.SetFloat("hallo-IncSlot1", 0);
            PlayerPrefs.SetFloat("hallo-IncSlot2", 0);
            PlayerPrefs.SetFloat("hallo-IncSlot3", 0);
            PlayerPrefs.SetFloat("hallo-IncSlot4", 0);
            PlayerPrefs.SetFloat("hallo-IncSlot5", 0);
            PlayerPrefs.SetFloat("hallo-IncSlot6", 0);
            PlayerPrefs.SetFloat("hallo-IncSlot7", 0);
            PlayerPrefs.SetFloat("hallo-IncSlot8", 0);
            PlayerPrefs.SetFloat("hallo-IncSlot9", 0);
            PlayerPrefs.SetFloat("hallo-IncSlot10", 0);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Credits per bingo unit; 1 when unset, so bingo amounts equal credits by default.
        /// </summary>
        public int GetCentavosBingo()
        {
            return PlayerPrefs.GetInt("hallo-centavos_bingo", 1);
        }

        public void SetCentavosBingo(int centavos)
        {
            PlayerPrefs.SetInt("hallo-centavos_bingo", centavos);
            PlayerPrefs.Save();
        }

        /* Inicio dos novos modos de slot, que sao de precentagem */



        public void SetAcumefect(int id, double valor)
        {
            SetDouble("hallo-Acumefect" + id.ToString(), valor);
        }

        public double GetAcumefect(int id)
        {
            return GetDouble("hallo-Acumefect" + id.ToString(), 0);
        }

        /// <summary>
        /// Per-slot increment totals; downDificult, getSaldo and Sobra add them to saida when they
        /// compute the return percentage.
        /// </summary>
        public float GetIncSlot(int id)
        {
            return PlayerPrefs.GetFloat("hallo-IncSlot" + id.ToString(), 0);
        }

        public void SetIncSlot(int id, float valor)
        {
            PlayerPrefs.SetFloat("hallo-IncSlot" + id.ToString(), valor);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Read-modify-write that adds valor to the stored total, so a negative valor lowers it.
        /// </summary>
        public void IncSlot(int id, float valor)
        {
            SetIncSlot(id, GetIncSlot(id) + valor);
        }


        public int GetApostado()
        {
            return PlayerPrefs.GetInt("hallo-apostado", 0);
        }


        public void IncreaseApostado(int valor)
        {
            SetApostado(GetApostado() + valor);
        }

        /// <summary>
        /// Private, so the counter changes only through IncreaseApostado or ClearVirtual; each
        /// write saves and raises the handler and the static event.
        /// </summary>
        private void SetApostado(int valor)
        {
            PlayerPrefs.SetInt("hallo-apostado", valor);
            PlayerPrefs.Save();

            if (databaseHandler != null)
                databaseHandler.RaiseOnSetApostado(this, valor);

            if (OnApostadoUpdate != null)
                OnApostadoUpdate(valor);
        }

        public int GetPremiado()
        {
            return PlayerPrefs.GetInt("hallo-premiado", 0);
        }

        public void IncreasePremiado(int valor)
        {
            SetPremiado(GetPremiado() + valor);
        }

        /// <summary>
        /// Scales by centavos like the other bingo methods: 4 with centavos 25 adds 100.
        /// </summary>
        public void IncreasePremiadoBingo(int valor)
        {
            valor = valor * GetCentavosBingo();
            IncreasePremiado(valor);
        }

        private void SetPremiado(int valor)
        {
            PlayerPrefs.SetInt("hallo-premiado", valor);
            PlayerPrefs.Save();

            if (databaseHandler != null)
                databaseHandler.RaiseOnSetPremiado(this, valor);

            if (OnPremiadoUpdate != null)
                OnPremiadoUpdate(valor);
        }

        public bool GetCreditosPorTeclado()
        {
            return PlayerPrefs.GetInt("hallo-creditos_por_teclado", 1) == 1;
        }

        public void SetCreditosPorTeclado(bool habilitado)
        {
            PlayerPrefs.SetInt("hallo-creditos_por_teclado", habilitado ? 1 : 0);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Initial jackpot values, used as defaults by GetAcumulado and by ResetAcumulado; each
        /// returns its fixed default while unset.
        /// </summary>
        public double Acum1Ini()
        {
            return GetDouble("hallo-Acum1Ini",100000);
        }

        public double Acum2Ini()
        {
            return GetDouble("hallo-Acum2Ini",700);
        }

        public double Acum3Ini()
        {
            return GetDouble("hallo-Acum3Ini",1200);
        }

        public double Acum4Ini()
        {
            return GetDouble("hallo-Acum4Ini",100);
        }

        public double Acum6Ini()
        {
            return GetDouble("hallo-Acum6Ini",30000);
        }

        public void SetAcum1Ini(double v)
        {
            SetDouble("hallo-Acum1Ini",v);
        }

        public void SetAcum2Ini(double v)
        {
            SetDouble("hallo-Acum2Ini",v);
        }

        public void SetAcum3Ini(double v)
        {
            SetDouble("hallo-Acum3Ini",v);
        }

        public void SetAcum4Ini(double v)
        {
            SetDouble("hallo-Acum4Ini",v);
        }

        public void SetAcum6Ini(double v)
        {
            SetDouble("hallo-Acum6Ini",v);
        }

        public void SetAcum1Max(double v)
        {
            SetDouble("hallo-Acum1Max",v);
        }

        public void SetAcum2Max(double v)
        {
            SetDouble("hallo-Acum2Max",v);
        }

        public void SetAcum3Max(double v)
        {
            SetDouble("hallo-Acum3Max",v);
        }

        public void SetAcum4Max(double v)
        {
            SetDouble("hallo-Acum4Max",v);
        }

        public double AcuPor()
        {
            return GetDouble("hallo-AcuPor",5);
        }

        public void SetAcuPor(double val)
        {
            SetDouble("hallo-AcuPor",val);
        }



        public void SetMatematicaSlot(int val)
        {
            PlayerPrefs.SetInt("hallo-MatematicaSlot", val);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// 1 when unset, which selects the IncSlot4-only formulas in getSaldo and Sobra.
        /// </summary>
        public int GetMatematicaSlot()
        {
            return PlayerPrefs.GetInt("hallo-MatematicaSlot", 1);
        }

        public void SetModoSlot(int val)
        {
            PlayerPrefs.SetInt("hallo-ModoSlot", val);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Matters only when MatematicaSlot is not 1; an unset value reads as 1, which gives a
        /// target of 80 in Sobra.
        /// </summary>
        public int GetModoSlot()
        {
            return PlayerPrefs.GetInt("hallo-ModoSlot", 1);
        }

        /// <summary>
        /// Indices 0 to 5 map to keys Acum1 to Acum6, and other indices return 0. Index 4 is an
        /// integer key with a fixed default of 30000; the others are doubles that fall back to
        /// their AcumNIni value when unset.
        /// </summary>
        public double GetAcumulado(int n)
        {
            double valor = 0;
            if (n == 0)
            {
                valor = GetDouble("hallo-Acum1", Acum1Ini());
            }
            else if (n == 1)
            {
                valor = GetDouble("hallo-Acum2", Acum2Ini());
            }
            else if (n == 2)
            {
                valor = GetDouble("hallo-Acum3", Acum3Ini());
            }
            else if (n == 3)
            {
                valor = GetDouble("hallo-Acum4", Acum4Ini());
            }
            else if (n == 4)
            {
                valor = PlayerPrefs.GetInt("hallo-Acum5", 30000);
            }
            else if (n == 5)
            {
                valor = GetDouble("hallo-Acum6", Acum6Ini());
            }
            return valor;
        }

        public int GetDestrava()
        {
            return PlayerPrefs.GetInt("hallo-destrava", 0);
        }

        public void SetDestrava(int value)
        {
            PlayerPrefs.SetInt("hallo-destrava", value);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Restores only jackpot 1 to its initial value.
        /// </summary>
        public void ResetAcumulado()
        {
            SetDouble("hallo-Acum1", Acum1Ini());
        }

        /// <summary>
        /// Same index mapping as GetAcumulado; unknown indices are ignored.
        /// </summary>
        public void SetAcumulado(int n, double n2)
        {
            if (n == 0)
            {
                SetDouble("hallo-Acum1", n2);
            }
            else if (n == 1)
            {
                SetDouble("hallo-Acum2", n2);
            }
            else if (n == 2)
            {
                SetDouble("hallo-Acum3", n2);
            }
            else if (n == 3)
            {
                SetDouble("hallo-Acum4", n2);
            }
            else if (n == 4)
            {
                // Index 4 is stored as an int, so the fraction is dropped: 300.75 becomes 300.
                PlayerPrefs.SetInt("hallo-Acum5", (int)n2);
                PlayerPrefs.Save();
            }
            else if (n == 5)
            {
                SetDouble("hallo-Acum6", n2);
            }
        }

        /// <summary>
        /// Integer percentage of prizes plus bonus over bets: premiado 30, bonus 5 and apostado 50
        /// give 3500 / 50 = 70. Returns 0 when nothing has been bet or the prize total is not
        /// positive.
        /// </summary>
        public int GetRejogo(int bonus)
        {
            int retorno = 0;
            if ((GetApostado() > 0) && (GetPremiado() + bonus > 0))
            {
                retorno = (GetPremiado() + bonus) * 100 / GetApostado();
            }
            return retorno;
        }

        public int letraAtul()
        {
            return PlayerPrefs.GetInt("hallo-letra", 0);
        }

        public void setLetra(int l)
        {
            PlayerPrefs.SetInt("hallo-letra", l);
        }


        /// <summary>
        /// These accessors use the same keys as the percentage methods, so changing them shifts
        /// every computed percentage.
        /// </summary>
        public int GetSaida()
        {
            return PlayerPrefs.GetInt("hallo-saida", 0);
        }

        public int GetEntrada()
        {
            return PlayerPrefs.GetInt("hallo-entrada", 0);
        }

        public void SetSaida(int n)
        {
            PlayerPrefs.SetInt("hallo-saida", n);
        }

        public void SetEntrada(int n)
        {
            PlayerPrefs.SetInt("hallo-entrada", n);
        }
    }
}
