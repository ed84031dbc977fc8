/// <summary>
/// Exposes a read-only flag telling whether an instance is the singleton object.
/// </summary>
interface ISingletonMonoBehaviour
{
    bool isSingletonObject{ get; }
}
