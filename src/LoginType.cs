/// <summary>
/// How the player signed in.
/// </summary>
public enum LoginType
{
    Email,
    Facebook,
    Twitter,
    Google
}
