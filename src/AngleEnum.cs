/// <summary>
/// Type of PlayerData's angle field.
/// </summary>
public enum AngleEnum
{
}
