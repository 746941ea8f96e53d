/// <summary>
/// ry and rz are maximum HP and MP, and they also seed the current values in Hero2D.
/// </summary>
public class HeroInfo {
	public int A;
	public string rx;
	public int a;
	public float ry;					//hp
	public float rz;					//mp
	public float B;						//初始攻击力，也是当前攻击力基础
	public float b;						//防御
	public int sa;
	public int sb;
	public int C;
	public int c;
	public int D;						//金币
	
	public HeroInfo() {
		
	}
}
