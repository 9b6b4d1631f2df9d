/// <summary>
/// Holds the current level number in one shared static instance.
/// </summary>
public class PLayerInfo {
	public static PLayerInfo MapPlayer = new PLayerInfo();
	public int Level = 1;
}
