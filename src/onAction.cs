/// <summary>
/// Empty two-parameter generic class. The one-parameter onAction&lt;int&gt; used for events is a
/// different type.
/// </summary>
public class onAction<T1, T2>
{
}

/// <summary>
/// Handler of a one-value event, such as ConfigManager's countdown and new-winner events.
/// </summary>
public delegate void onAction<T>(T value);
