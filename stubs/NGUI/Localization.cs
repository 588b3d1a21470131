// Stand-in for NGUI's Localization: holds the chosen language; no dictionary is loaded.
public static class Localization
{
	public static string language { get; set; }
}
