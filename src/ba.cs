/// <summary>
/// Stands for the program's hidden strings, which are not here: each method returns its own name.
/// </summary>
public static class ba {
	/// <summary>
	/// nameof is resolved when compiling, so each method returns a constant string spelled exactly
	/// as its name, case included: BA() gives "BA" and Ba() gives "Ba", and since these differ
	/// under an ordinal == comparison, no two methods here return the same string.
	/// </summary>
	public static string BA() { return nameof(BA); }
	public static string BB() { return nameof(BB); }
	public static string BC() { return nameof(BC); }
	public static string BD() { return nameof(BD); }
	public static string BE() { return nameof(BE); }
	public static string BF() { return nameof(BF); }
	public static string BG() { return nameof(BG); }
	public static string BH() { return nameof(BH); }
	public static string BI() { return nameof(BI); }
	public static string BJ() { return nameof(BJ); }
	public static string BK() { return nameof(BK); }
	public static string BQ() { return nameof(BQ); }
	public static string Ba() { return nameof(Ba); }
	public static string Bb() { return nameof(Bb); }
	public static string Bc() { return nameof(Bc); }
	public static string Bd() { return nameof(Bd); }
	public static string Be() { return nameof(Be); }
	public static string Bf() { return nameof(Bf); }
	public static string Bg() { return nameof(Bg); }
	public static string Bh() { return nameof(Bh); }
	public static string Bi() { return nameof(Bi); }
	public static string Bj() { return nameof(Bj); }
	public static string Bk() { return nameof(Bk); }
	public static string Bp() { return nameof(Bp); }
	public static string Q() { return nameof(Q); }
	public static string V() { return nameof(V); }
	/// <summary>
	/// XmlManager.Set compares each element's attribute named "aE" with the id written as text, so
	/// SetXml(file, node, 3, attr, value) sets attr only on elements whose aE attribute is exactly
	/// "3"; a value such as "03" or " 3" does not match.
	/// </summary>
	public static string aE() { return nameof(aE); }
	public static string aH() { return nameof(aH); }
	public static string aI() { return nameof(aI); }
	public static string aJ() { return nameof(aJ); }
	public static string aK() { return nameof(aK); }
	public static string aL() { return nameof(aL); }
	public static string aT() { return nameof(aT); }
	public static string aX() { return nameof(aX); }
	public static string ae() { return nameof(ae); }
	public static string ah() { return nameof(ah); }
	public static string ai() { return nameof(ai); }
	public static string aj() { return nameof(aj); }
	public static string ak() { return nameof(ak); }
	public static string at() { return nameof(at); }
	public static string j() { return nameof(j); }
	public static string m() { return nameof(m); }
	public static string q() { return nameof(q); }
	public static string t() { return nameof(t); }
	public static string v() { return nameof(v); }
}
