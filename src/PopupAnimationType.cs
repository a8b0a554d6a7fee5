/// <summary>
/// Two popup animation choices: NONE or PIMPOM.
/// </summary>
public enum PopupAnimationType
{
    NONE,
    PIMPOM
}
