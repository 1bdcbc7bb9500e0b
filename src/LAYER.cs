/// <summary>
/// Unity layers: the lobby ground's collider is on Ground, placed units on Unit.
/// </summary>
public enum LAYER
{
    Ground = 8,
    Unit = 9
}
