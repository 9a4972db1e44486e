/*
 * Plays a six-frame sprite animation that starts two seconds after Start and repeats after
 * five-second pauses. Each frame it also smooths device tilt to slide the object sideways.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class AnubisiCartoon : MonoBehaviour {
	private int defaultLength = 415;
	private int index = 0;
	private SimpleSprite sprite;
	public virtual void Start () {
		sprite = gameObject.GetComponent(typeof(SimpleSprite)) as SimpleSprite;		
		StartCoroutine (Play ());
	}
	public virtual IEnumerator Play(){
		index = 0;
		int y, x;
		// Delay 2s and start
		yield return new WaitForSeconds (2);
		while (true) {
			while(true){
				if(index == 6){
					index = 0;
					break;
				}
				y = index / 3;
				x = index % 3;
				// Frames sit three per row: index 4 gives x = 1, y = 1, so pixel (415, 830).
				sprite.SetLowerLeftPixel(new Vector2(defaultLength * x, (y + 1) * defaultLength));
				index ++;
				yield return new WaitForSeconds (0.08f);
			}
			yield return new WaitForSeconds (5);
		}

	}
	private double aY = 0f;
	public virtual void Update() 
	{
		float filterFactor = 0.1f;
		// Blends 10% new reading into 90% old, damping jitter.
		aY = Input.acceleration.y * filterFactor + aY * (1.0f - filterFactor);    
		if (aY > 1)
			aY = 1;
		if (aY < -1)
			aY = -1;
		// Clamped aY in [-1, 1] maps x to between -320 and -160.
		double position = -240 - aY * 80;
		transform.localPosition = new Vector3((float)position, transform.localPosition.y, transform.localPosition.z);
	}
	public virtual void Main()
	{
		
	}
}
