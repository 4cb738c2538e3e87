/// <summary>
/// A buy, level-up or evolve button of the armory (or its disabled twin), showing its price in
/// coins the way the header shows the coin count.
/// </summary>
public class ButtonWeaponController : CoinViewController
{
}
