using System.Collections;

using UnityEngine;

[System.Serializable]
public class Action
{
	public int actionType; 
	public Position relativePosition;
	public bool canChange;
	public Action (Hashtable o)
	{
		// canChange & relativePosition are required to show object correctly
		object positionValue = o ["position"];
		// Loaded data may give position as another list type, so it is coerced to int[] before
		// indexing.
		if (!(positionValue is int[]))
			positionValue = Boo.Lang.Runtime.RuntimeServices.Coerce (positionValue, typeof(int[]));
		int[] position = (int[])positionValue;
		canChange = Boo.Lang.Runtime.RuntimeServices.UnboxBoolean (o ["canChange"]);
		
		// actionType is required for condition validate & rollback
		actionType = Boo.Lang.Runtime.RuntimeServices.UnboxInt32 (o ["actionType"]);
		
		// Position needs at least two entries: the first is x, the second y.
		relativePosition = new Position (position [0], position [1]);
	}
}
