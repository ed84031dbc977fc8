/// <summary>
/// Contract for objects that can be paused and later resumed through two calls.
/// </summary>
public interface IPauseable
{
    void Pause();
    void Resume();
}
