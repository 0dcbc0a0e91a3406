/// <summary>
/// Gender of the player; Male is 0 and Female is 1.
/// </summary>
public enum EnumGender
{
    Male,
    Female
}
