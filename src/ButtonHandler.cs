/*
 * Handles menu buttons that start a level or replay a movie. Each PlayLevelN passes its button
 * number to StartGame. StartGame plays the button sound and turns that number into a global level
 * by adding the level counts of earlier chapters. It stores the result in LevelManager.nowLevel
 * and loads the game scene, except that global level 1 loads the movie scene first. The replay
 * methods set the movie type and save the List scroll position before loading the movie scene.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ButtonHandler : MonoBehaviour {

	virtual public void StartGame(int i)
	{
		SoundManager.instance.playButton ();
		// i arrives as the button's index within the current chapter, and chapters 2 and 3 add the
		// level counts of the chapters before them. For example, with level1TotalNum 10, button 3
		// in chapter 2 becomes level 13.
		if (GameVO.currentBigLevel == 2)
			i = i + GameVO.level1TotalNum;
		else if (GameVO.currentBigLevel == 3)
			i = i + GameVO.level1TotalNum + GameVO.level2TotalNum;
		
		LevelManager.nowLevel = i;
	
		// Only global level 1 goes through the movie scene, as a non-replay of movie type 1 with
		// scroll position -1. Every other level loads the game scene directly.
		if (i == 1) {
			PlayMovieSceneInit.isReplay = false;
			PlayMovieSceneInit.playMovieType = 1;
			PlayMovieSceneInit.moverPositionY = -1; 
			SceneManager.instance.StartCoroutine_Auto (SceneManager.instance.loadLevel ("zPlayMovieScene"));
		} else
			SceneManager.instance.StartCoroutine_Auto (SceneManager.instance.loadLevel ("zGameScene"));
	}

	/// <summary>
	/// Replays movie type 2, recording the scroll position of the object named List so the movie
	/// scene receives it.
	/// </summary>
	virtual public void replay1(){
		SoundManager.instance.playButton ();
		PlayMovieSceneInit.isReplay = true;
		PlayMovieSceneInit.playMovieType = 2;
		UIScrollList list = GameObject.Find ("List").GetComponent (typeof(UIScrollList)) as UIScrollList;
		PlayMovieSceneInit.moverPositionY = list.ScrollPosition;
		SceneManager.instance.StartCoroutine_Auto (SceneManager.instance.loadLevel ("zPlayMovieScene"));
	}

	/// <summary>
	/// Same flow as replay1, with movie type 3.
	/// </summary>
	virtual public void replay2(){
		SoundManager.instance.playButton ();
		PlayMovieSceneInit.isReplay = true;
		PlayMovieSceneInit.playMovieType = 3;
		UIScrollList list = GameObject.Find ("List").GetComponent (typeof(UIScrollList)) as UIScrollList;
		PlayMovieSceneInit.moverPositionY = list.ScrollPosition;
		SceneManager.instance.StartCoroutine_Auto (SceneManager.instance.loadLevel ("zPlayMovieScene"));
	}

	/// <summary>
	/// Same flow with movie type 4; the scroll position is also printed to the console.
	/// </summary>
	virtual public void replay3(){
		SoundManager.instance.playButton ();
		PlayMovieSceneInit.isReplay = true;
		PlayMovieSceneInit.playMovieType = 4;
		UIScrollList list = GameObject.Find ("List").GetComponent (typeof(UIScrollList)) as UIScrollList;
		print (list.ScrollPosition);
		PlayMovieSceneInit.moverPositionY = list.ScrollPosition;
		SceneManager.instance.StartCoroutine_Auto (SceneManager.instance.loadLevel ("zPlayMovieScene"));
	}

	/// <summary>
	/// Each PlayLevelN passes a chapter-relative number N, and StartGame adds the chapter offset.
	/// </summary>
	virtual public void PlayLevel1 () {
		StartGame (1);
	}

	virtual public void PlayLevel2 () {
		StartGame (2);
	}

	virtual public void PlayLevel3 () {
		StartGame (3);
	}

	virtual public void PlayLevel4 () {
		StartGame (4);
	}

	virtual public void PlayLevel5 () {
		StartGame (5);
	}

	virtual public void PlayLevel6 () {
		StartGame (6);
	}

	virtual public void PlayLevel7 () {
		StartGame (7);
	}

	virtual public void PlayLevel8 () {
		StartGame (8);
	}

	virtual public void PlayLevel9 () {
		StartGame (9);
	}

	virtual public void PlayLevel10 () {
		StartGame (10);
	}

	virtual public void PlayLevel11 () {
		StartGame (11);
	}

	virtual public void PlayLevel12 () {
		StartGame (12);
	}

	virtual public void PlayLevel13 () {
		StartGame (13);	
	}

	virtual public void PlayLevel14 () {
		
		StartGame (14);
	}

	virtual public void PlayLevel15 () {
		
		StartGame (15);
	}

	virtual public void PlayLevel16 () {
		
		StartGame (16);
	}

	virtual public void PlayLevel17 () {
		
		StartGame (17);
	}

	virtual public void PlayLevel18 () {
		
		StartGame (18);
	}

	virtual public void PlayLevel19 () {
		
		StartGame (19);
	}

	virtual public void PlayLevel20 () {
		
		StartGame (20);
	}

	virtual public void PlayLevel21 () {
		StartGame (21);	
	}

	virtual public void PlayLevel22 () {
		
		StartGame (22);
	}

	virtual public void PlayLevel23 () {
		
		StartGame (23);
	}

	virtual public void PlayLevel24 () {
		
		StartGame (24);
	}

	virtual public void PlayLevel25 () {
		
		StartGame (25);
	}

	virtual public void PlayLevel26 () {
		
		StartGame (26);
	}

	virtual public void PlayLevel27 () {
		
		StartGame (27);
	}

	virtual public void PlayLevel28 () {
		
		StartGame (28);
	}

	virtual public void PlayLevel29 () {
		
		StartGame (29);
	}

	virtual public void PlayLevel30 () {
		
		StartGame (30);
	}

	virtual public void PlayLevel31 () {
		StartGame (31);	
	}

	virtual public void PlayLevel32 () {
		
		StartGame (32);
	}

	virtual public void PlayLevel33 () {
		
		StartGame (33);
	}

	virtual public void PlayLevel34 () {
		
		StartGame (34);
	}

	virtual public void PlayLevel35 () {
		
		StartGame (35);
	}

	virtual public void PlayLevel36 () {
		
		StartGame (36);
	}

	virtual public void PlayLevel37 () {
		
		StartGame (37);
	}

	virtual public void PlayLevel38 () {
		
		StartGame (38);
	}

	virtual public void PlayLevel39 () {
		
		StartGame (39);
	}

	virtual public void PlayLevel40 () {
		
		StartGame (40);
	}

	virtual public void PlayLevel41 () {
		
		StartGame (41);	
	}

	virtual public void PlayLevel42 () {
		
		StartGame (42);
	}

	virtual public void PlayLevel43 () {
		
		StartGame (43);
	}

	virtual public void PlayLevel44 () {
		
		StartGame (44);
	}

	virtual public void PlayLevel45 () {
		
		StartGame (45);
	}

	virtual public void PlayLevel46 () {
		
		StartGame (46);
	}

	virtual public void PlayLevel47 () {
		
		StartGame (47);
	}

	virtual public void PlayLevel48 () {
		
		StartGame (48);
	}

	virtual public void PlayLevel49 () {
		
		StartGame (49);
	}

	virtual public void PlayLevel50 () {
		
		StartGame (50);
	}

        /// <summary>
        /// Empty; nothing in this class calls it.
        /// </summary>
        virtual public void Main () {}
}
