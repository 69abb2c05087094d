/// <summary>
/// One shared instance of T for the whole game.
/// </summary>
public static class Singleton<T> where T : new()
{
    public static readonly T Instance = new T();
}
