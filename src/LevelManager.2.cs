public partial class LevelManager : System.Object
{
	public static int totalLevel = 109;
	/// <summary>
	/// Every call builds a new instance, so state set on one result is not seen by the next call.
	/// </summary>
	public static LevelManager getInstance () 
	{
		return new LevelManager();
	}
	public virtual void nextLevel () 
	{
		nowLevel = nowLevel + 1;
	}
	public virtual Level getCurrentLevel () 
	{
		// Entries are coerced to Hashtable when they are not one already, before being wrapped in
		// a Level.
		object level = levels[nowLevel];
		if (!(level is System.Collections.Hashtable)) 
		{
			level = Boo.Lang.Runtime.RuntimeServices.Coerce(level, typeof(System.Collections.Hashtable));
		}
		return new Level((System.Collections.Hashtable)level);
	}
	public virtual void clear () 
	{
	}
}
