/// <summary>
/// States of a card cell, as ctlSilver passes them to its Animator: normal, marked, part of a
/// completed line, and the one cell a line still needs (3, which ctlSilver blinks).
/// </summary>
public static class States
{
    public const int NORMAL = 0;
    public const int MARCADO = 1;
    public const int FEITO = 2;
    public const int POS = 3;
}
