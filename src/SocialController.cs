/// <summary>
/// Declares only a static instance field of its own type.
/// </summary>
public class SocialController {
	public static SocialController instance;
}
