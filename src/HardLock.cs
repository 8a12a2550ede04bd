/*
 * Talks to a device over a serial port. It shows a panel while the device is not confirmed, and
 * turns incoming one-digit codes into credits. Start scans the COM ports for one that opens. Each
 * frame, Update counts down a 20-second timer that a four-character line from the port or F8
 * resets. When it expires, conected goes false and the panel appears. Update then polls
 * recebDados, which adds credits and starts the blinking image through InsertCredit.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO.Ports;
using UnityEngine;
using UnityEngine.UI;

public class HardLock : MonoBehaviour
{
    public GameObject painel;

    SerialPort serialPort;

    private bool portOpen = false;
    public bool conected = false;

    private string dados;

    private static HardLock instance;

    public GameObject noteiro;
    public Sprite[] spritesNoteiro;
    public Image imgNoteiro;
    public Text txtValor;
    public bool temCredito = false;
    public int creditos = 0;

    /// <summary>
    /// Seconds left before the connection is treated as lost. Every confirmation resets it to 20.
    /// </summary>
    private float tempo = 20;

    void Awake()
    {
        conected = false;
    }

    void Start()
    {
        ConnectPortSerial();
        imgNoteiro.sprite = spritesNoteiro[0];

        if (!temCredito)
        {
            noteiro.SetActive(false);
        }
    }


    void Update()
    {
        // F8 confirms the connection manually, the same way a four-character line does.
        if (Input.GetKeyDown(KeyCode.F8))
        {
            tempo = 20;
            conected = true;
        }

        if (!conected)
        {
            painel.SetActive(true);
        }
        else if (conected)
        {
            painel.SetActive(false);
        }

        tempo -= Time.deltaTime;
        if (tempo < 0)
        {
            conected = false;
            tempo = 20;
        }

        recebDados(1);



    }

    //RECEBE DADOS
    public string recebDados(int timeout = 1)
    {
        // Called every frame. ReadLine waits at most the 100 ms ReadTimeout, and any read error
        // leaves dados empty, so nothing is processed.
        int valor = 0;

        dados = string.Empty;

        // Reopened here when the port could not be opened before.
        if (!serialPort.IsOpen)
        {
            try
            {
                serialPort.Open();
            }
            catch (System.Exception) { }
        }

        try
        {
            //Leitura:
            dados = serialPort.ReadLine();
        }
        catch (System.Exception) { }

        if (dados != string.Empty)
        {
            // Single-character lines are codes mapped to amounts: 1→1, 2→2, 3→5, 4→10, 5→20, 6→50,
            // 7→100. For example, "4" adds 10 to creditos. Any other digit is parsed and ignored.
            if (dados.Length < 2)
            {
                valor = int.Parse(dados);

                switch (valor)
                {
                    case 1:
                        temCredito = true;
                        creditos += 1;
                        InsertCredit();

                        break;
                    case 2:
                        temCredito = true;
                        creditos += 2;
                        InsertCredit();
                        break;
                    case 3:
                        temCredito = true;
                        creditos += 5;
                        InsertCredit();
                        break;
                    case 4:
                        temCredito = true;
                        creditos += 10;
                        InsertCredit();
                        break;
                    case 5:
                        temCredito = true;
                        creditos += 20;
                        InsertCredit();
                        break;
                    case 6:
                        temCredito = true;
                        creditos += 50;
                        InsertCredit();
                        break;
                    case 7:
                        temCredito = true;
                        creditos += 100;
                        InsertCredit();
                        break;
                }
            }
            else if (dados.Length == 4)
            {
                conected = true;
                tempo = 20;
            }
            UnityEngine.Debug.Log(dados);
        }

        return dados;

    }

    //LIGA NOTEIRO
    public void enviaDados(string dadosEnviados)
    {
        // Writes the single byte 254. A write failure marks the device disconnected until the next
        // keep-alive.
        byte[] comandoBuffer = { 254 };
        try
        {
            serialPort.Write(comandoBuffer, 0, comandoBuffer.Length);
            serialPort.BaseStream.Flush();
        }
        catch (System.Exception)
        {
            conected = false;
            Debug.Log("HARDLOCK NÃO ENCONTRADO!");
        }
    }

    //CONECTA HARDLOCK EM ALGUMA PORTA COM
    public void ConnectPortSerial()
    {
        // Tries COM0 to COM9 at 9600 baud and stops at the first that opens. Open errors are
        // swallowed. If none opens, serialPort keeps the last port constructed, which recebDados
        // tries to open again each frame.
        portOpen = false;
        for (int i = 0; i < 10; i++)
        {
            try
            {

                serialPort = new SerialPort("COM" + i.ToString(), 9600);
                serialPort.WriteTimeout = 30;
                serialPort.ReadTimeout = 100;
                serialPort.Handshake = Handshake.None;
                serialPort.DtrEnable = true;
                serialPort.RtsEnable = false;
                serialPort.Open();
                portOpen = serialPort.IsOpen;

                if (portOpen)
                {
                    Debug.Log("Conectado a com " + serialPort.PortName);
                    break;
                }
            }
            catch (System.Exception) { }
        }
    }

    public void InsertCredit()
    {
        if (temCredito)
        {
            iniPiscaNoteiro();
        }
    }

    /// <summary>
    /// Alternates the two sprites every 0.5 s and restarts itself while temCredito stays true. Each
    /// InsertCredit call starts another such chain.
    /// </summary>
    IEnumerator piscaNoteiro()
    {
        imgNoteiro.sprite = spritesNoteiro[0];
        yield return new WaitForSeconds(0.5f);
        imgNoteiro.sprite = spritesNoteiro[1];
        yield return new WaitForSeconds(0.5f);

        if (temCredito)
        {
            iniPiscaNoteiro();
        }
    }

    //ATIVADOR DA CORROTINA PISCAR DO NOTEIRO
    public void iniPiscaNoteiro()
    {
        noteiro.SetActive(true);
        StartCoroutine(piscaNoteiro());
    }


}
