/// <summary>
/// The game a panel serves; its name is also its folder's name.
/// </summary>
public enum Game
{
    Nothing,
    IFSCL,
    LyokoConquerors
}
