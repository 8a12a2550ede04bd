/*
 * At Start, reads the phone from a new Database, prefixes it with "021" into numberPhone, and sets
 * the static URLs, which stay null until some instance has run Start.
 */
using UnityEngine;

public class ConfigGlobal : MonoBehaviour {

    public static string APP_URL_KIOSK;
    public static string APP_URL_ATUALIZACAO;
    public string numberPhone;
    public string codeContry;
    public string phone;

    public Database dbase;

    private void Start()
    {
        dbase = new Database();

        phone = dbase.getPhone();

        APP_URL_KIOSK = "https://kiosk.example/";
        APP_URL_ATUALIZACAO = "app/Kiosk.apk";
        codeContry = "55";
        numberPhone = "021" + phone;
    }
}
