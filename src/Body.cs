/*
 * Builds a body from a parsed Hashtable holding a type, a two-int position and an actions list;
 * type 6 reads two relative positions from that list instead of building Actions.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Body {

	public int bodyType;
	public Position position;
	public Action[] actions; 
	public Position[] relativaPosition;
	public Body (Hashtable o) {
		int[] position = o["position"] as int[];
		UnityScript.Lang.Array actionList = o["actions"] as UnityScript.Lang.Array;
		bodyType = System.Convert.ToInt32(o["type"]);
		this.position = new Position (position [0], position [1]);
		actions = new Action[actionList.length];
		// For type 6 the actions array still has the list's length, but its slots stay null.
		if (bodyType == 6)
		{
			int[] first = actionList[0] as int[];
			int[] second = actionList[1] as int[];
			relativaPosition = new Position[] {
				new Position(first[0] ,first[1]),
				new Position(second[0] ,second[1])
			};
		}
		else
		{
			for (int i = 0; i < actionList.length; ++i)
			{
				Hashtable hash = actionList[i] as Hashtable;
				Action action = new Action(hash);
				actions[i] = action;
			}
		}
	}

}
