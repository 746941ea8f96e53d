/// <summary>
/// Stands for the program's hidden strings, which are not here: each method returns its own name.
/// </summary>
public static class Lan {
	public static string GetXml0005() { return nameof(GetXml0005); }
	public static string GetXml0012() { return nameof(GetXml0012); }
	public static string GetXml0014() { return nameof(GetXml0014); }
	public static string GetXml0019() { return nameof(GetXml0019); }
	public static string GetXml0025() { return nameof(GetXml0025); }
	public static string GetXml0026() { return nameof(GetXml0026); }
	public static string GetXml0028() { return nameof(GetXml0028); }
	public static string GetXml0033() { return nameof(GetXml0033); }
	public static string GetXml0034() { return nameof(GetXml0034); }
	/// <summary>
	/// Scenes.Android uses this value as the name of the static field that holds the activity.
	/// </summary>
	public static string GetXml0039() { return nameof(GetXml0039); }
	public static string GetXml0046() { return nameof(GetXml0046); }
	public static string GetXml0051() { return nameof(GetXml0051); }
	/// <summary>
	/// Scenes.Android registers the Java class whose statics hold the activity under this value.
	/// </summary>
	public static string GetXml0052() { return nameof(GetXml0052); }
	public static string GetXml0058() { return nameof(GetXml0058); }
	public static string GetXml0059() { return nameof(GetXml0059); }
	public static string GetXml0061() { return nameof(GetXml0061); }
	public static string GetXml0063() { return nameof(GetXml0063); }
	public static string GetXml0064() { return nameof(GetXml0064); }
	public static string GetXml0068() { return nameof(GetXml0068); }
	public static string GetXml0071() { return nameof(GetXml0071); }
	public static string GetXml0073() { return nameof(GetXml0073); }
	public static string GetXml0076() { return nameof(GetXml0076); }
	public static string GetXml0077() { return nameof(GetXml0077); }
	public static string GetXml0086() { return nameof(GetXml0086); }
	public static string GetXml0087() { return nameof(GetXml0087); }
	public static string GetXml0097() { return nameof(GetXml0097); }
}
