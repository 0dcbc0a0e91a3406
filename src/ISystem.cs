/// <summary>
/// A service SystemGenerator starts and waits for.
/// </summary>
public interface ISystem
{
    float progress { get; }

    void StartSystem();
}
