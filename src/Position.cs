/// <summary>
/// Holds a grid cell as row i and column j. equl compares both coordinates, clone returns a new
/// copy, and changeRotation swaps them, e.g. (2, 5) becomes (5, 2).
/// </summary>
[System.Serializable]
public class Position : System.Object
{
	public int i;
	public int j;
	public bool isExist;
	public Position (int i, int j) 
	{
		setPosition(i, j);
	}
	public Position () 
	{
	}
	public virtual void setPosition (int i, int j) 
	{
		this.i = i;
		this.j = j;
	}
	public virtual void setPosition (Position p) 
	{
		i = p.i;
		j = p.j;
	}
	public override string ToString () 
	{
		return i + " " + j;
	}
	public virtual bool equl (Position p) 
	{
		bool r = i == p.i;
		if (r) 
		{
			r = j == p.j;
		}
		return r;
	}
	public virtual Position clone () 
	{
		return new Position(i, j);
	}
	public virtual void changeRotation () 
	{
		setPosition(j, i);
	}
}
