/// <summary>
/// The combo count beside the batter, in three sprite digits (Num1, Num10, Num100).
/// </summary>
public class ComboController : BallCountController
{
    protected override int DigitNum
    {
        get { return 3; }
    }
}
