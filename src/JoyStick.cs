/// <summary>
/// A panel type that adds nothing to NewUIBase's Show and Hide.
/// </summary>
public class JoyStick : NewUIBase
{
}
