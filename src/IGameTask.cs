/// <summary>
/// Work that GameManager runs later, such as the end of a match.
/// </summary>
public interface IGameTask
{
    void Do();
}
