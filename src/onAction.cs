/// <summary>
/// Empty two-parameter generic class. The one-parameter onAction&lt;int&gt; used for events is a
/// different type.
/// </summary>
public class onAction<T1, T2>
{
}
