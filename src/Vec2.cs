/// <summary>
/// A board cell by row and column; null stands for "no cell".
/// </summary>
public class Vec2 {
	public int R;
	public int C;
	public Vec2(){
	}
	public Vec2(int r,int c){
		R=r;
		C=c;
	}
}
