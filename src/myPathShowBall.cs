/// <summary>The ball of Show Ball.</summary>
public class myPathShowBall : CaminhoBola
{
}
