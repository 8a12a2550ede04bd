/*
 * Holds state as static fields that every scene can read and write, plus a serializable inset
 * type. varcolorHot and varcolorTurbo are MonoBehaviours whose members are all static, so every
 * instance shares one set of flags. variaveis is a plain class of static counters, paths and
 * flags, followed by fixed scene numbers that start at -1. UniWebViewEdgeInsets stores four
 * integer sides and compares instances by value.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class varcolorHot : MonoBehaviour
{
    public static bool piscabingo;
    public static bool piscadupla;
    public static bool piscalinha;
    public static bool piscacanto;
    public static bool pausa;
    public static bool pararpiao;
    public static bool parou;
    public static bool piscasuperlinha;
    public static int mult;
}

public class varcolorTurbo : MonoBehaviour
{
    public static bool piscabingo;
    public static bool piscadupla;
    public static bool piscalinha;
    public static bool piscacanto;

}

public class variaveis
{
    public static int credito;
    public static int caldBonus;
    public static int sinucaBonus;
    public static int oncaBonus;
    public static int caldPremio;
    public static int caldCredito;
    public static string path;
    public static string path2;
    public static int curScene;
    public static int mainScene;
    public static bool isAbobora;
    public static bool isOutros;
    public static int Jogo;
    public static int Hallo;

    /// <summary>
    /// These scene numbers are ordinary static fields rather than constants, so any code can
    /// reassign them at run time.
    /// </summary>
    public static int menuScene = -1;
    public static int caldeiraoScene = 1;
    public static int morangoScene = 2;
    public static int dadoScene = 3;
    public static int roletaScene = 4;
    public static int tabelaScene = 5;
    public static int leituraScene = 6;
    public static int entradaScene = 7;
    public static int paramScene = 8;
    public static int saidaScene = 9;
    public static int dobraScene = 10;
    public static int sinucaScene = 11;
    public static int oncaScene = 12;
    public static int raspadinhaScene = 13;
    public static int Era = 1;
}

[System.Serializable]
public class UniWebViewEdgeInsets {
    public int top = 0, left = 0, bottom = 0, right = 0;
    
    /// <summary>
    /// Arguments run top, left, bottom, right, which differs from the left, top, right, bottom
    /// order of WebView.SetMargins.
    /// </summary>
    public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight)
    {
        top = aTop;
        left = aLeft;
        bottom = aBottom;
        right = aRight;
    }
    
    public static bool operator ==(UniWebViewEdgeInsets inset1, UniWebViewEdgeInsets inset2)
    {
        // Both operators compare through object.Equals, so null operands are handled.
        return object.Equals(inset1, inset2);
    }
    
    public static bool operator !=(UniWebViewEdgeInsets inset1, UniWebViewEdgeInsets inset2)
    {
        return !object.Equals(inset1, inset2);
    }
    
    public override int GetHashCode()
    {
        // The hash is the sum of the sides, so (1,2,3,4) and (4,3,2,1) both hash to 10; equal
        // insets still always hash alike, and Equals makes the final decision.
        return (top + left + bottom + right).GetHashCode();
    }
    
    public override bool Equals(object obj)
    {
        // The exact type check means an instance of a derived class never equals a base instance,
        // even with identical sides.
        if (obj == null || GetType() != obj.GetType())
        {
            return false;
        }
        
        UniWebViewEdgeInsets angle = (UniWebViewEdgeInsets)obj;
        
        return top == angle.top && left == angle.left && bottom == angle.bottom && right == angle.right;
    }
}
