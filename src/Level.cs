/*
 * Builds a puzzle level from a parsed Hashtable. It holds a MAXI by MAXJ grid of cell codes, a box
 * start position, camera values, a best step count, a background position and two lists of Body
 * objects split by type. Non-glass bodies are also stamped into the grid as 10 plus their index in
 * the source list. A changeRotation value of 1 transposes the level, 2 mirrors it left to right,
 * and 3 does both, transpose first. Both transforms rewrite the grid and every stored position in
 * place.
 */
using UnityEngine;
using System.Collections;
using System;
using Array = UnityScript.Lang.Array;

	
[Serializable]
public class Level {
	 public int[,] map;
   	 public Position boxStartPosition;
   	 public Array bodyArray;
   	 public float[] cameraStatus;
	 public int bestStep;
	 public Array glassArray;
	 public Vector3 bgPosition;

	 public Level(Hashtable o ){
	 	map = new int[GameControl.MAXI,GameControl.MAXJ];
	 	// Default background position, kept when the data has no bgPosition array.
	 	bgPosition = new Vector3(-12.47f,0,3.31f);
	 	Array bgPositionArray = o["bgPosition"] as Array;
	 	if(bgPositionArray != null){
	 		bgPosition = new Vector3(Convert.ToSingle(bgPositionArray[0]),Convert.ToSingle(bgPositionArray[1]),Convert.ToSingle(bgPositionArray[2]));
	 	}
	 	Array mapArray = o["map"] as Array;
	 	int[] boxStartPositionArray = o["boxStartPosition"] as int[];
	 	Array bodyArrayArray = o["bodyArray"] as Array;
	 	cameraStatus = o["camera"] as float[];
	 	int i = 0;
	 	int j= 0;
	 	// mapArray needs at least MAXI rows, each with at least MAXJ entries.
	 	for(i=0;i<GameControl.MAXI;i++){
	 		for(j=0;j<GameControl.MAXJ;j++){
	 			Array rowArray = mapArray[i] as Array;
	   			map[i,j] = Convert.ToInt32(rowArray[j]);
	 		}
	 	}
	 	bestStep = Convert.ToInt32(o["bestStep"]);
	 	boxStartPosition = new Position(boxStartPositionArray[0],boxStartPositionArray[1]);
	 	bodyArray = new Array();
	 	glassArray = new Array();
	 	for(i=0;i<bodyArrayArray.length;i++){
	 		Hashtable tempBodyHashTable = bodyArrayArray[i] as Hashtable;
	 		Body tempBody = new Body(tempBodyHashTable);

	 		// Type 8 bodies go only to glassArray and are never written into the map.
	 		if(tempBody.bodyType == 8){
	 			//glass
	 			glassArray.Add(tempBody);
	 		}else{
	 			// i counts glass entries too, so for a source list of [glass, box] the box is
	 			// stamped as 11.
	 			bodyArray.Add(tempBody);
		 		//we use: 10 + i to discribe this body in map
		 		map[tempBody.position.i, tempBody.position.j] = 10 + i;
	 		}
	 	}

	 	//if the data has changeRotation
	 	if(o["changeRotation"] != null && Convert.ToInt32(o["changeRotation"]) == 1){
	 			this.changeRotation();
	 	}else if (o["changeRotation"] != null && Convert.ToInt32(o["changeRotation"]) == 2){
	 			this.leftToRight();
	 	}else if (o["changeRotation"] != null && Convert.ToInt32(o["changeRotation"]) == 3){
	 			// Order matters: the transpose runs before the mirror.
	 			this.changeRotation();
	 			this.leftToRight();
	 	}
	 }

	 /// <summary>
	 /// Transposes the level: cell (i,j) moves to (j,i), and each stored position goes through
	 /// Position.changeRotation.
	 /// </summary>
	 void changeRotation(){
	 	int i;
	 	int j;
	 	int[,] newMap = new int[GameControl.MAXI,GameControl.MAXJ];
	 	Body tempBody;
	 	Action tempAction;
	 	for(i=0;i<GameControl.MAXI;i++){
	 		for(j=0;j<GameControl.MAXJ;j++){
	 			newMap[j,i] = map[i,j];
	 		}
	 	}
	 	map = newMap;
	 	boxStartPosition.changeRotation();
	 	for(i=0;i<bodyArray.length;i++){
	 		tempBody = bodyArray[i] as Body;
	 		// Type 6 bodies update only their two relativaPosition entries, not position or
	 		// actions.
	 		if(tempBody.bodyType == 6){
	 			tempBody.relativaPosition[0].changeRotation();
	 			tempBody.relativaPosition[1].changeRotation();
	 		}else{
	 			tempBody.position.changeRotation();
	 			for(j=0; j<tempBody.actions.Length;j++){
	 				tempAction = tempBody.actions[j];
	 				tempAction.relativePosition.changeRotation();
	 			}
	 		}
	 	}
	 	//glass
	 	for(i=0;i<glassArray.length;i++){
	 		tempBody = glassArray[i] as Body;
	 		tempBody.position.changeRotation();
	 		for(j=0;j<tempBody.actions.Length;j++){
	 			tempAction = tempBody.actions[j];
	 			// Glass actions also flip the sign of actionType, so 1 becomes -1 and -1 becomes
	 			// 1.
	 			tempAction.actionType *= -1;
	 			tempAction.relativePosition.changeRotation();
	 		}
	 	}
	 }

	 /// <summary>
	 /// Mirrors columns with j to MAXJ-1-j; with MAXJ of 10, column 0 becomes 9 and column 3
	 /// becomes 6.
	 /// </summary>
	 public virtual void leftToRight(){
	 	int i;
	 	int j;
	 	int[,] newMap = new int[GameControl.MAXI,GameControl.MAXJ];
	 	Body tempBody;
	 	Action tempAction;
	 	for(i=0;i<GameControl.MAXI;i++){
	 		for(j=0;j<GameControl.MAXJ;j++){
	 			newMap[i,GameControl.MAXJ-1-j] = map[i,j];
	 		}
	 	}
	 	map = newMap;
	 	leftToRightPosition(boxStartPosition);
	 	for(i=0;i<bodyArray.length;i++){
	 		tempBody = bodyArray[i] as Body;
	 		if(tempBody.bodyType == 6){
	 			this.leftToRightPosition(tempBody.relativaPosition[0]);
	 			this.leftToRightPosition(tempBody.relativaPosition[1]);
	 		}else{
	 			this.leftToRightPosition(tempBody.position);
	 			for(j=0; j<tempBody.actions.Length;j++){
	 				tempAction = tempBody.actions[j];
	 				this.leftToRightPosition(tempAction.relativePosition);
	 			}
	 		}
	 	}

	 	//glass
	 	for(i=0;i<glassArray.length;i++){
	 		tempBody = glassArray[i] as Body;
	 		this.leftToRightPosition(tempBody.position);
	 		for(j=0;j<tempBody.actions.Length;j++){
	 			tempAction = tempBody.actions[j];
	 			// After mirroring, a glass body shifts one column left for each of its actions of
	 			// type -1.
	 			if(tempAction.actionType == -1){
	 				tempBody.position.j --;
	 			}
	 		}
	 	}
	 }
	 /// <summary>
	 /// Changes the column of the given Position in place, using the same formula as the grid.
	 /// </summary>
	 public virtual void leftToRightPosition(Position p){
	 	p.j = GameControl.MAXJ - 1 - p.j;
	 }
}
