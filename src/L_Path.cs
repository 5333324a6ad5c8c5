/// <summary>
/// The path joining two tiles: its start, its turns and its end, 2 to 4 points.
/// </summary>
public class L_Path {
	public int N;
	public Vec2[] PATH;
	public L_Path(params Vec2[] path){
		PATH=path;
		N=path.Length;
	}
}
