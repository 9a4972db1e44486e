/*
 * Runs one level of a grid puzzle in which a block of two cubes (the coffin) is rolled over a 23
 * by 23 map. Play loads the current level and builds the scene through StartGame, create and
 * createMap, and then createCoffin drops the block in. Each frame, Update turns device tilt into a
 * slow swing of the outer camera and passes key and touch input to TouchControl, which starts the
 * rotate coroutine. rotate moves boxPosition1 and boxPosition2 and animates a 90 degree roll, then
 * either plays a fall and restarts, or rebuilds boxState and lets checkBoxPosition react to the
 * cells the block landed on. The shared isPaused flag is set before any move or effect animates
 * and cleared when input may resume, and restart destroys every spawned object before calling Play
 * again.
 */
using UnityEngine;
using UnityScript.Lang;
using System.Collections;

[System.Serializable]
public class GameControl : MonoBehaviour
{
	/// <summary>
	/// The four values boxState takes: upright on one cell, lying over two cells along j (HOR) or
	/// along i (VER), or split into two separate halves that move one at a time.
	/// </summary>
	public static string STATE_STAND = "STATE_STAND";
	
	public static string STATE_LAY_HOR = "STATE_LAY_HOR";
	
	public static string STATE_LAY_VER = "STATE_LAY_VER";
	
	public static string STATE_SPLIT = "STATE_SPLIT";
	
	/// <summary>
	/// These strings serve as Unity key names for Input.GetKeyDown, as the direction argument of
	/// rotate, and as the values compared with the tutorial's expected step.
	/// </summary>
	public static string UP = "up";
	
	public static string DOWN = "down";
	
	public static string LEFT = "left";
	
	public static string RIGHT = "right";
	
	/// <summary>
	/// World width of one grid cell and the height of one cube; a standing block rests with its
	/// centre at height LENGTH.
	/// </summary>
	public static float LENGTH = 3f;
	
	/// <summary>
	/// World x and z of cell (0,0). getGameObjectReallyPosition moves -LENGTH in x for each j and
	/// +LENGTH in z for each i from here.
	/// </summary>
	public static Vector2 ZERO_POSITION = new Vector2(9, -18);
	
	/// <summary>
	/// Size of every grid array. The bounds-checked getters return 0 for any cell outside 0..22, so
	/// off-grid cells read as empty.
	/// </summary>
	public static int MAXI = 23;
	
	public static int MAXJ = 23;
	
	/// <summary>
	/// Set in Awake so other scripts can reach the running controller without a lookup.
	/// </summary>
	[System.NonSerialized]
	public static GameControl instance;
	
	/// <summary>
	/// Starts true, so input is ignored until createCoffin has landed the block and clears it.
	/// </summary>
	public bool isPaused = true;
	
	/// <summary>
	/// A second gate on input: TouchControl returns while it is true. Nothing in this class writes
	/// it.
	/// </summary>
	public bool isPop;
	// prefabs
	public GameObject pillarPrefab;
	
	public GameObject pillarFallPrefab;
	
	public GameObject pillarJumpPrefab;
	
	public GameObject pillarFlashMovePrefab;
	
	public GameObject coffinPrefab;
	
	public GameObject coffinFlashMove1Prefab;
	
	public GameObject coffinFlashMove2Prefab;
	
	public GameObject coffinFlashMoveHolePrefab;
	
	public GameObject colliderPrefab;
	
	public GameObject bodyRoundPrefab;
	
	public GameObject bodyCornerPrefab;
	
	public GameObject[] brittlePrefabs;
	
	public GameObject brittlePrefabAnimation;
	
	public GameObject brittleSand;
	
	public GameObject moveSand;
	
	public GameObject bodySplitPrefab;
	
	public GameObject coffinSplitPrefab;
	
	public GameObject bridgePrefab;
	
	public GameObject pillarColliderPrefab;
	
	public GameObject passPrefab;
	
	public GameObject teachCoffinPrefab;
	
	public GameObject coffinAnimationPrefab;
	
	public GameObject glassVPrefab;
	
	public GameObject glassHPrefab;
	// textures
	public Texture2D coffinSplitTextureSelected;
	
	public Texture2D coffinSplitTextureUnselected;
	// game objects
	public GameObject outCamera;
	
	public GameObject mainCamera;
	
	public GameObject bg;
	
	public GameObject levelTxt;
	
	public GameObject stepTxt;
	
	public GameObject winStepTxt;
	
	/// <summary>
	/// The whole block. It is hidden rather than destroyed while split, during a teleport and
	/// during the idle animation, and it is shown again when the halves rejoin.
	/// </summary>
	private GameObject coffin;
	
	private GameObject teachCoffin;
	
	private GameObject coffinAnimation;
	
	/// <summary>
	/// The two halves made by coffinSplit. At split time they match boxPosition1 and boxPosition2
	/// in order.
	/// </summary>
	private GameObject splitCoffin1;
	
	private GameObject splitCoffin2;
	
	/// <summary>
	/// The object that rotate rolls: the whole block, or in split state the half picked by
	/// chooseSplitCoffin.
	/// </summary>
	private GameObject selectedCoffin;
	
	private string boxState;
	
	private Level _currentLevel;
	
	/// <summary>
	/// Cell codes read by this class: 0 empty, 2 calls win, 3 brittle, 4 raised bridge, 5 lowered
	/// bridge, 6 falling pillar, 7 jump pillar, and 10 or more an index into bodyArray plus 10.
	/// showRoad and fallPillar rewrite cells during play.
	/// </summary>
	private int[,] map;
	
	private Body[] bodyArray;
	
	/// <summary>
	/// Glass walls per cell. 1 blocks the edge between i and i+1, 2 blocks the edge between j and
	/// j+1, and 3 blocks both, as isHaveGlass and isGlassLose read it.
	/// </summary>
	private int[,] glassMap;
	
	/// <summary>
	/// objectMap holds bridges, goal markers, bodies and breaking tiles. mapMap holds the pillars
	/// under the block, and a fall gets one pillar collider for each filled mapMap entry.
	/// </summary>
	private GameObject[,] objectMap;
	
	private GameObject[,] mapMap;
	
	private GameObject[,] glassObjectMap_V;
	
	private GameObject[,] glassObjectMap_H;
	
	/// <summary>
	/// Cells the block covers. boxPosition2.isExist is false while standing. When lying, every
	/// rotate case and the union swap keep boxPosition1 at the smaller i or j.
	/// </summary>
	private Position boxPosition1 = new Position();
	
	private Position boxPosition2 = new Position();
	
	/// <summary>
	/// 1 or 2 names the selected half in split state. It is 0 otherwise, so the first
	/// chooseSplitCoffin call always counts as a change.
	/// </summary>
	private int nowSelectBoxIndex;
	
	/// <summary>
	/// Finger whose swipe is being tracked. It is reset to -1 once a swipe fires, so one drag gives
	/// one move until a new touch begins.
	/// </summary>
	private int nowTouchID = -1;
	
	/// <summary>
	/// Screen position in pixels where the tracked swipe started. It is moved to the current point
	/// each time a swipe fires.
	/// </summary>
	private float sx;
	
	private float sy;
	
	/// <summary>
	/// Minimum drag distance in pixels before a swipe counts as a move.
	/// </summary>
	private int leng = 80;
	
	/// <summary>
	/// Amount the per-frame roll step grows each frame, so the roll speeds up until it reaches 90
	/// degrees.
	/// </summary>
	private float rotateAngle = 1.5f;
	
	/// <summary>
	/// Moves made since Play. Moves ended by a fall count too, because rotate adds the step before
	/// it checks the landing cells.
	/// </summary>
	private int nowStep;
	
	private bool isTeach;
	
	private TeachManager teachManager;
	
	/// <summary>
	/// Direction the level-1 tutorial expects next. rotate refuses any other direction.
	/// </summary>
	private string teachNowStep;
	
	/// <summary>
	/// Height of a lowered bridge. Bridge y-scale is interpolated from 1 at height 0 down to 0.7 at
	/// this height.
	/// </summary>
	private int bridgeY = -10;
	
	/// <summary>
	/// Level-2 tutorial stage: -1 off, 0 waiting for the block to land, 1 ghost shown at (11,4), 2
	/// ghost moved to (9,11), 3 finished.
	/// </summary>
	private int level2TeachStep;
	
	/// <summary>
	/// Counted up by restart and reset by win. At 4 or more, createCoffin calls
	/// GameVO.ShowHaveToShare unless GameVO.isShared is set.
	/// </summary>
	private int loseCount;
	
	/// <summary>
	/// Base camera angles that the tilt offset is added to. SetCameraStatus replaces them with the
	/// level's values.
	/// </summary>
	private float outCameraInitRotationX = 53;
	
	private float outCameraInitRotationY = 197;
	
	/// <summary>
	/// Realtime at which the 5 second idle-animation countdown started. -1 turns the countdown off.
	/// </summary>
	private float prevCoffinAnimationTime;
	
	private float firstClickTime;
	
	private int touchClickCount;
	
	/// <summary>
	/// Multiplies leng for the swipe threshold. It is 1 when a touch begins and 2 after a swipe has
	/// fired.
	/// </summary>
	private float doubleMoveFlag = 1;
	
	/// <summary>
	/// Set by updateBoxStateByPosition when the halves rejoin, so rotate skips the cell effects for
	/// that move.
	/// </summary>
	private bool isUnion;
	
	/// <summary>
	/// True while showCoffinAnimation has the block hidden behind its animated copy.
	/// enShowCoffinAnimation clears it to cancel the animation.
	/// </summary>
	private bool isShowCoffinAnimation;
	
	public void  Awake()
	{
		instance = this;
	}
	
	/// <summary>
	/// Entry point for a level, and also called by restart after clearScreen. Tutorial state must
	/// be set before StartGame, because createCoffin reads isTeach and level2TeachStep while
	/// building the block.
	/// </summary>
	public void  Play()
	{
		SoundManager.instance.playSound(SoundManager.BG);
		_currentLevel = LevelManager.getInstance().getCurrentLevel();
		if (LevelManager.nowLevel == 1)
		{
			isTeach = true;
			// Level 1 gets a TeachManager component. clearScreen removes it again, so each Play
			// adds a fresh one.
			teachManager = (TeachManager) gameObject.AddComponent("TeachManager");
			level2TeachStep = - 1;
		}
		else
		{
			teachManager = null;
			isTeach = false;
			if (LevelManager.nowLevel == 2)
				level2TeachStep = 0;
			else
				level2TeachStep = - 1;
		}
		nowSelectBoxIndex = 0;
		nowStep = 0;
		StartGame(_currentLevel);
		GameSceneInit.instance.setLevelTxt(LevelManager.nowLevel);
		GameSceneInit.instance.setStepTxt(nowStep);
		GameSceneInit.instance.setWinStepTxt(0);
		// The first expected direction is fetched only after the scene exists. Until then rotate
		// would compare against a stale or null step.
		if (isTeach)
			nextTeach();
	}
	
	private void  nextTeach()
	{
		teachNowStep = teachManager.getNextStep();
	}
	
	/// <summary>
	/// Loads the level's grid and bodies and sets a single start cell. With boxPosition2 absent,
	/// updateBoxStateByPosition yields STATE_STAND before anything is built.
	/// </summary>
	private void  StartGame(Level level)
	{
		map = level.map;
		// Turns the UnityScript Array into a Body[] so that a cell value v can index the body at v
		// - 10.
		bodyArray = (Body[]) level.bodyArray.ToBuiltin(typeof(Body));
		boxPosition1.setPosition(level.boxStartPosition);
		boxPosition1.isExist = true;
		boxPosition2.isExist = false;
		updateBoxStateByPosition();
		create();
	}
	
	/// <summary>
	/// cameraStatus layout as read here: 0 to 2 outer camera position, 3 and 4 base rotation x and
	/// y, 6 main camera local z. Index 5 is not read.
	/// </summary>
	private void  SetCameraStatus()
	{
		float[] status = _currentLevel.cameraStatus;
		outCamera.transform.localPosition = new Vector3(status[0], status[1], status[2]);
		mainCamera.transform.localPosition = new Vector3(0, 0, status[6]);
		outCameraInitRotationX = status[3];
		outCameraInitRotationY = status[4];
	}
	
	/// <summary>
	/// The fade and the block drop run as parallel coroutines. The map is built synchronously first
	/// so that the dropping block has pillars under it.
	/// </summary>
	private void  create()
	{
		SetCameraStatus();
		createMap();
		StartCoroutine(showFadeOut());
		StartCoroutine(createCoffin());
		bg.transform.localPosition = _currentLevel.bgPosition;
	}
	
	/// <summary>
	/// Allocates the grids and spawns one scene object per cell. Bridges go into objectMap and
	/// supporting pillars into mapMap, because falls and clearScreen treat the two grids
	/// differently.
	/// </summary>
	private void  createMap()
	{
		Vector2 imgPosition = new Vector2();
		GameObject img = null;
		objectMap = new GameObject[MAXI, MAXJ];
		mapMap = new GameObject[MAXI, MAXJ];
		glassObjectMap_V = new GameObject[MAXI, MAXJ];
		glassObjectMap_H = new GameObject[MAXI, MAXJ];
		glassMap = new int[MAXI, MAXJ];
		for (int i = 0; i < MAXI; i++)
			for (int j = 0; j < MAXJ; j++)
			{
				objectMap[i, j] = null;
				mapMap[i, j] = null;
				glassObjectMap_V[i, j] = null;
				glassObjectMap_H[i, j] = null;
				glassMap[i, j] = 0;
				int temp = map[i, j];
				switch (temp)
				{
					// These codes get their special prefabs below instead of the default branch.
					// Codes 1, 4, 5 and every body code of 10 or more go through default.
					case 0: 
					case 2: 
					case 3: 
					case 6: 
					case 7: 
						break;
					default:
						imgPosition = getGameObjectReallyPosition(i, j);
						if (temp == 4)
						{
							img = (GameObject) Instantiate(bridgePrefab, new Vector3(imgPosition.x, 0, imgPosition.y), Quaternion.identity);
							objectMap[i, j] = img;
						}
						else if (temp == 5)
						{
							img = (GameObject) Instantiate(bridgePrefab, new Vector3(imgPosition.x, bridgeY, imgPosition.y), Quaternion.identity);
							// For a bridge at y = bridgeY this gives (1 - 1) * 0.3 + 0.7 = 0.7, so
							// lowered bridges start at 70 percent height. showRoad uses the same
							// formula while moving them.
							var tempScale = (1 - (img.transform.position.y / bridgeY)) * 0.3f + 0.7f;
							var scaleV3 = img.transform.localScale;
							scaleV3.y = tempScale;
							img.transform.localScale = scaleV3;
							objectMap[i, j] = img;
						}
						else
						{
							// Any code not handled above gets a plain pillar, including body
							// cells, so bodies sit on a pillar.
							img = (GameObject) Instantiate(pillarPrefab, new Vector3(imgPosition.x, 0, imgPosition.y), Quaternion.identity);
							img.transform.parent = gameObject.transform;
							mapMap[i, j] = img;
						}
						break;
				}
				
				if (temp == 2)
				{
					imgPosition = getGameObjectReallyPosition(i, j);
					img = (GameObject) Instantiate(passPrefab, new Vector3(imgPosition.x, 0, imgPosition.y), Quaternion.identity);
					objectMap[i, j] = img;
					img = (GameObject) Instantiate(pillarPrefab, new Vector3(imgPosition.x, 0, imgPosition.y), Quaternion.identity);
					img.transform.parent = gameObject.transform;
					mapMap[i, j] = img;
				}
				else if (temp == 3)
				{
					imgPosition = getGameObjectReallyPosition(i, j);
					// Random.Range with int bounds excludes the maximum, so one of the first four
					// brittle prefabs is picked.
					GameObject p = brittlePrefabs[UnityEngine.Random.Range(0, 4)];
					img = (GameObject) Instantiate(p, new Vector3(imgPosition.x, 0, imgPosition.y), Quaternion.identity);
					mapMap[i, j] = img;
				}
				else if (temp == 6)
				{
					imgPosition = getGameObjectReallyPosition(i, j);
					img = (GameObject) Instantiate(pillarFallPrefab, new Vector3(imgPosition.x, 0, imgPosition.y), Quaternion.identity);
					mapMap[i, j] = img;
				}
				else if (temp == 7)
				{
					imgPosition = getGameObjectReallyPosition(i, j);
					img = (GameObject) Instantiate(pillarJumpPrefab, new Vector3(imgPosition.x, 0, imgPosition.y), Quaternion.identity);
					mapMap[i, j] = img;
				}
				
				// Body cells already got a pillar in the default branch. Types 4 to 6 add a marker
				// in objectMap, and type 7 replaces that pillar in mapMap.
				if (temp >= 10)
				{
					Body body = bodyArray[temp - 10];
					int type = body.bodyType;
					if (type == 4)
					{
						imgPosition = getGameObjectReallyPosition(i, j);
						img = (GameObject) Instantiate(bodyRoundPrefab, new Vector3(imgPosition.x, 0, imgPosition.y), Quaternion.identity);
						objectMap[i, j] = img;
					}
					else if (type == 5)
					{
						imgPosition = getGameObjectReallyPosition(i, j);
						img = (GameObject) Instantiate(bodyCornerPrefab, new Vector3(imgPosition.x, 0, imgPosition.y), Quaternion.identity);
						objectMap[i, j] = img;
					}
					else if (type == 6)
					{
						imgPosition = getGameObjectReallyPosition(i, j);
						img = (GameObject) Instantiate(bodySplitPrefab, new Vector3(imgPosition.x, 0, imgPosition.y), Quaternion.identity);
						objectMap[i, j] = img;
					}
					else if (type == 7)
					{
						imgPosition = getGameObjectReallyPosition(i, j);
						img = (GameObject) Instantiate(pillarFlashMovePrefab, new Vector3(imgPosition.x, 0, imgPosition.y), Quaternion.identity);
						UnityEngine.Object.Destroy(mapMap[i, j]);
						mapMap[i, j] = img;
					}
				}
			}
		// Glass comes from a separate list of bodies whose first action type picks the wall: 1
		// marks a horizontal wall, anything else a vertical one. A vertical entry on a cell
		// already at 1 becomes 3.
		for (int i = 0; i < _currentLevel.glassArray.length; i++)
		{
			Body body = (Body) _currentLevel.glassArray[i];
			if (body.actions[0].actionType == 1)
			{
				imgPosition = getGameObjectReallyPosition(body.position);
				img = (GameObject) Instantiate(glassHPrefab, new Vector3(imgPosition.x, 0, imgPosition.y), Quaternion.identity);
				glassObjectMap_H[body.position.i, body.position.j] = img;
				glassMap[body.position.i, body.position.j] = 1;
			}
			else
			{
				imgPosition = getGameObjectReallyPosition(body.position);
				img = (GameObject) Instantiate(glassVPrefab, new Vector3(imgPosition.x, 0, imgPosition.y), Quaternion.identity);
				glassObjectMap_V[body.position.i, body.position.j] = img;
				if (glassMap[body.position.i, body.position.j] == 1)
					glassMap[body.position.i, body.position.j] = 3;
				else
					glassMap[body.position.i, body.position.j] = 2;
			}
		}
	}
	
	/// <summary>
	/// Drops the block in and wobbles it, holding isPaused until the drop is done. In level 1, an
	/// upright ghost block is placed on the start cell first and handed to the TeachManager.
	/// </summary>
	private IEnumerator createCoffin()
	{
		var reallyPosition = getGameObjectReallyPosition(boxPosition1);
		if (isTeach)
		{
			// The union code shows that identity rotation lies along the j axis (world x), so
			// setting z to 90 stands the block upright.
			teachCoffin = (GameObject) Instantiate(teachCoffinPrefab, new Vector3(reallyPosition.x - LENGTH/2, LENGTH, reallyPosition.y + LENGTH/2), Quaternion.identity);
			Quaternion tempQ = teachCoffin.transform.rotation;
			Vector3 tempEu = tempQ.eulerAngles;
			tempEu.z = 90;
			tempQ.eulerAngles = tempEu;
			teachCoffin.transform.rotation = tempQ;
			teachManager.coffin = teachCoffin;
		}
		isPaused = true;
		// Starts 30 units above resting height and falls 2 per frame. From y 33 it passes below 3
		// on the 16th frame and is clamped to 3.
		coffin = (GameObject) Instantiate(coffinPrefab, new Vector3(reallyPosition.x - LENGTH/2, LENGTH+30, reallyPosition.y + LENGTH/2), Quaternion.identity);
		Quaternion tempQ2 = coffin.transform.rotation;
		Vector3 tempEu2 = tempQ2.eulerAngles;
		tempEu2.z = 90;
		tempQ2.eulerAngles = tempEu2;	
		coffin.transform.rotation = tempQ2;
		prevCoffinAnimationTime = - 1f;
		isShowCoffinAnimation = false;
		GameSceneInit.instance.initCoffinRotation();
        // Pivot lines at the block's left and right bottom edges, used by the wobble below.
        float pointXL = coffin.transform.position.x - LENGTH / 2;
        float pointXR = coffin.transform.position.x + LENGTH / 2;
		float pointZ = coffin.transform.position.z;
		// Landing wobble: one entry is applied per frame, in degrees. wobbleIndex never goes below
		// 0, so from the second entry on every rotation pivots on the right edge.
		float[] wobble = new float[] {- 0.5f, - 1, - 1.5f, - 2, - 2.5f, 0.5f, 1, 1.5f, 2, 2.5f, 3, 3.5f, - 2, - 3, - 1.5f, - 1, - 2, 1, 2, 1, - 2};
		int wobbleIndex = 0;
		while (true)
		{
			var tempV3 = coffin.transform.position;
			tempV3.y = coffin.transform.position.y - 2;
			coffin.transform.position = tempV3;
			if (coffin.transform.position.y < LENGTH)
			{
				var tempV32 = coffin.transform.position;
				tempV32.y = LENGTH;
				coffin.transform.position = tempV32;
				break;
			}
			yield return null;
		}
		Instantiate(moveSand, new Vector3(reallyPosition.x, 0, reallyPosition.y), Quaternion.identity);
        SoundManager.instance.playSound(SoundManager.COFFINSHAKE);
		while (true)
		{
			float temp = wobble[wobbleIndex];
			if (wobbleIndex < 0 || (wobbleIndex == 0 && temp < 0))
				coffin.transform.RotateAround(new Vector3(pointXL, 0, pointZ), Vector3.back, temp);
			else if (wobbleIndex > 0 || (wobbleIndex == 0 && temp > 0))
				coffin.transform.RotateAround(new Vector3(pointXR, 0, pointZ), Vector3.forward, temp);
			
			wobbleIndex++;
			if (wobbleIndex >= wobble.Length)
			{
				break;
			}
			yield return null;
		}
		isPaused = false;
		selectedCoffin = coffin;
		coffin.name = "coffin";
		// Level 2 shows a ghost at cell (11,4) once the block has landed, and showRoad advances
		// the stage from there.
		if (level2TeachStep == 0)
		{
			reallyPosition = getGameObjectReallyPosition(11, 4);
			teachCoffin = (GameObject) Instantiate(teachCoffinPrefab, new Vector3(reallyPosition.x - LENGTH, LENGTH / 2, reallyPosition.y - LENGTH / 2), Quaternion.identity);
			level2TeachStep = 1;
		}
		if (loseCount >= 4 && !GameVO.isShared)
			GameVO.ShowHaveToShare();
	}
	
	/// <summary>
	/// Tilt: the angle of gravity in the device's x-z plane is wrapped to 0..360 and clamped to
	/// 180..270. It adds (angle - 225) * 0.1 degrees to camera x, so 250 gives +2.5. Acceleration y
	/// adds up to about 13 degrees to camera y.
	/// </summary>
	public void  Update()
	{
		float x = Input.acceleration.x;
		float y = Input.acceleration.y;
		float z = Input.acceleration.z;
        double jiajiao = Mathf.Atan2(z, x) * 180 / Mathf.PI;
        if(jiajiao < 0) jiajiao += 360;
        if(jiajiao <= 180) jiajiao = 180;
        else if(jiajiao >= 270) jiajiao = 270;
		TweenCameraRotation(new Vector3(outCameraInitRotationX + (float) ((jiajiao-225) * 0.1), outCameraInitRotationY + (y * 13), 0));
		TouchControl();
		// Plays the idle animation 5 seconds after the timer started. It is never played in split
		// state, because only the whole block has the animation.
		if (prevCoffinAnimationTime > 0 && Time.realtimeSinceStartup - prevCoffinAnimationTime > 5 && boxState != STATE_SPLIT)
			StartCoroutine(showCoffinAnimation());
	}
	
	/// <summary>
	/// Moves each Euler angle of the outer camera 10 percent of the way toward the target per
	/// frame, an exponential ease. Each axis is read back after the previous axis was written.
	/// </summary>
	public void  TweenCameraRotation(Vector3 to)
	{
		float a = 0.1f;
		float temp;
		var tempQ = outCamera.transform.rotation;
		var tempEu = tempQ.eulerAngles;
		temp = to.x * a + outCamera.transform.rotation.eulerAngles.x * (1 - a);
		tempEu.x = temp;
		tempQ.eulerAngles = tempEu;
		outCamera.transform.rotation = tempQ;
		temp = to.y * a + outCamera.transform.rotation.eulerAngles.y * (1 - a);
		tempQ = outCamera.transform.rotation;
		tempEu = tempQ.eulerAngles;
		tempEu.y = temp;
		tempQ.eulerAngles = tempEu;
		outCamera.transform.rotation = tempQ;
		temp = to.z * a + outCamera.transform.rotation.eulerAngles.z * (1 - a);
		tempQ = outCamera.transform.rotation;
		tempEu = tempQ.eulerAngles;
		tempEu.z = temp;
		tempQ.eulerAngles = tempEu;
		outCamera.transform.rotation = tempQ;
	}
	
	/// <summary>
	/// Turns keys and touches into moves while input is open. Every move path sets isPaused before
	/// starting rotate, so a second key or swipe in the same burst is ignored until the move
	/// finishes.
	/// </summary>
	public void  TouchControl()
	{
		float dis;
		if (isPaused || isPop)
			return;
		if (Input.GetKeyDown(UP))
		{
			isPaused = true;
			StartCoroutine(rotate(UP));
		}
		else if (Input.GetKeyDown(DOWN))
		{
			isPaused = true;
			StartCoroutine(rotate(DOWN));
		}
		else if (Input.GetKeyDown(LEFT))
		{
			isPaused = true;
			StartCoroutine(rotate(LEFT));
		}
		else if (Input.GetKeyDown(RIGHT))
		{
			isPaused = true;
			StartCoroutine(rotate(RIGHT));
		}
		// A and S choose the first or second half, but only in split state.
		if (Input.GetKeyDown(KeyCode.A) && boxState == STATE_SPLIT)
			chooseSplitCoffin(1);
		else if (Input.GetKeyDown(KeyCode.S) && boxState == STATE_SPLIT)
			chooseSplitCoffin(2);
		foreach (Touch touch in Input.touches)
		{
			// A new touch becomes the tracked swipe and ends handling for this frame, so other
			// touches in the same frame are not looked at.
			if (touch.phase == TouchPhase.Began)
			{
				nowTouchID = touch.fingerId;
				sx = touch.position.x;
				sy = touch.position.y;
				doubleMoveFlag = 1;
				break;
			}
			else if (boxState == STATE_SPLIT)
			{
				// In split state, any touch that is not beginning is raycast into the scene, and
				// hitting a half selects it.
				Ray r = Camera.main.ScreenPointToRay(new Vector3(touch.position.x, touch.position.y, 0));
				RaycastHit hit = new RaycastHit();
				if (Physics.Raycast(r, out hit))
				{
					GameObject tempGO = hit.collider.gameObject;
					if (tempGO == splitCoffin1)
						chooseSplitCoffin(1);
					else if (tempGO == splitCoffin2)
						chooseSplitCoffin(2);
				}
			}
			if (touch.fingerId == nowTouchID && touch.phase == TouchPhase.Stationary)
			{
				dis = Vector2.Distance(touch.position, new Vector2(sx, sy));
				if (dis < leng)
				{
					touchClickCount++;
					if (touchClickCount == 2)
					{
                        if (Time.time - firstClickTime <= 1)
                        {
                            touchClickCount = 0;
                        }
                        else
                        {
                            firstClickTime = Time.time;
                            touchClickCount = 1;
                        }
					}
					else if (touchClickCount == 1)
						firstClickTime = Time.time;
				}
			}
			// Once the drag from the origin reaches the threshold, its angle picks the direction
			// and the origin moves to the current point.
			if (touch.fingerId == nowTouchID && touch.phase == TouchPhase.Moved)
			{
				dis = Vector2.Distance(touch.position, new Vector2(sx, sy));
				if (dis >= leng * doubleMoveFlag)
				{
					float angle = Mathf.Atan2(touch.position.y - sy, touch.position.x - sx) * 180 / Mathf.PI;
					sx = touch.position.x;
					sy = touch.position.y;
					isPaused = true;
					// Sectors are turned 20 degrees counterclockwise: -25 to 65 goes right, 65 to
					// 155 goes up, -115 to -25 goes down, and anything else goes left. A straight
					// upward swipe at 90 degrees moves up.
					int f = 20;
					if (angle >= - 45 + f && angle < 45 + f)
						StartCoroutine(rotate(RIGHT));
					else if (angle >= 45 + f && angle <= 135 + f)
						StartCoroutine(rotate(UP));
					else if (angle < - 45 + f && angle > - 135 + f)
						StartCoroutine(rotate(DOWN));
					else if (angle >= - 135 + f || angle <= - 135 + f)
						StartCoroutine(rotate(LEFT));
					nowTouchID = - 1;
					doubleMoveFlag = 2;
				}
			}
		}
	}
	
	/// <summary>
	/// Derives boxState from the two cells. No second cell means STAND, neighbours in j mean
	/// LAY_HOR, neighbours in i mean LAY_VER, and anything else means SPLIT. Returns true only when
	/// split halves have just become neighbours and were merged back into the whole block.
	/// </summary>
	private bool updateBoxStateByPosition()
	{
		bool isChangeStatus = false;
		Vector3 position_1 = default(Vector3);
		Vector3 position_2 = default(Vector3);
		Position temp = null;
		if (!boxPosition2.isExist)
			boxState = STATE_STAND;
		else
		{
			int i = (int) Mathf.Abs(boxPosition1.i - boxPosition2.i);
			int j = (int) Mathf.Abs(boxPosition1.j - boxPosition2.j);
			// Example: halves at (5,7) and (5,6) give i 0 and j 1, so LAY_HOR, and the swap below
			// puts (5,6) into boxPosition1.
			if (i == 0 && j == 1)
			{
				if (boxState == STATE_SPLIT)
				{
					position_1 = splitCoffin1.transform.position;
					position_2 = splitCoffin2.transform.position;
					coffin.SetActiveRecursively(true);
					// The whole block reappears midway between the two halves, which is the centre
					// of the two cells it now covers.
					coffin.transform.position = new Vector3((position_1.x + position_2.x) / 2, (position_1.y + position_2.y) / 2, (position_1.z + position_2.z) / 2);
					coffin.transform.rotation = Quaternion.identity;
					Destroy(splitCoffin1);
					Destroy(splitCoffin2);
					selectedCoffin = coffin;
                    SoundManager.instance.playSound(SoundManager.UNION);
					isUnion = true;
					if (boxPosition1.j > boxPosition2.j)
					{
						temp = boxPosition2;
						boxPosition2 = boxPosition1;
						boxPosition1 = temp;
					}
					isChangeStatus = true;
					GameSceneInit.instance.initCoffinLay_HOR();
				}
				boxState = STATE_LAY_HOR;
				nowSelectBoxIndex = 0;
			}
			else if (i == 1 && j == 0)
			{
				if (boxState == STATE_SPLIT)
				{
					position_1 = splitCoffin1.transform.position;
					position_2 = splitCoffin2.transform.position;
					coffin.SetActiveRecursively(true);
					coffin.transform.position = new Vector3((position_1.x + position_2.x) / 2, (position_1.y + position_2.y) / 2, (position_1.z + position_2.z) / 2);
					coffin.transform.rotation = Quaternion.identity;
					// Turning 90 degrees about y makes the block lie along i (world z) instead of
					// j.
					coffin.transform.Rotate(0, 90, 0);
					Destroy(splitCoffin1);
					Destroy(splitCoffin2);
					selectedCoffin = coffin;
                    SoundManager.instance.playSound(SoundManager.UNION);
					isUnion = true;
					if (boxPosition1.i > boxPosition2.i)
					{
						temp = boxPosition2;
						boxPosition2 = boxPosition1;
						boxPosition1 = temp;
					}
					isChangeStatus = true;
					GameSceneInit.instance.initCoffinLay_VER();
				}
				boxState = STATE_LAY_VER;
				nowSelectBoxIndex = 0;
			}
			else
				boxState = STATE_SPLIT;
		}
		// TeachManager keeps its own copy of the state, so it is refreshed after every change.
		if (isTeach)
			teachManager.boxState = boxState;
		return isChangeStatus;
	}
	
	/// <summary>
	/// Performs one move: updates the cells for the current state and direction, decides whether
	/// the move loses, rolls selectedCoffin 90 degrees about a bottom edge, then runs the fall or
	/// the landing effects. Callers set isPaused before starting it, and every path here either
	/// clears it or hands it on to restart or another effect.
	/// </summary>
	private IEnumerator rotate(string forward)
	{
		Position boxPosition = null;
		// A wrong direction in the tutorial or a glass wall cancels the move with no step counted.
		// isPaused is reopened because the caller closed it.
		if (isTeach && teachNowStep != forward)
		{
			isPaused = false;
			yield break;
		}
		if (isHaveGlass(forward))
		{
			isPaused = false;
			yield break;
		}
		enShowCoffinAnimation();
		GameSceneInit.instance.setStepTxt(nowStep += 1);
		SoundManager.instance.playSound(SoundManager.MOVE);
		float pointX = 0;
		float pointZ = 0;
		Vector3 axis = default(Vector3);
		Vector3 coffinTransformPosition = selectedCoffin.transform.position;
		bool isGameLose = false;
		int constForceBig = 80;
		int constForceSmall = 5;
		Vector3 loseForce = default(Vector3);
		bool v1;
		bool v2;
		// Collected before the cells change, so it holds the falling-pillar cells the block is
		// about to leave.
		Array fallPillars = isFallPillar();
		int cposition = 0;
		// A split half moves one cell. Its pivot is the bottom edge on the side it moves toward,
		// half a cell from its centre.
		if (boxState == STATE_SPLIT)
		{
			boxPosition = null;
			cposition = 0;
			if (nowSelectBoxIndex == 1)
				boxPosition = boxPosition1;
			else
				boxPosition = boxPosition2;
			if (forward == UP)
			{
				boxPosition.i--;
				isGameLose = isLose();
				axis = Vector3.left;
				pointX = coffinTransformPosition.x;
				pointZ = coffinTransformPosition.z - LENGTH / 2;
				if (isGameLose)
					loseForce = new Vector3(- constForceBig, 0, 0);
			}
			else if (forward == DOWN)
			{
				boxPosition.i++;
				isGameLose = isLose();
				axis = Vector3.right;
				pointX = coffinTransformPosition.x;
				pointZ = coffinTransformPosition.z + LENGTH / 2;
				if (isGameLose)
					loseForce = new Vector3(constForceBig, 0, 0);
			}
			else if (forward == LEFT)
			{
				boxPosition.j--;
				isGameLose = isLose();
				axis = Vector3.back;
				pointX = coffinTransformPosition.x + LENGTH / 2;
				pointZ = coffinTransformPosition.z;
				if (isGameLose)
					loseForce = new Vector3(0, 0, - constForceBig);
			}
			else if (forward == RIGHT)
			{
				boxPosition.j++;
				isGameLose = isLose();
				axis = Vector3.forward;
				pointX = coffinTransformPosition.x - LENGTH / 2;
				pointZ = coffinTransformPosition.z;
				if (isGameLose)
					loseForce = new Vector3(0, 0, constForceBig);
			}
		}
		else if (boxState == STATE_STAND)
		{
			if (forward == UP)
			{
				boxPosition1.i = boxPosition1.i - 2;
				boxPosition2.isExist = true;
				boxPosition2.setPosition(boxPosition1.i + 1, boxPosition1.j);
				isGameLose = isLose();
				axis = Vector3.left;
				pointX = coffinTransformPosition.x;
				pointZ = coffinTransformPosition.z - LENGTH / 2;
				if (isGameLose)
					if (getIsLosePoint(boxPosition2))
					{
						loseForce = new Vector3(- constForceBig, 0, 0);
						cposition = 0;
					}
					else
					{
						loseForce = new Vector3(- constForceSmall, 0, 0);
						cposition = 2;
					}
			}
			else if (forward == DOWN)
			{
				boxPosition1.i = boxPosition1.i + 1;
				boxPosition2.isExist = true;
				boxPosition2.setPosition(boxPosition1.i + 1, boxPosition1.j);
				isGameLose = isLose();
				axis = Vector3.right;
				pointX = coffinTransformPosition.x;
				pointZ = coffinTransformPosition.z + LENGTH / 2;
				if (isGameLose)
					if (getIsLosePoint(boxPosition1))
					{
						loseForce = new Vector3(constForceBig, 0, 0);
						cposition = 0;
					}
					else
					{
						loseForce = new Vector3(constForceSmall, 0, 0);
						cposition = 1;
					}
			}
			else if (forward == LEFT)
			{
				boxPosition1.j = boxPosition1.j - 2;
				boxPosition2.isExist = true;
				boxPosition2.setPosition(boxPosition1.i, boxPosition1.j + 1);
				isGameLose = isLose();
				axis = Vector3.back;
				pointX = coffinTransformPosition.x + LENGTH / 2;
				pointZ = coffinTransformPosition.z;
				if (isGameLose)
					if (getIsLosePoint(boxPosition2))
					{
						loseForce = new Vector3(0, 0, - constForceBig);
						cposition = 0;
					}
					else
					{
						loseForce = new Vector3(0, 0, - constForceSmall);
						cposition = 2;
					}
			}
			else if (forward == RIGHT)
			{
				boxPosition1.j = boxPosition1.j + 1;
				boxPosition2.isExist = true;
				boxPosition2.setPosition(boxPosition1.i, boxPosition1.j + 1);
				isGameLose = isLose();
				axis = Vector3.forward;
				pointX = coffinTransformPosition.x - LENGTH / 2;
				pointZ = coffinTransformPosition.z;
				if (isGameLose)
					if (getIsLosePoint(boxPosition1))
					{
						loseForce = new Vector3(0, 0, constForceBig);
						cposition = 0;
					}
					else
					{
						loseForce = new Vector3(0, 0, constForceSmall);
						cposition = 1;
					}
			}
		}
		else if (boxState == STATE_LAY_HOR)
		{
			// Lying along j, UP and DOWN roll it sideways, so both cells shift by one in i.
			if (forward == UP)
			{
				boxPosition1.i--;
				boxPosition2.i--;
				isGameLose = isLose();
				axis = Vector3.left;
				pointX = coffinTransformPosition.x;
				pointZ = coffinTransformPosition.z - LENGTH / 2;
				if (isGameLose)
				{
					v1 = getIsLosePoint(boxPosition1);
					v2 = getIsLosePoint(boxPosition2);
					if (v1 && v2)
					{
						loseForce = new Vector3(- constForceBig, 0, 0);
						cposition = 0;
					}
					else if (v1 && !v2)
					{
						loseForce = new Vector3(0, 0, - constForceSmall);
						cposition = 2;
					}
					else if (!v1 && v2)
					{
						loseForce = new Vector3(0, 0, constForceSmall);
						cposition = 1;
					}
				}
			}
			else if (forward == DOWN)
			{
				boxPosition1.i++;
				boxPosition2.i++;
				isGameLose = isLose();
				axis = Vector3.right;
				pointX = coffinTransformPosition.x;
				pointZ = coffinTransformPosition.z + LENGTH / 2;
				if (isGameLose)
				{
					v1 = getIsLosePoint(boxPosition1);
					v2 = getIsLosePoint(boxPosition2);
					if (v1 && v2)
					{
						loseForce = new Vector3(constForceBig, 0, 0);
						cposition = 0;
					}
					else if (v1 && !v2)
					{
						loseForce = new Vector3(0, 0, - constForceSmall);
						cposition = 2;
					}
					else if (!v1 && v2)
					{
						loseForce = new Vector3(0, 0, constForceSmall);
						cposition = 1;
					}
				}
			}
			else if (forward == LEFT)
			{
				boxPosition1.j--;
				boxPosition2.isExist = false;
				isGameLose = isLose();
				axis = Vector3.back;
				pointX = coffinTransformPosition.x + LENGTH;
				pointZ = coffinTransformPosition.z;
				if (isGameLose)
				{
					loseForce = new Vector3(0, 0, - constForceBig);
					cposition = 0;
				}
			}
			else if (forward == RIGHT)
			{
				boxPosition1.j = boxPosition1.j + 2;
				boxPosition2.isExist = false;
				isGameLose = isLose();
				axis = Vector3.forward;
				pointX = coffinTransformPosition.x - LENGTH;
				pointZ = coffinTransformPosition.z;
				if (isGameLose)
				{
					loseForce = new Vector3(0, 0, constForceBig);
					cposition = 0;
				}
			}
		}
		else if (boxState == STATE_LAY_VER)
			if (forward == UP)
			{
				boxPosition1.i--;
				boxPosition2.isExist = false;
				isGameLose = isLose();
				axis = Vector3.left;
				pointX = coffinTransformPosition.x;
				pointZ = coffinTransformPosition.z - LENGTH;
				if (isGameLose)
				{
					loseForce = new Vector3(- constForceBig, 0, 0);
					cposition = 0;
				}
			}
			else if (forward == DOWN)
			{
				boxPosition1.i = boxPosition1.i + 2;
				boxPosition2.isExist = false;
				isGameLose = isLose();
				axis = Vector3.right;
				pointX = coffinTransformPosition.x;
				pointZ = coffinTransformPosition.z + LENGTH;
				if (isGameLose)
				{
					loseForce = new Vector3(constForceBig, 0, 0);
					cposition = 0;
				}
			}
			else if (forward == LEFT)
			{
				boxPosition1.j--;
				boxPosition2.j--;
				isGameLose = isLose();
				axis = Vector3.back;
				pointX = coffinTransformPosition.x + LENGTH / 2;
				pointZ = coffinTransformPosition.z;
				if (isGameLose)
				{
					v1 = getIsLosePoint(boxPosition1);
					v2 = getIsLosePoint(boxPosition2);
					if (v1 && v2)
					{
						loseForce = new Vector3(0, 0, - constForceBig);
						cposition = 0;
					}
					else if (v1 && !v2)
					{
						loseForce = new Vector3(- constForceSmall, 0, 0);
						cposition = 2;
					}
					else if (!v1 && v2)
					{
						loseForce = new Vector3(constForceSmall, 0, 0);
						cposition = 1;
					}
				}
			}
			else if (forward == RIGHT)
			{
				boxPosition1.j++;
				boxPosition2.j++;
				isGameLose = isLose();
				axis = Vector3.forward;
				pointX = coffinTransformPosition.x - LENGTH / 2;
				pointZ = coffinTransformPosition.z;
				if (isGameLose)
				{
					v1 = getIsLosePoint(boxPosition1);
					v2 = getIsLosePoint(boxPosition2);
					if (v1 && v2)
					{
						loseForce = new Vector3(0, 0, constForceBig);
						cposition = 0;
					}
					else if (v1 && !v2)
					{
						loseForce = new Vector3(- constForceSmall, 0, 0);
						cposition = 2;
					}
					else if (!v1 && v2)
					{
						loseForce = new Vector3(constForceSmall, 0, 0);
						cposition = 1;
					}
				}
			}
		float a = 0;
		float g = 0;
		int i;
		int j;
		// Accelerating roll: steps of 1.5, 3, 4.5 and so on. After 10 frames the total is 82.5. On
		// the 11th frame the total would be 99, so the last step is 16.5 - 99 + 90 = 7.5, ending
		// exactly at 90.
		while (true)
		{
			g += rotateAngle;
			a += g;
			if (a >= 90)
			{
				selectedCoffin.transform.RotateAround(new Vector3(pointX, 0, pointZ), axis, g - a + 90);
				break;
			}
			selectedCoffin.transform.RotateAround(new Vector3(pointX, 0, pointZ), axis, g);
			yield return null;
		}
		// Pillars the block has just left start sinking only now, after the roll, so they do not
		// drop out from under it mid-roll.
		StartCoroutine(fallPillar(fallPillars));
		if (isGameLose)
		{
            // Fall: the block gets a Rigidbody and torque every frame. It collides with copies of
            // every pillar and, for a tip-off, the extra edge collider. The screen fades at 0.9 s,
            // and the colliders are removed and the level restarts at 1.5 s.
            SoundManager.instance.StartCoroutine(SoundManager.instance.litteBg());
			Vector3 rp = default(Vector3);
			Array colliders = new Array();
			if (cposition == 0)
			{
			}
			else if (cposition == 2)
			{
				rp = getGameObjectReallyPosition(boxPosition2);
				colliders.push(Instantiate(colliderPrefab, new Vector3(rp.x - LENGTH/2, -LENGTH/2, rp.y + LENGTH/2), Quaternion.identity));
			}
			else if (cposition == 1)
			{
				rp = getGameObjectReallyPosition(boxPosition1);
				colliders.push(Instantiate(colliderPrefab, new Vector3(rp.x - LENGTH/2, -LENGTH/2, rp.y + LENGTH/2), Quaternion.identity));
			}
			for (i = 0; i < MAXI; i++)
				for (j = 0; j < MAXJ; j++)
				{
					GameObject tempMapObject = mapMap[i, j];
					if (tempMapObject)
						colliders.push(Instantiate(pillarColliderPrefab, tempMapObject.transform.position, Quaternion.identity));
				}
			selectedCoffin.AddComponent(typeof(Rigidbody));
            SoundManager.instance.playSound(SoundManager.FALL);
			float fallStartTime = 0;
			bool flag = false;
			bool isHide = false;
			while (true)
			{
				selectedCoffin.rigidbody.AddTorque(loseForce);
				if (!flag)
				{
					flag = true;
					fallStartTime = Time.realtimeSinceStartup;
				}
				if (flag && Time.realtimeSinceStartup - fallStartTime > 0.9f && !isHide)
				{
					StartCoroutine(hideFadeIn());
					isHide = true;
				}
				if (flag && Time.realtimeSinceStartup - fallStartTime > 1.5f)
				{
					for (i = 0; i < colliders.length; i++)
					{
						Destroy((UnityEngine.Object) colliders[i]);
					}
					// Cleared before restart. Play runs createCoffin up to its first yield at
					// once, which closes input again for the new drop.
					isPaused = false;
					restart();
					break;
				}
				yield return null;
			}
		}
		else
		{
			// Input is reopened before the landing effects, so any effect started by
			// checkBoxPosition that closes it takes precedence. isUnion must be reset before
			// updateBoxStateByPosition can set it.
			isPaused = false;
			isUnion = false;
			bool isChangeStatus = updateBoxStateByPosition();
			if (isGlassLose())
			{
                SoundManager.instance.playSound(SoundManager.GLASS);
				// Input stays closed through the wait, and nothing of this move reaches the new
				// level.
				isPaused = true;
				yield return new WaitForSeconds(0.2f);
				restart();
				yield break;
			}
			// A move that rejoined the halves triggers no cell effects on that landing.
			if (!isUnion)
				checkBoxPosition();
			Vector2 reallyPosition = default(Vector2);
			if (boxState == STATE_SPLIT && boxPosition != null)
			{
				reallyPosition = getGameObjectReallyPosition(boxPosition);
				Instantiate(moveSand, new Vector3(reallyPosition.x - LENGTH, 0, reallyPosition.y), Quaternion.identity);
			}
			else
			{
				reallyPosition = getGameObjectReallyPosition(boxPosition1);
				Instantiate(moveSand, new Vector3(reallyPosition.x - LENGTH, 0, reallyPosition.y), Quaternion.identity);
				if (boxPosition2.isExist == true)
				{
					reallyPosition = getGameObjectReallyPosition(boxPosition2);
					Instantiate(moveSand, new Vector3(reallyPosition.x, 0, reallyPosition.y), Quaternion.identity);
				}
			}
			// Split halves have no idle animation, so the timer is left alone for them. A rejoin
			// passes isChangeStatus true, which starts the timer.
			if (boxState != STATE_SPLIT)
				checkCoffinAnimation(forward, isChangeStatus);
			if (isTeach)
				nextTeach();
		}
	}
	
	/// <summary>
	/// Tells whether a glass wall stands on the edge the move would cross. Every occupied cell is
	/// tested. UP and LEFT read the neighbouring cell's wall, and DOWN and RIGHT read the block's
	/// own cell, because a cell's walls lie on its higher-index edges.
	/// </summary>
	private bool isHaveGlass(string forward)
	{
		int value;
		if (forward == UP)
		{
			value = getValueOfGlassMapByPosition(boxPosition1.i - 1, boxPosition1.j);
			if (value == 1 || value == 3)
				return true;
			if (boxPosition2.isExist)
			{
				value = getValueOfGlassMapByPosition(boxPosition2.i - 1, boxPosition2.j);
				if (value == 1 || value == 3)
					return true;
			}
		}
		else if (forward == DOWN)
		{
			value = getValueOfGlassMapByPosition(boxPosition1);
			if (value == 1 || value == 3)
				return true;
			if (boxPosition2.isExist)
			{
				value = getValueOfGlassMapByPosition(boxPosition2);
				if (value == 1 || value == 3)
					return true;
			}
		}
		else if (forward == LEFT)
		{
			value = getValueOfGlassMapByPosition(boxPosition1.i, boxPosition1.j - 1);
			if (value == 2 || value == 3)
				return true;
			if (boxPosition2.isExist)
			{
				value = getValueOfGlassMapByPosition(boxPosition2.i, boxPosition2.j - 1);
				if (value == 2 || value == 3)
					return true;
			}
		}
		else if (forward == RIGHT)
		{
			value = getValueOfGlassMapByPosition(boxPosition1);
			if (value == 2 || value == 3)
				return true;
			if (boxPosition2.isExist)
			{
				value = getValueOfGlassMapByPosition(boxPosition2);
				if (value == 2 || value == 3)
					return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// The move loses if any occupied cell is empty, a lowered bridge, or off the grid.
	/// </summary>
	private bool isLose()
	{
		return getIsLosePoint(boxPosition1) || (boxPosition2.isExist && getIsLosePoint(boxPosition2));
	}
	
	/// <summary>
	/// After a move, a lying block loses if a glass wall runs between its two cells. Example: lying
	/// along j with boxPosition1 at value 2 or 3 means a vertical wall sits between boxPosition1
	/// and boxPosition2.
	/// </summary>
	private bool isGlassLose()
	{
		int value;
		if (boxState == STATE_LAY_HOR)
		{
			value = getValueOfGlassMapByPosition(boxPosition1);
			if (value == 2 || value == 3)
				return true;
		}
		else if (boxState == STATE_LAY_VER)
		{
			value = getValueOfGlassMapByPosition(boxPosition1);
			if (value == 1 || value == 3)
				return true;
		}
		return false;
	}
	
	/// <summary>
	/// Collected before the block moves, so the list holds the falling-pillar cells being left; in
	/// split state only the selected half's cell. fallPillar drops them once the turn ends.
	/// </summary>
	private Array isFallPillar()
	{
		Array temp = new Array();
		if (getValueOfMapByPosition(boxPosition1) == 6 && (boxState != STATE_SPLIT || nowSelectBoxIndex == 1))
			temp.push(boxPosition1.clone());
		if (boxPosition2.isExist && getValueOfMapByPosition(boxPosition2) == 6 && (boxState != STATE_SPLIT || nowSelectBoxIndex != 1))
			temp.push(boxPosition2.clone());
		return temp;
	}
	
	/// <summary>
	/// Applies the effect of the landing cells. Standing: code 2 wins, code 3 breaks, and bodies of
	/// type 4 or 5 toggle bridges, 6 splits and 7 teleports. Lying: only type-4 bodies toggle
	/// bridges, and jump pillars throw the block. Split: only the selected half's type-4 body
	/// counts. The return value is not used by the callers in this class.
	/// </summary>
	private int checkBoxPosition()
	{
		int value;
		Body body = null;
		int flag = 0;
		if (boxState != STATE_SPLIT)
		{
			if (boxState == STATE_STAND)
			{
				value = getValueOfMapByPosition(boxPosition1);
				if (value == 0)
					return 0;
				else if (value == 2)
					win();
				else if (value >= 10)
				{
					body = bodyArray[value - 10];
					if (body.bodyType == 4 || body.bodyType == 5)
						StartCoroutine(showRoad(body));
					else if (body.bodyType == 6)
						coffinSplit(body);
					else if (body.bodyType == 7)
						StartCoroutine(flashMove(body));
				}
				else if (value == 3)
					StartCoroutine(roadBreak(boxPosition1));
			}
			else
			{
				value = getValueOfMapByPosition(boxPosition1);
				if (value == 0)
					return 1;
				// flag records which cell is on a jump pillar: 1 for boxPosition1, 2 for
				// boxPosition2. Both cells on jump pillars cancel to 0.
				if (value == 7)
					flag = 1;
				else if (value >= 10)
				{
					body = bodyArray[value - 10];
					if (body.bodyType == 4)
						StartCoroutine(showRoad(body));
				}
				value = getValueOfMapByPosition(boxPosition2);
				if (value == 0)
					return 1;
				if (value == 7)
					if (flag == 1)
						flag = 0;
					else
						flag = 2;
				else if (value >= 10)
				{
					body = bodyArray[value - 10];
					if (body.bodyType == 4)
						StartCoroutine(showRoad(body));
				}
				if (flag > 0)
					jump(flag);
			}
		}
		else
		{
			Position tempBoxPosition = null;
			if (nowSelectBoxIndex == 1)
				tempBoxPosition = boxPosition1;
			else
				tempBoxPosition = boxPosition2;
			value = getValueOfMapByPosition(tempBoxPosition);
			if (value >= 10)
			{
				body = bodyArray[value - 10];
				if (body.bodyType == 4)
					StartCoroutine(showRoad(body));
			}
		}
		return 0;
	}
	
	/// <summary>
	/// Teleport: the block is hidden while out and in animations play at the old and new places,
	/// and then it reappears standing on the body's first action cell. isPaused is held throughout.
	/// checkBoxPosition then applies whatever lies on the target cell.
	/// </summary>
	private IEnumerator flashMove(Body body)
	{
        SoundManager.instance.playSound(SoundManager.FLASHMOVE1);
		Action action = body.actions[0];
		var reallyPosition = getGameObjectReallyPosition(action.relativePosition);
		coffin.SetActiveRecursively(false);
		isPaused = true;
		GameObject temp = (GameObject) Instantiate(coffinFlashMove1Prefab);
		Animation anim = temp.GetComponentInChildren(typeof(Animation)) as Animation;
		temp.transform.position = coffin.transform.position;
		anim.Play("s1");
		// Waits for the out animation's clip length before starting the arrival animations.
		yield return new WaitForSeconds(anim["s1"].length);
        SoundManager.instance.playSound(SoundManager.FLASHMOVE2);
		Destroy(temp);
		GameObject temp2 = (GameObject) Instantiate(coffinFlashMoveHolePrefab);
		Animation anim2 = temp2.GetComponentInChildren(typeof(Animation)) as Animation;
		temp2.transform.position = new Vector3(reallyPosition.x - LENGTH/2, LENGTH, reallyPosition.y + LENGTH/2);
		anim2.Play("s3");
		temp = (GameObject) Instantiate(coffinFlashMove2Prefab);
		anim = temp.GetComponentInChildren(typeof(Animation)) as Animation;
		Vector3 tempEu = temp.transform.eulerAngles;
		tempEu.y = 270;
		temp.transform.eulerAngles = tempEu;
		GameSceneInit.instance.initCoffinRotation();
		temp.transform.position = new Vector3(reallyPosition.x - LENGTH/2, LENGTH, reallyPosition.y + LENGTH/2);
		anim.Play("s2");
		// Only the hole animation's length is waited on before the arrival objects are removed.
		yield return new WaitForSeconds(anim2["s3"].length);
		Destroy(temp2);
		Destroy(temp);
		coffin.SetActiveRecursively(true);
		isPaused = false;
		coffin.transform.position = new Vector3(reallyPosition.x - LENGTH/2, LENGTH, reallyPosition.y + LENGTH/2);
		coffin.transform.eulerAngles = new Vector3(0, 0, 90);
		// Only boxPosition1 is set, because teleport bodies are reached only from the standing
		// state, where boxPosition2 does not exist.
		boxPosition1 = action.relativePosition.clone();
		checkBoxPosition();
	}
	
	/// <summary>
	/// Toggles the bridges listed in a body's actions and then animates them. Raised bridges climb
	/// and lowered ones sink 0.25 per frame, so a full trip of 10 units takes 40 frames. Bridges
	/// already in the requested state only bob in place. In split state, lowering a bridge under a
	/// half makes that half fall and restarts the level.
	/// </summary>
	private IEnumerator showRoad(Body body)
	{
		GameObject bridge = null;
		Array upBridges = new Array();
		Array downBridges = new Array();
		Array sinkingBridges = new Array();
		Array raisedBridges = new Array();
		int i = 0;
		float tempy = 0;
		int leftTime = - 1;
		// The tutorial ghost moves on or is removed when the matching body is triggered in level
		// 2.
		if (level2TeachStep == 1 && body.bodyType == 4)
		{
			var reallyPostion2 = getGameObjectReallyPosition(9, 11);
			Quaternion temp2 = teachCoffin.transform.rotation;
			Vector3 temp2Eu = temp2.eulerAngles;
			temp2Eu.z = 90;
			temp2.eulerAngles = temp2Eu;
			teachCoffin.transform.rotation = temp2;
			teachCoffin.transform.position = new Vector3(reallyPostion2.x - LENGTH/2, LENGTH, reallyPostion2.y + LENGTH/2);
			level2TeachStep = 2;
		}
		else if (level2TeachStep == 2 && body.bodyType == 5)
		{
			level2TeachStep = 3;
			Destroy(teachCoffin);
		}
		// actionType 1 raises a bridge (5 to 4) and -1 lowers it (4 to 5). A raise on a bridge
		// that is already up, or a lower on one already down, only makes it bob (raisedBridges,
		// downBridges).
		for (int j = 0; j < body.actions.Length; j++)
		{
			Action action = body.actions[j];
			if (action.actionType == 1 && map[action.relativePosition.i, action.relativePosition.j] == 4)
			{
				bridge = objectMap[action.relativePosition.i, action.relativePosition.j];
				raisedBridges.push(bridge);
			}
			if (action.actionType == - 1 && map[action.relativePosition.i, action.relativePosition.j] == 5)
			{
				bridge = objectMap[action.relativePosition.i, action.relativePosition.j];
				downBridges.push(bridge);
			}
			if (action.actionType == 1 && map[action.relativePosition.i, action.relativePosition.j] == 5)
			{
				map[action.relativePosition.i, action.relativePosition.j] = 4;
				bridge = objectMap[action.relativePosition.i, action.relativePosition.j];
				upBridges.push(bridge);
			}
			else if (action.actionType == - 1 && map[action.relativePosition.i, action.relativePosition.j] == 4)
			{
				if (boxState == STATE_SPLIT)
				{
					// Records which half stands on a bridge being lowered: 1 for boxPosition1, 2
					// for boxPosition2.
					if (action.relativePosition.equl(boxPosition1))
						leftTime = 1;
					else if (action.relativePosition.equl(boxPosition2))
						leftTime = 2;
				}
				map[action.relativePosition.i, action.relativePosition.j] = 5;
				bridge = objectMap[action.relativePosition.i, action.relativePosition.j];
				sinkingBridges.push(bridge);
			}
			// Every other non-split body whose action targets this cell and can change is flipped
			// to the opposite of the cell's new state. Example: a bridge just lowered to 5 makes
			// those actions 1, so the next trigger raises it again.
			for (i = 0; i < bodyArray.Length; i++)
			{
				Body dynamicBody = bodyArray[i];
				if (dynamicBody.bodyType == 6)
					continue;
				for (int j2 = 0; j2 < dynamicBody.actions.Length; j2++)
				{
					Action dynamicBodyAction = dynamicBody.actions[j2];
					if (dynamicBodyAction.relativePosition.equl(action.relativePosition) && dynamicBodyAction.canChange)
					{
						if (map[action.relativePosition.i, action.relativePosition.j] == 5)
							dynamicBodyAction.actionType = 1;
						else if (map[action.relativePosition.i, action.relativePosition.j] == 4)
							dynamicBodyAction.actionType = - 1;
					}
				}
			}
		}
		i = 0;
		// Input stays closed while the bridges move.
		isPaused = true;
		if (upBridges.length > 0)
			SoundManager.instance.playSound(SoundManager.UPBRIDGE);
		if (sinkingBridges.length > 0)
			SoundManager.instance.playSound(SoundManager.DOWNBRIDGE);
		Array colliders2 = new Array();
		if (leftTime != - 1)
		{
            SoundManager.instance.StartCoroutine(SoundManager.instance.litteBg());
			SoundManager.instance.playSound(SoundManager.FALL);
			// The half on the lowered bridge gets a Rigidbody and falls, the other half loses its
			// collider, and copies of the pillars are added for it to hit on the way down.
			if (leftTime == 1)
			{
				Destroy(splitCoffin2.collider);
				splitCoffin1.AddComponent(typeof(Rigidbody));
			}
			else if (leftTime == 2)
			{
				Destroy(splitCoffin1.collider);
				splitCoffin2.AddComponent(typeof(Rigidbody));
			}
			for (int i2 = 0; i2 < MAXI; i2++)
				for (int j2 = 0; j2 < MAXJ; j2++)
				{
					GameObject tempMapObject = mapMap[i2, j2];
					if (tempMapObject)
						colliders2.push(Instantiate(pillarColliderPrefab, tempMapObject.transform.position, Quaternion.identity));
				}
		}
		while (true)
		{
			for (int j2 = 0; j2 < upBridges.length; j2++)
			{
				bridge = (GameObject) upBridges[j2];
				tempy = bridge.transform.position.y + 0.25f;
				var tempBridgePosition = bridge.transform.position;
				tempBridgePosition.y = tempy;
				bridge.transform.position = tempBridgePosition;
				if (bridge.transform.position.y >= 0)
				{
					var tempBridgePosition2 = bridge.transform.position;
					tempBridgePosition2.y = 0;
					bridge.transform.position = tempBridgePosition2;
					i++;
				}
				float tempScaley = (1 - (bridge.transform.position.y / bridgeY)) * 0.3f + 0.7f;
				var tempScale = bridge.transform.localScale;
				tempScale.y = tempScaley;
				bridge.transform.localScale = tempScale;
			}
			for (int j2 = 0; j2 < sinkingBridges.length; j2++)
			{
				bridge = (GameObject) sinkingBridges[j2];
				tempy = bridge.transform.position.y - 0.25f;
				var tempBridgePosition = bridge.transform.position;
				tempBridgePosition.y = tempy;
				bridge.transform.position = tempBridgePosition;
				if (bridge.transform.position.y <= bridgeY)
				{
					var tempBridgePosition2 = bridge.transform.position;
					tempBridgePosition2.y = bridgeY;
					bridge.transform.position = tempBridgePosition2;
					i++;
				}
				float tempScaley = (1 - (bridge.transform.position.y / bridgeY)) * 0.3f + 0.7f;
				var tempScale = bridge.transform.localScale;
				tempScale.y = tempScaley;
				bridge.transform.localScale = tempScale;
			}
			// i counts how often a bridge was clamped at its end, and the loop waits until that
			// count reaches the number of moving bridges.
			if (i < upBridges.length + sinkingBridges.length)
			{
				yield return null;
			}
			else
			{
				// A falling half keeps input closed until the restarted level has landed.
				isPaused = leftTime != - 1;
				if (leftTime != - 1)
				{
					// The fall is shown only after all bridges finished moving, and then the
					// fall's pillar colliders go and the level restarts.
					yield return StartCoroutine(hideFadeIn());
					for (int c = 0; c < colliders2.length; c++)
						Destroy((UnityEngine.Object) colliders2[c]);
					restart();
				}
				i = 0;
				// Height profile for the bob: it rises to 1.6, falls back to 0, one value per
				// frame. Lowered bridges use the mirrored curve around bridgeY.
				float[] bobHeights = new float[] {0.1f, 0.25f, 0.4f, 0.7f, 1.1f, 1.6f, 1.53f, 1.4f, 1.32f, 1.2f, 0.9f, 0.6f, 0.3f, 0};
				for (int m = 0; m < bobHeights.Length; m++)
				{
					for (int j2 = 0; j2 < raisedBridges.length; j2++)
					{
						bridge = (GameObject) raisedBridges[j2];
						tempy = bobHeights[m];
						var tempBridgePosition = bridge.transform.position;
						tempBridgePosition.y = tempy;
						bridge.transform.position = tempBridgePosition;
						if (m >= bobHeights.Length - 1)
							i++;
					}
					for (int j2 = 0; j2 < downBridges.length; j2++)
					{
						bridge = (GameObject) downBridges[j2];
						tempy = bobHeights[m] * - 1 + bridgeY;
						var tempBridgePosition = bridge.transform.position;
						tempBridgePosition.y = tempy;
						bridge.transform.position = tempBridgePosition;
						if (m >= bobHeights.Length - 1)
							i++;
					}
					// Frames are yielded only while bobbing bridges remain. With no bobbing
					// bridges this loop runs through without waiting.
					if (i < downBridges.length + raisedBridges.length)
						yield return null;
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Brittle tile: the pillar is replaced by its breaking animation, which is kept in objectMap
	/// so clearScreen removes it. The block gets a Rigidbody with an upward force of 125 every
	/// frame, which slows the fall. The screen fades below y -20, and the level restarts below
	/// -100.
	/// </summary>
	private IEnumerator roadBreak(Position p)
	{
        SoundManager.instance.StartCoroutine(SoundManager.instance.litteBg());
		GameObject temp0 = mapMap[p.i, p.j];
		GameObject temp = (GameObject) Instantiate(brittlePrefabAnimation);
		objectMap[p.i, p.j] = temp;
		temp.transform.position = temp0.transform.position;
		Destroy(temp0);
		temp.animation.Play();
		temp.animation["Take 001"].speed = 0.8f;
		Vector2 reallyPosition = getGameObjectReallyPosition(p);
		Instantiate(brittleSand, new Vector3(reallyPosition.x - LENGTH/2, - 9, reallyPosition.y + LENGTH/2), Quaternion.identity);
		isPaused = true;
        SoundManager.instance.playSound(SoundManager.PILLARFALL);
        SoundManager.instance.playSound(SoundManager.FALL);
		coffin.AddComponent(typeof(Rigidbody));
		bool isHide = false;
		while (true)
		{
			coffin.rigidbody.AddForce(new Vector3(0, 125, 0));
			if (coffin.transform.position.y < - 20 && !isHide)
			{
				StartCoroutine(hideFadeIn());
				isHide = true;
			}
			if (coffin.transform.position.y < - 100)
			{
				restart();
				break;
			}
			yield return null;
		}
		isPaused = false;
	}
	
	/// <summary>
	/// Removes the left pillars from the logic at once: their cells become 0, so landing there
	/// again loses. Their objects then sink 1 unit per frame.
	/// </summary>
	private IEnumerator fallPillar(Array fallPillars)
	{
		int i;
		if (fallPillars.length > 0)
		{
			bool fpflag = false;
			for (i = 0; i < fallPillars.length; i++)
			{
				Position fpp = (Position) fallPillars[i];
				fallPillars[i] = mapMap[fpp.i, fpp.j];
				map[fpp.i, fpp.j] = 0;
				mapMap[fpp.i, fpp.j] = null;
			}
			while (true)
			{
				for (i = 0; i < fallPillars.length; i++)
				{
					GameObject fp = (GameObject) fallPillars[i];
					var tempPosition = fp.transform.position;
					tempPosition.y = fp.transform.position.y - 1;
					fp.transform.position = tempPosition;
					// Every falling pillar is spawned at height 0, so all reach -20 on the same
					// frame, the 20th. The loop ends on the first frame any one of them gets
					// there.
					if (fp.transform.position.y <= - 20)
					{
						Destroy(fp);
						fpflag = true;
					}
				}
				if (fpflag)
				{
					break;
				}
				yield return null;
			}
		}
	}
	
	/// <summary>
	/// Hides the whole block and puts a half on each of the body's two cells at half height, with
	/// the second half selected. updateBoxStateByPosition then sets the split state from the two
	/// cells.
	/// </summary>
	private void  coffinSplit(Body body)
	{
        SoundManager.instance.playSound(SoundManager.SPLIT);
		Vector2 reallyPosition = default(Vector2);
		coffin.SetActiveRecursively(false);
		Position p_1 = body.relativaPosition[0];
		Position p_2 = body.relativaPosition[1];
		reallyPosition = getGameObjectReallyPosition(p_1.i, p_1.j);
		splitCoffin1 = (GameObject) Instantiate(coffinSplitPrefab, new Vector3(reallyPosition.x - LENGTH/2, LENGTH/2, reallyPosition.y + LENGTH/2), Quaternion.identity);
		boxPosition1.setPosition(p_1.i, p_1.j);
		reallyPosition = getGameObjectReallyPosition(p_2.i, p_2.j);
		splitCoffin2 = (GameObject) Instantiate(coffinSplitPrefab, new Vector3(reallyPosition.x - LENGTH/2, LENGTH/2, reallyPosition.y + LENGTH/2), Quaternion.identity);
		boxPosition2.isExist = true;
		boxPosition2.setPosition(p_2.i, p_2.j);
		chooseSplitCoffin(2);
		updateBoxStateByPosition();
	}
	
	/// <summary>
	/// Throws a lying block off a jump pillar by starting a normal roll away from the pillar cell.
	/// Type 1, with boxPosition1 on the pillar, rolls RIGHT or DOWN and stands the block beyond
	/// boxPosition2. Type 2 rolls the other way.
	/// </summary>
	private void  jump(int type)
	{
        SoundManager.instance.playSound(SoundManager.JUMP);
		if (type == 1)
		{
			isPaused = true;
			if (boxState == STATE_LAY_HOR)
				StartCoroutine(rotate(RIGHT));
			else if (boxState == STATE_LAY_VER)
				StartCoroutine(rotate(DOWN));
		}
		else if (type == 2)
		{
			isPaused = true;
			if (boxState == STATE_LAY_HOR)
				StartCoroutine(rotate(LEFT));
			else if (boxState == STATE_LAY_VER)
				StartCoroutine(rotate(UP));
		}
	}
	
	/// <summary>
	/// Selects a half and swaps the selected and unselected textures. Picking the half that is
	/// already selected does nothing and plays no sound.
	/// </summary>
	private void  chooseSplitCoffin(int which)
	{
		if (which != nowSelectBoxIndex)
		{
            SoundManager.instance.playSound(SoundManager.SWITCH);
			if (which == 1)
			{
				nowSelectBoxIndex = 1;
				selectedCoffin = splitCoffin1;
				((Renderer) splitCoffin2.GetComponentInChildren(typeof(Renderer))).material.mainTexture = coffinSplitTextureUnselected;
			}
			else if (which == 2)
			{
				nowSelectBoxIndex = 2;
				selectedCoffin = splitCoffin2;
				((Renderer) splitCoffin1.GetComponentInChildren(typeof(Renderer))).material.mainTexture = coffinSplitTextureUnselected;
			}
			((Renderer) selectedCoffin.GetComponentInChildren(typeof(Renderer))).material.mainTexture = coffinSplitTextureSelected;
		}
	}
	
	/// <summary>
	/// Resets the restart count and hands the block, the level and the step count to the win panel
	/// coroutine.
	/// </summary>
	private void  win()
	{
        loseCount = 0;
		GameSceneInit.instance.StartCoroutine(GameSceneInit.instance.showWinPanel(coffin, _currentLevel, nowStep));
	}
	
	/// <summary>
	/// Counts a loss, destroys the level's objects and builds the current level again from scratch.
	/// </summary>
	public void  restart()
	{
		loseCount++;
		clearScreen();
		Play();
	}
	
	/// <summary>
	/// Destroys the block, its halves and every object in the four grids. Tutorial objects and the
	/// TeachManager are removed too, and the background music is stopped, because Play sets all of
	/// them up again.
	/// </summary>
	private void  clearScreen()
	{
		Destroy(coffin);
		Destroy(coffinAnimation);
		Destroy(splitCoffin1);
		Destroy(splitCoffin2);
		for (int i = 0; i < MAXI; i++)
		{
			for (int j = 0; j < MAXJ; j++)
			{
				if (mapMap[i, j])
					Destroy(mapMap[i, j]);
				if (objectMap[i, j])
					Destroy(objectMap[i, j]);
				if (glassObjectMap_V[i, j])
					Destroy(glassObjectMap_V[i, j]);
				if (glassObjectMap_H[i, j])
					Destroy(glassObjectMap_H[i, j]);
			}
		}
		if (isTeach || level2TeachStep != - 1)
		{
			level2TeachStep = - 1;
			Destroy(teachCoffin);
			if (isTeach)
				Destroy(GetComponent("TeachManager"));
		}
        SoundManager.instance.StartCoroutine(SoundManager.instance.stopBg());
	}
	
	/// <summary>
	/// Cells outside the grid read as 0, so moving off the board counts as landing on an empty
	/// cell.
	/// </summary>
	private int getValueOfMapByPosition(Position p)
	{
		if (p.i < 0 || p.j < 0)
			return 0;
		else if (p.i > MAXI - 1 || p.j > MAXJ - 1)
			return 0;
		return map[p.i, p.j];
	}
	
	private int getValueOfGlassMapByPosition(Position p)
	{
		if (p.i < 0 || p.j < 0)
			return 0;
		else if (p.i > MAXI - 1 || p.j > MAXJ - 1)
			return 0;
		return glassMap[p.i, p.j];
	}
	
	private int getValueOfGlassMapByPosition(int i, int j)
	{
		if (i < 0 || j < 0)
			return 0;
		else if (i > MAXI - 1 || j > MAXJ - 1)
			return 0;
		return glassMap[i, j];
	}
	
	/// <summary>
	/// A cell loses if it is empty, off the grid or a lowered bridge.
	/// </summary>
	private bool getIsLosePoint(Position p)
	{
		int b = getValueOfMapByPosition(p);
		return b == 0 || b == 5;
	}
	
	/// <summary>
	/// Maps a cell to world x and z. Example: (0,0) gives (9,-18), and (2,3) gives (3 * -3 + 9, 2 *
	/// 3 - 18) = (0,-12). Callers add or subtract LENGTH/2 to reach a cell's centre.
	/// </summary>
	public Vector2 getGameObjectReallyPosition(Position p)
	{
		return new Vector2(p.j * - LENGTH + ZERO_POSITION.x, p.i * LENGTH + ZERO_POSITION.y);
	}
	
	public Vector2 getGameObjectReallyPosition(int i, int j)
	{
		return new Vector2(j * - LENGTH + ZERO_POSITION.x, i * LENGTH + ZERO_POSITION.y);
	}
	
	/// <summary>
	/// A result of 6 from GameSceneInit.updateCoffinRotation, or a state change, starts the 5
	/// second idle countdown that Update checks. Any other result turns the countdown off.
	/// </summary>
	public void  checkCoffinAnimation(string forward, bool isChangeStatus)
	{
		int rtnVal;
		if (!isChangeStatus)
			rtnVal = GameSceneInit.instance.updateCoffinRotation(forward);
		else
			rtnVal = 6;
		if (rtnVal == 6)
			prevCoffinAnimationTime = Time.realtimeSinceStartup;
		else
			prevCoffinAnimationTime = - 1f;
	}
	
	/// <summary>
	/// Hides the block behind an animated copy at the same pose. If no move cancelled it during the
	/// clip, the block is shown again and the countdown restarts, so the animation repeats every 5
	/// seconds plus the clip's length.
	/// </summary>
	private IEnumerator showCoffinAnimation()
	{
		prevCoffinAnimationTime = - 1f;
		isShowCoffinAnimation = true;
		coffin.SetActiveRecursively(false);
		coffinAnimation = (GameObject) Instantiate(coffinAnimationPrefab, coffin.transform.position, coffin.transform.rotation);
		Animation temp = coffinAnimation.GetComponentInChildren(typeof(Animation)) as Animation;
		temp.animation.Play();
		yield return new WaitForSeconds(temp.animation.clip.length);
		if (isShowCoffinAnimation)
		{
			prevCoffinAnimationTime = Time.realtimeSinceStartup;
			coffin.SetActiveRecursively(true);
			if (coffinAnimation)
				Destroy(coffinAnimation);
		}
	}
	
	/// <summary>
	/// Cancels a running idle animation when a move starts, showing the block again and stopping
	/// the countdown.
	/// </summary>
	private void  enShowCoffinAnimation()
	{
		if (!isShowCoffinAnimation)
			return;
		prevCoffinAnimationTime = - 1f;
		isShowCoffinAnimation = false;
		if (coffin)
			coffin.SetActiveRecursively(true);
		if (coffinAnimation)
			Destroy(coffinAnimation);
	}
	
	/// <summary>
	/// Fades the black panel in. The alpha step grows from 0.013 by 0.003 each frame, so it passes
	/// 1 on the 23rd frame, and then the pause panel is requested.
	/// </summary>
	private IEnumerator hideFadeIn()
	{
		GameObject fadePanel = GameSceneInit.instance.fadePanel;
		fadePanel.active = true;
		fadePanel.renderer.material.color = Color.black;
		var c = fadePanel.renderer.material.color;
		c.a = 0;
		fadePanel.renderer.material.color = c;
		float addTimer = 0.01f;
		while (true)
		{
			if (fadePanel.renderer.material.color.a >= 1)
			{
				break;
			}
			addTimer += 0.003f;
			var tempC2 = fadePanel.renderer.material.color;
			tempC2.a = fadePanel.renderer.material.color.a + addTimer;
			fadePanel.renderer.material.color = tempC2;
			yield return null;
		}
		GameSceneInit.instance.enShowPausePanel();
	}
	
	/// <summary>
	/// Fades the black panel out. The step grows from 0.012 by 0.002 each frame, so alpha reaches 0
	/// on the 27th frame, and then the panel is turned off.
	/// </summary>
	private IEnumerator showFadeOut()
	{
		GameObject fadePanel = GameSceneInit.instance.fadePanel;
		fadePanel.active = true;
		fadePanel.renderer.material.color = Color.black;
		var c = fadePanel.renderer.material.color;
		c.a = 1;
		fadePanel.renderer.material.color = c;
		float addTimer = 0.01f;
		while (true)
		{
			if (fadePanel.renderer.material.color.a <= 0)
			{
				break;
			}
			addTimer += 0.002f;
			var tempC = fadePanel.renderer.material.color;
			tempC.a = fadePanel.renderer.material.color.a - addTimer;
			fadePanel.renderer.material.color = tempC;
			yield return null;
		}
		fadePanel.active = false;
	}
	public void  Main() {}
}
