/*
 * Finds a serial device, talks to it in framed packets, and counts credit from the events it
 * reports. openPort waits five seconds, opens the first port name that opens at 9600 baud and
 * queues command 0x11. Every packet goes through enviar, and the coroutine envia delays each send
 * by half a second. Update polls resposta each frame, which gathers bytes through juntarResposta
 * and handles one whole reply at a time. The first reply whose fourth byte is F0 closes the port
 * and runs openPort again; later F0 replies queue follow-up commands and are scanned for event
 * bytes.
 */
using UnityEngine;
using System;
using System.IO.Ports;
using System.Collections;

public class AutoDetectSerialPort : MonoBehaviour
{
    private const ushort Polynomial = 0x8005;
    private const ushort Seed = 0xFFFF;
    SerialPort serialPort;
    /// <summary>
    /// Flips between 0x00 and 0x80 before every send, so the first packet after a reset carries
    /// 0x80.
    /// </summary>
    byte seq = 0;
    /// <summary>
    /// Set true once the first F0 reply has forced a reconnect, or when resposta throws; while it
    /// is false, an F0 reply only triggers that reconnect.
    /// </summary>
    bool reiniciado = false;
    /// <summary>
    /// Lets the two start-up commands go out only on the first handled reply after the reconnect.
    /// </summary>
    bool iniciado = false;
	byte STX = 0b_01111111;
	byte[] package;
    int credito = 0;
    /// <summary>
    /// Bytes received but not yet returned as a whole reply; emptied when the port is reopened.
    /// </summary>
    byte[] rxBuffer = new byte[0];

    void Start()
    {
        // Start the coroutine to open the serial port after 5 seconds
        StartCoroutine(openPort());
    }

    void Update(){
        resposta();
    }

    private void enviar(byte comando, byte[] data){
		// len counts the command byte plus data, so 0x11 with no data gives len 1 and a six-byte
		// frame: STX, seq, len, command and two CRC bytes; with data {FF, FF}, len is 3 and the
		// frame is eight bytes.
		int len = 1;

        if(data.Length > 0){
			int total = (data.Length + 6);

			package = new byte[total];
			len += data.Length;
		}
		else{
			package = new byte[6];
		}

        if (seq == 0x00){
            seq = 0x80;
        }
		else if (seq == 0x80){
			seq = 0x00;
		}
		
		package[0] = STX;
        package[1] = seq;
		package[2] = (byte)len;
        package[3] = comando;

        if (data.Length > 0){
			for (int n = 0; n < data.Length; n++){
				package[4 + n] = data[n];
			}
        }

		// The CRC covers seq, length, command and data but not STX; with no data that is
		// package[1] to package[3].
		byte[] PayloadCRC;
		if(data.Length > 0){
			PayloadCRC = new byte[data.Length + 3];

			for (int n = 0; n < data.Length + 3;n++){
				PayloadCRC[n] = package[n+1];
			}
		}
		else{
			PayloadCRC = new byte[3];
			
			for (int n = 0; n < 3;n++){
				PayloadCRC[n] = package[n+1];
			}
		}

        ushort CRC = CalculateCRC16(PayloadCRC);
        // The two CRC bytes are written in the order BitConverter.GetBytes returns them, low byte
        // first on a little-endian machine; the hex round trip only recovers those same bytes.
        string[] hex = BitConverter.ToString(BitConverter.GetBytes(CRC)).Replace("-", " ").Split(' ');
		
		if(data.Length > 0){
			package[4 + data.Length] = (byte)Convert.ToInt32(hex[0], 16);
			package[5 + data.Length] = (byte)Convert.ToInt32(hex[1], 16);
		}
		else{
			package[4] = (byte)Convert.ToInt32(hex[0], 16);
			package[5] = (byte)Convert.ToInt32(hex[1], 16);
		}

        Debug.Log(BitConverter.ToString(BitConverter.GetBytes(CRC)).Replace("-", " "));
        Debug.Log(BitConverter.ToString(package));

        serialPort.Write(package, 0, package.Length);
    }

    void resposta(){
        if (serialPort != null && serialPort.IsOpen){
            
            try{
                // Bytes are collected across frames until a whole reply (length byte plus five
                // framing bytes) has arrived.
                if (serialPort.BytesToRead > 0 || rxBuffer.Length > 0){
                    // When nothing is waiting but rxBuffer still holds bytes, readCount is 0 and
                    // juntarResposta can still return a reply from an earlier read, so several
                    // replies read at once are handled one per frame.
                    byte[] readBuffer = new byte[serialPort.BytesToRead];
                    int readCount = readBuffer.Length > 0 ? serialPort.Read(readBuffer, 0, readBuffer.Length) : 0;
                    readBuffer = juntarResposta(readBuffer, readCount);
                    if (readBuffer == null){
                        return;
                    }

                    Debug.Log("Recebidos: " + BitConverter.ToString(readBuffer));
                    // BitConverter.ToString gives two uppercase hex digits per byte, the form that
                    // the F0 test and the case labels compare against.
                    string[] recebido = BitConverter.ToString(readBuffer).Split('-');

                    // Process the received data as needed
					string[] enviado = BitConverter.ToString(package).Split('-');
					// The loop takes commands from this table by position, using entries 1, 2, 6
					// and 7, i.e. 0x0A, 0x07, 0x57 and 0xEB.
					byte[] enviar = {0x02, 0x0A, 0x07, 0x56, 0x08, 0x11, 0x57, 0xEB};

					// Only replies whose fourth byte is F0 are handled; a shorter piece waits for
					// the rest of its reply.
					if(recebido[3] == "F0"){
						if(reiniciado == true){
							// Only the status and data bytes of the reply are matched below, not
							// the header or CRC.
							for (int i = 0; i < recebido.Length; i++){
								// On the first handled reply after the reconnect, this queues 0x02
								// with data FF FF, and the next step queues 0x0A; 0x07 is queued
								// on every handled reply. All of them wait the same half second,
								// so they go out close together.
								if(i == 0 && iniciado == false){
									StartCoroutine(envia(0x02, new byte[] {0xFF,0xFF}));
								}

								if(i == 1 && iniciado == false){
									iniciado = true;
									StartCoroutine(envia(enviar[i], new byte[] {}));
								}
								
								if(i == 2){
									StartCoroutine(envia(enviar[i], new byte[] {}));
								}

								// The length byte counts from index 3, so for a reply with length
								// 3 only indices 3 to 5 are scanned and the CRC at 6 and 7 is
								// skipped; index 3 holds F0 itself and matches no case.
								if(i < 3 || i >= 3 + readBuffer[2]){
									continue;
								}

								switch (recebido[i])
								{
									case "CC":
										Debug.Log("CC");
										StartCoroutine(envia(enviar[2], new byte[] {}));
										break;
									case "EB":
										StartCoroutine(envia(enviar[7], new byte[] {}));
										Debug.Log("Observe a resposta empilhada");
										// recebido[i+1] is the byte after the event code; if the
										// event is the last byte of the array, this throws and the
										// catch below sets reiniciado.
										Debug.Log("Dinheiro>>>>: " + recebido[i+1]);
										break;
									case "E3":
										Debug.Log("Caixa de resposta removida");
										break;
									case "E4":
										Debug.Log("Caixa de resposta substituída");
										break;
									case "EE":
										StartCoroutine(envia(enviar[6], new byte[] {}));
										Debug.Log("channel: " + recebido[i+1]);

										// The channel byte is read as hex: channel 3 adds 10, and
										// any other channel adds nothing.
										int canal = int.Parse(recebido[i+1], System.Globalization.NumberStyles.HexNumber);
										// Channels 1 to 5 add 2, 5, 10, 20 and 50; for example, a
										// channel byte "04" adds 20 to credito.
										if(canal == 1){
											credito = credito + 2;
										}
										else if(canal == 2){
											credito = credito + 5;
										}
										else if(canal == 3){
											credito = credito + 10;
										}
										else if(canal == 4){
											credito = credito + 20;
										}
										else if(canal == 5){
											credito = credito + 50;
										}

										Debug.Log("Seu saldo: " + credito);
										break;
									default:
										break;
								}
							}
						}
						else{
							// While the port is closed, resposta does nothing until openPort,
							// after its five-second wait, opens a port again.
							seq = 0x00;
							OnDestroy();
							rxBuffer = new byte[0];
							StartCoroutine(openPort());
							reiniciado = true;
						}
					}
                }
            }
            catch (Exception ex){
                reiniciado = true;
                Debug.Log(ex.Message);
            }
        }
    }

	IEnumerator envia(byte comando, byte[] data){
		yield return new WaitForSeconds(0.5f);
		enviar(comando, data);
	}

	private byte[] juntarResposta(byte[] chunk, int count){
		// Appends the chunk to rxBuffer. Once rxBuffer holds length + 5 bytes, the first reply is
		// split off and the rest is kept; for example, 10 buffered bytes with rxBuffer[2] = 3
		// return the first 8 and keep 2. Fewer than three bytes, or a partial reply, returns null
		// and keeps everything.
		byte[] junto = new byte[rxBuffer.Length + count];
		Array.Copy(rxBuffer, junto, rxBuffer.Length);
		Array.Copy(chunk, 0, junto, rxBuffer.Length, count);
		rxBuffer = junto;
		if (rxBuffer.Length < 3 || rxBuffer.Length < rxBuffer[2] + 5){
			return null;
		}
		int total = rxBuffer[2] + 5;
		byte[] completa = new byte[total];
		Array.Copy(rxBuffer, completa, total);
		byte[] resto = new byte[rxBuffer.Length - total];
		Array.Copy(rxBuffer, total, resto, 0, resto.Length);
		rxBuffer = resto;
		return completa;
	}

	void OnDestroy(){
        if (serialPort != null && serialPort.IsOpen){
            serialPort.Close();
        }
    }

    /// <summary>
    /// Each byte is XORed into the high byte, then eight left shifts XOR in Polynomial whenever the
    /// top bit was set; there is no reflection and no final XOR, and an empty array returns Seed.
    /// </summary>
    public ushort CalculateCRC16(byte[] data){
		ushort crc = Seed;

		foreach (byte b in data){
			crc ^= (ushort)(b << 8);

			for (int i = 0; i < 8; i++){
				if ((crc & 0x8000) != 0){
					crc = (ushort)((crc << 1) ^ Polynomial);
				}
				else{
					crc <<= 1;
				}
			}
		}
		return crc;
	}

    IEnumerator openPort()
    {
        yield return new WaitForSeconds(5);
        string[] availablePorts = SerialPort.GetPortNames();

        // A port that fails to open is closed and serialPort is reset to null before the next name
        // is tried; the first port that opens ends the search.
        foreach (string port in availablePorts){
            serialPort = new SerialPort(port, 9600);
            try{
                serialPort.Open();
                Debug.Log("Connected to serial port: " + port);
                break;
            } catch (Exception ex){
                Debug.LogWarning("Failed to open port " + port + ": " + ex.Message);
                serialPort.Close();
                serialPort = null;
            }
        }

		// With an empty port list, serialPort keeps its previous value, so after a reconnect it is
		// the earlier closed port: no error is logged and nothing is sent.
		if (serialPort == null){
		    Debug.LogError("No available serial ports found.");
		}

		if (serialPort != null && serialPort.IsOpen){
            byte comando = 0x11;

            if(reiniciado == false){
                #region Verificar manualmente
                StartCoroutine(envia(comando, new byte[] {}));
                #endregion
            }
            else{
                StartCoroutine(envia(comando, new byte[] {}));
            }
        }
    }
}
