using UnityEngine;

public class InterfaceController
{
    /// <summary>
    /// First index picks one of two cabinet layouts, second the action. Column 0 and columns 14 to
    /// 29 are never set and stay KeyCode.None.
    /// </summary>
    public KeyCode[,] interf;

    public InterfaceController()
    {
        interf = new KeyCode[2, 30];

        interf[0, 1] = KeyCode.Y; //Coin 1
        interf[0, 2] = KeyCode.J; //Esquerda
        interf[0, 3] = KeyCode.H; //Direita
        interf[0, 4] = KeyCode.M; //Cima
        interf[0, 5] = KeyCode.N; //Baixo
        interf[0, 6] = KeyCode.T; //Test
        interf[0, 7] = KeyCode.V; //Turbo
        interf[0, 8] = KeyCode.F; //Jogar
        interf[0, 9] = KeyCode.G; //Dem
        interf[0, 10] = KeyCode.B; //Exit
        interf[0, 11] = KeyCode.R; //Reset
        interf[0, 12] = KeyCode.Alpha4; //Sair
        interf[0, 13] = KeyCode.P; //Coin2 

        interf[1, 1] = KeyCode.Alpha1; //Coin 1
        interf[1, 2] = KeyCode.Alpha2; //Esquerda
        interf[1, 3] = KeyCode.Alpha3; //Direita
        interf[1, 4] = KeyCode.Alpha4; //Cima
        interf[1, 5] = KeyCode.Alpha5; //Baixo
        // Rows reuse keys for different actions: H is Direita in row 0 but Test here.
        interf[1, 6] = KeyCode.H; //Test
        interf[1, 7] = KeyCode.U; //Turbo
        interf[1, 8] = KeyCode.F; //Jogar
        interf[1, 9] = KeyCode.A; //Dem
        interf[1, 10] = KeyCode.J; //Exit
        interf[1, 11] = KeyCode.R; //Reset
        interf[1, 12] = KeyCode.End; //Sair
        interf[1, 13] = KeyCode.P; //Coin2 
    }
}
