/*
 * Polls the configured server every 15 seconds for this device's latest transactions with tipo
 * "2". Each '#'-separated field of the reply fills the matching txtValor entry in order. Pressing
 * B returns to the "leitura" scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class UltimasSaidas : MonoBehaviour {

	public UnityEngine.UI.Text[] txtValor;
	public string dispositivo;
	public string tipo;

	void Start () {
		tipo = "2"; //(1-entrada,2-saida)
		dispositivo = GlobalDatabase.Instance.DeviceID;
		StartCoroutine(realtimeServer());
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.B))
	    {
			SceneManager.LoadScene("leitura"); 
	    }
	}
	
	IEnumerator realtimeServer()
    {
    	while (true)
		{
			string url = Configs.Instance.Server.Address + "pesquisaUltimasTransacoes.php?idprod=" + dispositivo + "&tipo=" + tipo;
			WWW www = new WWW(url);
			yield return www;
			if (www.error == null)
			{
				string t = "";
				t = www.text;
				// The texts are left as they are when the first field is "NULL" or the request
				// fails. A failure is logged, and the next request still follows after 15 seconds.
				string[] array1 = t.Split(new char[] { '#' });
				if(array1[0] != "NULL")
				{
					for(int i = 0; i < array1.Length; i++)
					{
						txtValor[i].GetComponent<UnityEngine.UI.Text>().text = array1[i];
						Debug.Log(array1[i]);
					}
				}
			}
			else
			{
				Debug.Log ("WWW Error: "+ www.error);
			}
            yield return new WaitForSeconds(15);
		}
	}
	
}
