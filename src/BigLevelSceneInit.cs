/*
 * Drives the world-select screen. On start it fills in each world's star text and eases the two
 * cameras into their resting pose. It then unlocks worlds two and three once the saved current
 * level has passed the earlier worlds' level counts. Each unlock effect plays only the first time,
 * and that fact is stored in PlayerPrefs. After the opening ease, StartUpdateCamera tilts both
 * cameras from the accelerometer every frame, and the three buttons are enabled only at the end of
 * Start.
 */
using UnityEngine;
using System.Collections;

using Boo.Lang.Runtime;

[System.Serializable]
public class BigLevelSceneInit : MonoBehaviour
{
	public GameObject mainCamera;
	public GameObject outCamera;
	
	public GameObject fire1_1;
	public GameObject fire1_2;
	public GameObject sand1;
	
	public GameObject fire2_1;
	public GameObject fire2_2;
	public GameObject sand2;
	
	public GameObject p2;
	public GameObject p3;
	
	public UIButton p1Btn;
	public UIButton p2Btn;
	public UIButton p3Btn;
	
	public Material p2_lock;
	public Material p2_unlock;
	public Material p3_lock;
	public Material p3_unlock;
	
	public SpriteText level1Txt;
	public SpriteText level2Txt;
	public SpriteText level3Txt;
	
	/// <summary>
	/// Resting z of the main camera. Start first pushes z out to -5.08, zoomAnimation eases it back
	/// to this value, and StartUpdateCamera offsets from it.
	/// </summary>
	private float mainCameraInitz = -1.79f;
	private float outCameraInitRotationY = 218.0f;
	private float outCameraInitRotationX = 14.19f;
	
	/// <summary>
	/// Working copy of the outer camera's Euler angles. rotateAnimation eases its y here instead of
	/// re-reading the angle from the transform each frame.
	/// </summary>
	private Vector3 outCameraCurrentRotation;
	
	public virtual IEnumerator Start()
	{
		SoundManager.instance.playSound(SoundManager.BG);
		
		p1Btn.controlIsEnabled = false;
		p2Btn.controlIsEnabled = false;
		p3Btn.controlIsEnabled = false;
		
		// The text is the stars earned, then "B", then the maximum; for example, 20 stars over 15
		// levels gives "20B45".
		level1Txt.Text = getStarCount(1) + "B" + getStarTotal(1);
		
		level2Txt.Text = string.Empty;
		level3Txt.Text = string.Empty;
		
		if (GameVO.isbigLevel2AnimationShown)
		{
			p2.renderer.material = p2_unlock;
			level2Txt.Text = getStarCount(2) + "B" + getStarTotal(2);
		}
		
		if (GameVO.isbigLevel3AnimationShown)
		{
			p3.renderer.material = p3_unlock;
			level3Txt.Text = getStarCount(3) + "B" + getStarTotal(3);
		}
		
		var cameraPosition = mainCamera.transform.localPosition;
		cameraPosition.z = -5.08f;
		mainCamera.transform.localPosition = cameraPosition;
		
		var rotation = outCamera.transform.localRotation;
		var euler = rotation.eulerAngles;
		euler.y = 260.0f;
		rotation.eulerAngles = euler;
		outCamera.transform.localRotation = rotation;
		
		// Captured after y is set to 260, so rotateAnimation starts from 260 and eases toward 218.
		outCameraCurrentRotation = new Vector3(outCamera.transform.localRotation.eulerAngles.x, outCamera.transform.localRotation.eulerAngles.y, outCamera.transform.localRotation.eulerAngles.z);
		
		StartCoroutine(rotateAnimation());
		// rotateAnimation is not awaited. Zoom closes a gap of 3.29 to within 0.01 in about 55
		// frames, while rotation needs about 80 frames for its gap of 42.
		yield return StartCoroutine(zoomAnimation());
		yield return new WaitForSeconds(0.2f);
		
		StartCoroutine(StartUpdateCamera());
		
		// currentLevel is a global index across all worlds. With level1TotalNum at 15, a
		// currentLevel of 16 unlocks world two.
		int currentLevel = PlayerPrefs.GetInt("currentLevel");
		
		if (currentLevel > GameVO.level1TotalNum)
		{
			if (!GameVO.isbigLevel2AnimationShown)
			{
				yield return StartCoroutine(showBigLevel2Animation());
				
				GameVO.isbigLevel2AnimationShown = true;
				// Once persisted, later visits skip the effect and set the unlocked material
				// directly in the checks above.
				PlayerPrefs.SetInt("isbigLevel2AnimationShown", 1);
			}
			
			p2Btn.controlIsEnabled = true;
		}
		
		// World three also needs every earlier level at three stars or the purchase flag.
		// Otherwise the buy alert appears at most once per run, and p3Btn is still enabled so
		// bigLevel3Click can show the alert again.
		if (currentLevel > (GameVO.level2TotalNum + GameVO.level1TotalNum))
		{
			if (!GameVO.isbigLevel3AnimationShown)
			{
				if (isAllLevel3Star() || GameVO.isBuyLevel3)
				{
					yield return StartCoroutine(showBigLevel3Animation());
					
					GameVO.isbigLevel3AnimationShown = true;
					PlayerPrefs.SetInt("isbigLevel3AnimationShown", 1);
				}
				else
				{
					if (!GameVO.isShowBuyAlertInThisGame)
					{
						GameVO.isShowBuyAlertInThisGame = true;
						
						GameVO.showBuyAlert();
					}
				}
			}
			
			p3Btn.controlIsEnabled = true;
		}
	
		p1Btn.controlIsEnabled = true;
	}
	
	/// <summary>
	/// Repeats the world-three branch of Start without the buy alert, so it can be run again while
	/// the scene stays open; the other buttons are left as they are.
	/// </summary>
	public virtual IEnumerator checkLevel3Again()
	{
		int currentLevel = PlayerPrefs.GetInt("currentLevel");
		
		if (currentLevel > (GameVO.level2TotalNum + GameVO.level1TotalNum))
		{
			if (!GameVO.isbigLevel3AnimationShown)
			{
				if (isAllLevel3Star() || GameVO.isBuyLevel3)
				{
					yield return StartCoroutine(showBigLevel3Animation());
					
					GameVO.isbigLevel3AnimationShown = true;
					PlayerPrefs.SetInt("isbigLevel3AnimationShown", 1);
				}
			}
			
			p3Btn.controlIsEnabled = true;
		}
	}
	
	public virtual IEnumerator showBigLevel2Animation()
	{
		// 沙塵滾滾
		SoundManager.instance.playSound(SoundManager.BIGLEVEL_MOVE1);
			
		// The clone replaces the prefab reference in this field, so the later Destroy removes the
		// scene copy.
		fire1_1 = (GameObject) Instantiate(fire1_1);
		fire1_1.animation.Play(fire1_1.animation.clip.name);
		
		yield return new WaitForSeconds(fire1_1.animation.clip.length);
		
		SoundManager.instance.playSound(SoundManager.BIGLEVEL_PONG1);
		
		Destroy(fire1_1);
		
		// 火焚中
		fire1_2 = (GameObject) Instantiate(fire1_2);
		fire1_2.animation.Play(fire1_2.animation.clip.name);
		
		SoundManager.instance.playSound(SoundManager.BIGLEVEL_MOVE2);
			
		yield return new WaitForSeconds(fire1_2.animation.clip.length);
		
		yield return new WaitForSeconds(0.5f);
		
		SoundManager.instance.playSound(SoundManager.BIGLEVEL_PONG2);
		
		// The sand clone is never destroyed and stays in the scene. The whole sequence lasts both
		// clip lengths plus 1.5 seconds.
		sand1 = (GameObject) Instantiate(sand1);
		
		p2.renderer.material = p2_unlock;
		
		level2Txt.Text = getStarCount(2) + "B" + getStarTotal(2);
		
		yield return new WaitForSeconds(1f);
		
		Destroy(fire1_2);
	}
	
	/// <summary>
	/// The same sequence as showBigLevel2Animation, using the world-three objects, material and
	/// text.
	/// </summary>
	public virtual IEnumerator showBigLevel3Animation()
	{
		// 沙塵滾滾
		SoundManager.instance.playSound(SoundManager.BIGLEVEL_MOVE1);
			
		fire2_1 = (GameObject) Instantiate(fire2_1);
		fire2_1.animation.Play(fire2_1.animation.clip.name);
		
		yield return new WaitForSeconds(fire2_1.animation.clip.length);
		
		SoundManager.instance.playSound(SoundManager.BIGLEVEL_PONG1);
		
		Destroy(fire2_1);
		
		// 火焚中
		fire2_2 = (GameObject) Instantiate(fire2_2);
		fire2_2.animation.Play(fire2_2.animation.clip.name);
		
		SoundManager.instance.playSound(SoundManager.BIGLEVEL_MOVE2);
			
		yield return new WaitForSeconds(fire2_2.animation.clip.length);
		
		yield return new WaitForSeconds(0.5f);
		
		SoundManager.instance.playSound(SoundManager.BIGLEVEL_PONG2);
		
		sand2 = (GameObject) Instantiate(sand2);
		
		p3.renderer.material = p3_unlock;
		
		level3Txt.Text = getStarCount(3) + "B" + getStarTotal(3);
		
		yield return new WaitForSeconds(1f);
		
		Destroy(fire2_2);
	}
	
	/// <summary>
	/// Sums the stored stars over the world's global level range. With 15 and 20 levels, world 2
	/// reads keys level16 through level35. Any other bigLevel leaves start and end at 0, so only
	/// "level0" is read. Missing keys add 0.
	/// </summary>
	public virtual int getStarCount(int bigLevel)
	{
		int start = 0;
		int end = 0;
		
		if (bigLevel == 1)
		{
			start = 1;
			end = GameVO.level1TotalNum;
		}
		else if (bigLevel == 2)
		{
			start = GameVO.level1TotalNum + 1;
			end = GameVO.level1TotalNum + GameVO.level2TotalNum;
		}
		else if (bigLevel == 3)
		{
			start = GameVO.level1TotalNum + GameVO.level2TotalNum + 1;
			end = GameVO.level1TotalNum + GameVO.level2TotalNum + GameVO.level3TotalNum;
		}
		
		int starCount = 0;
		
		for (int i = start; i <= end; i++)
		{
			int star = PlayerPrefs.GetInt("level" + i);
			
			starCount = starCount + star;
		}
		
		return starCount;
	}
	
	/// <summary>
	/// The object argument is compared with the runtime's equality operator, so plain int arguments
	/// match. The maximum is three stars per level, and any other value gives -1.
	/// </summary>
	public virtual int getStarTotal(object bigLevel)
	{
		if (RuntimeServices.EqualityOperator(bigLevel, 1))
		{
			return GameVO.level1TotalNum * 3;
		}
		else if (RuntimeServices.EqualityOperator(bigLevel, 2))
		{
			return GameVO.level2TotalNum * 3;
		}
		else if (RuntimeServices.EqualityOperator(bigLevel, 3))
		{
			return GameVO.level3TotalNum * 3;
		}
		else
		{
			return -1;
		}
	}
	
	public virtual IEnumerator shakeCamera()
	{
		for (int i = 0; i < 100; i++)
		{
			var position = p2.transform.localPosition;
			// Sets an absolute x in the range ±0.02 each frame for 100 frames, rather than adding
			// an offset to the current x.
			position.x = Random.Range(-0.02f, 0.02f);
			p2.transform.localPosition = position;
			yield return null;
		}
	}
	
	public virtual IEnumerator zoomAnimation()
	{
		float temp = 0.9f;
		
		while (true)
		{
			var position = mainCamera.transform.localPosition;
			// Each frame keeps 90% of the remaining distance; starting from -5.08, the first frame
			// gives -5.08*0.9 + -1.79*0.1 = -4.751.
			position.z = mainCamera.transform.localPosition.z * temp + mainCameraInitz * (1 - temp);
			mainCamera.transform.localPosition = position;
			
			if (Mathf.Abs(mainCamera.transform.localPosition.z - mainCameraInitz) <= 0.01f)
			{
				break;
			}
			
			yield return null;
		}
	}
	
	public virtual IEnumerator rotateAnimation()
	{
		float temp = 0.9f;
		
		while (true)
		{
			// The same 90% ease applied to y: 260 becomes 255.8 on the first frame. The break
			// comes before the write, so the last value within 0.01 never reaches the transform.
			outCameraCurrentRotation.y = outCameraCurrentRotation.y * temp + outCameraInitRotationY * (1 - temp);
			
			if (Mathf.Abs(outCameraCurrentRotation.y - outCameraInitRotationY) <= 0.01f)
			{
				break;
			}
			
			var rotation = outCamera.transform.localRotation;
			var euler = rotation.eulerAngles;
			euler.y = outCameraCurrentRotation.y;
			rotation.eulerAngles = euler;
			outCamera.transform.localRotation = rotation;
			
			yield return null;
		}
	}
	
	public virtual IEnumerator StartUpdateCamera()
	{
		while (true)
		{
			var aX = Input.acceleration.x;
			var aY = Input.acceleration.y;
			var aZ = Input.acceleration.z;
			
			// This is the tilt angle of gravity in the x-z plane, in degrees. Negative results are
			// shifted into 0..360, then clamped to 180..270 with 225 as the centre. For example,
			// aZ = -1 and aX = 0 gives -90, which becomes 270.
			double degree = (Mathf.Atan2(aZ, aX) * 180.0) / Mathf.PI;
			
			if (degree < 0)
			{
				degree = degree + 360.0;
			}
			
			if (degree <= 180.0)
			{ 
				degree = 180.0;
			}
			else if (degree >= 270)
			{
				degree = 270;
			}
			
			// Pitch stays within 14.19 ± 0.45 degrees, and yaw is 218 plus 1.3 times aY. A degree
			// of 270 with aY of 0 targets (14.64, 218, 0).
			TweenCameraRotation(new Vector3((outCameraInitRotationX + ((float)degree - 225.00f) * 0.01f), ((outCameraInitRotationY + (aY * 1.3f))), (0.0f)));
			
			// The z target stays within -1.79 ± 0.09.
			TweenMainCameraPosition(new Vector3(0.0f, 0.0f, mainCameraInitz + ((float)degree - 225.0f) * 0.002f));
			
			yield return null;
		}
	}
	
	/// <summary>
	/// Moves each world-space Euler axis 10% of the way toward the target per call. The axes are
	/// written one at a time, so y and z read back the rotation already updated by the earlier
	/// axis.
	/// </summary>
	public virtual void TweenCameraRotation(Vector3 to)
	{
		float temp = 0.1f;
		
		float x = to.x * temp + outCamera.transform.rotation.eulerAngles.x * (1 - temp);
		var rotationX = outCamera.transform.rotation;
		var eulerX = rotationX.eulerAngles;
		eulerX.x = x;
		rotationX.eulerAngles = eulerX;
		outCamera.transform.rotation = rotationX;
		
		float y = to.y * temp + outCamera.transform.rotation.eulerAngles.y * (1 - temp);
		var rotationY = outCamera.transform.rotation;
		var eulerY = rotationY.eulerAngles;
		eulerY.y = y;
		rotationY.eulerAngles = eulerY;
		outCamera.transform.rotation = rotationY;
		
		float z = to.z * temp + outCamera.transform.rotation.eulerAngles.z * (1 - temp);
		var rotationZ = outCamera.transform.rotation;
		var eulerZ = rotationZ.eulerAngles;
		eulerZ.z = z;
		rotationZ.eulerAngles = eulerZ;
		outCamera.transform.rotation = rotationZ;
	}
	
	public virtual void TweenMainCameraPosition(Vector3 to)
	{
		float temp = 0.1f;
		
		var position = mainCamera.transform.localPosition;
		// Only z is eased, again by 10% per call; the to.x and to.y values are ignored.
		position.z = to.z * temp + mainCamera.transform.localPosition.z * (1 - temp);
		mainCamera.transform.localPosition = position;
	}
	
	public virtual void returnHomeBtnClick()
	{
		// isOpenAch is set before the main menu loads, so it is already set when that scene
		// starts.
		GameVO.isOpenAch = true;
		SoundManager.instance.playButton();
		SceneManager.instance.StartCoroutine(SceneManager.instance.loadLevel("zMainMenuScene"));
	}
	
	public virtual void bigLevel1Click()
	{
		SoundManager.instance.playButton();
		
		GameVO.currentBigLevel = 1;
		
		SceneManager.instance.StartCoroutine(SceneManager.instance.loadLevel("zLevelScene"));
	}
	
	public virtual void bigLevel2Click()
	{
		SoundManager.instance.playButton();
		
		GameVO.currentBigLevel = 2;
		
		SceneManager.instance.StartCoroutine(SceneManager.instance.loadLevel("zLevelScene"));
	}
	
	public virtual void bigLevel3Click()
	{
		SoundManager.instance.playButton();
		
		// World three stays closed until its unlock effect has played, even if p3Btn is enabled.
		if (GameVO.isbigLevel3AnimationShown == false)
		{
			GameVO.showBuyAlert();
			
			return;
		}
		
		GameVO.currentBigLevel = 3;
		
		SceneManager.instance.StartCoroutine(SceneManager.instance.loadLevel("zLevelScene"));
	}
	
	/// <summary>
	/// Requires exactly three stars on every level of worlds one and two, not world three. It
	/// returns false at the first level that falls short, and returns true when both counts are
	/// zero.
	/// </summary>
	public virtual bool isAllLevel3Star()
	{
		for (int i = 1; i <= (GameVO.level1TotalNum + GameVO.level2TotalNum); i++)
		{
			int star = PlayerPrefs.GetInt("level" + i);
			
			if (star != 3)
			{
				return false;
			}
		}
		
		return true;
	}
	
	public virtual void Main()
	{
	}
}
