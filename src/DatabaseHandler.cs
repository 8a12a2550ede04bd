/*
 * Holds the credit, bet and prize totals, and tells the listener objects when credits change. Each
 * setter marks an update as pending. Update clears that mark at most once every five seconds. The
 * currency culture is chosen once in Awake, from the saved country.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;


public class DatabaseHandler : MonoBehaviour
{

    public class Event
    {
        public object Sender{get;set;}
    }

    public class OnSetCreditsEvent : Event
    {
        public int Value{get;set;}
    }

    [SerializeField]
    List<GameObject> listeners;

    /// <summary>
    /// Credits are kept in hundredths: GetCreditosFormatado divides by 100, so 1250 is shown as
    /// 12.50 in the local currency.
    /// </summary>
    int creditos = 0;
    int apostado = 0;
    int premiado = 0;

    string dispositivo;

    /// <summary>
    /// Stays null when the saved country matches none of the six names, and formatting then uses
    /// the current culture.
    /// </summary>
    CultureInfo ci;

    void Awake ()
    {
        
        this.dispositivo = GlobalDatabase.Instance.DeviceID;
        UpdateCI();
    }

    void UpdateCI ()
    {
        // The name comparisons below are exact and case-sensitive, and the default is an empty
        // string.
        string country = PlayerPrefs.GetString ("Country", string.Empty);

        if(country == "Brazil")
        {
            this.ci = CultureInfo.CreateSpecificCulture("pt-BR");
        }
        else if(country == "Portugal")
        {
            this.ci = CultureInfo.CreateSpecificCulture("pt-PT");
        }
        else if(country == "Spain")
        {
            this.ci = CultureInfo.CreateSpecificCulture("es-ES");
        }
        else if(country == "France")
        {
            this.ci = CultureInfo.CreateSpecificCulture("fr-FR");
        }
        else if(country == "England")
        {
            this.ci = CultureInfo.CreateSpecificCulture("en-GB");
        }
        else if(country == "Germany")
        {
            this.ci = CultureInfo.CreateSpecificCulture("de-DE");
        }

    }




    string GetCreditosFormatado ()
    {
        return (this.creditos / 100.00).ToString ("C", ci);
    }



    public void RaiseOnSetCredits (object sender, int value)
    {
        creditos = value;

        OnSetCreditsEvent eventinfo = new OnSetCreditsEvent () { Sender=sender, Value=value };

        // Calls OnSetCredits on every component of each listener GameObject, passing the sender
        // and the new value.
        foreach (var item in listeners) 
        {
            item.SendMessage ("OnSetCredits", eventinfo);
        }

        updateServer = true;
    }

    public void RaiseOnSetApostado (object sender, int value)
    {
        apostado = value;
        updateServer = true;
    }

    public void RaiseOnSetPremiado (object sender, int value)
    {
        premiado = value;
        updateServer = true;
    }

    float lastServerSendTime = 0;
    /// <summary>
    /// Set by each Raise method and cleared by Update once five seconds have passed since the last
    /// clear.
    /// </summary>
    bool updateServer = false;

    void Update ()
    {
        if (!updateServer) 
        {
            return;
        }


        float deltaTime = Time.time - lastServerSendTime;

        // Until five seconds pass, the flag stays set, so several changes in that time lead to one
        // update. Since both times start at 0, the first update waits until five seconds into
        // play.
        if(deltaTime < 5)
        {
            return;
        }

        lastServerSendTime = Time.time;

        this.updateServer = false;

        return;

    }

}
