/// <summary>
/// Handler of a GameState event with no value.
/// </summary>
public delegate void action();

/// <summary>
/// Handler of a GameState event with one value, such as the win flag of onGameEnd.
/// </summary>
public delegate void action<T>(T value);
