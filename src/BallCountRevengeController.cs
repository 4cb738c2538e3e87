/// <summary>
/// The balls thrown so far in a challenge run, in three sprite digits (Num1, Num10, Num100).
/// </summary>
public class BallCountRevengeController : BallCountController
{
    protected override int DigitNum
    {
        get { return 3; }
    }
}
