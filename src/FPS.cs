/*
 * Counts Update calls and, each second in the Start coroutine, copies the count to fps and resets
 * it; OnGUI draws fps and the target rate.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FPS : MonoBehaviour {

	public int fps;
	private int count;
	
	virtual public IEnumerator Start() {
		Application.targetFrameRate = -1;
		while (true) {
			fps = count;
			count = 0;
			yield return new WaitForSeconds(1);
		}
	}
	
	virtual public void Update() {
		count++;
	}
	
	virtual public void OnGUI() {
		GUI.Label(new Rect(0,0,100,100),fps+" "+Application.targetFrameRate);
	}

	virtual public void Main () {}
}
