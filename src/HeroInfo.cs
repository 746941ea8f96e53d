/// <summary>
/// hp and mp are maximum HP and MP, and they also seed the current values in Hero2D.
/// </summary>
public class HeroInfo {
	public int A;
	public string rx;
	public int a;
	public float hp;					//hp
	public float mp;					//mp
	public float exAtk;						//初始攻击力，也是当前攻击力基础
	public float def;						//防御
	public int sa;
	public int sb;
	public int C;
	public int c;
	public int money;						//金币
	
	public HeroInfo() {
		
	}
}
