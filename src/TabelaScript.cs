/*
 * Steps the "state" integer of this object's Animator every three seconds, and after the last
 * state leaves the table through Sai. Sai destroys objects tagged "tabela", sets
 * variaveis.curScene to variaveis.mainScene and calls MainScript.ExitTabela. Any key advances at
 * once and restarts the timer; Y leaves directly and calls ExitTabela a second time.
 */
using UnityEngine;

public class TabelaScript : MonoBehaviour {
    public Animator animator;
    public int ti;
    public bool menuAtivado;
    public MainScript main;

    // Use this for initialization
    void Start () {
        Application.targetFrameRate = 24;

        main = GameObject.Find("Main Camera").GetComponent<MainScript>();
        animator = gameObject.GetComponent<Animator>();
        ti = 0;
        InvokeRepeating("setTab", 3f, 3f);
	}

    void setTab() {
        // With 20 lines, ti goes 0, 1, then exits; otherwise it goes 0, 1, 2, then exits. Each
        // exit resets the state to 0.
        int maxState = (Skin.Manager.Instance.GameLines != 20) ? 2 : 1;

        if (ti < maxState)
        {
            ti++;
        }
        else
        {
             Sai();
            ti = 0;
        }

        animator.SetInteger("state", ti);
    }

    public void Sai()
    {
        GameObject[] go = GameObject.FindGameObjectsWithTag("tabela");
        foreach (GameObject GO in go)
            Destroy(GO);
        variaveis.curScene = variaveis.mainScene;
        main.ExitTabela("tabela");
        if (menuAtivado)
        {
            main.ExitTabela("tabela");
        }

    }

    void menu()
    {
        menuAtivado = true;
        Sai();
    }

    void Update()
    { if(Input.GetKeyDown(KeyCode.Y))
        {
            menu();
        }
        else
                if (Input.anyKeyDown)
        
        {
            setTab();
            CancelInvoke("setTab");
            InvokeRepeating("setTab", 3f, 3f);
        }

    }
}
