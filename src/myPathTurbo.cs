/// <summary>The ball of Turbo 90.</summary>
public class myPathTurbo : CaminhoBola
{
}
