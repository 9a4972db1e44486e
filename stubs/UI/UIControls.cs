// Stand-in for the UI library's controls (global namespace): buttons that invoke a script's
// method when tapped, a toggle button, a scroll list, sprite text and a simple sprite.
using UnityEngine;

public interface IUIObject
{
	GameObject gameObject { get; }
}

public class UIButton : MonoBehaviour, IUIObject
{
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	public bool controlIsEnabled = true;

	// What a finger on the button does: the named method of the script runs, a coroutine one as a
	// coroutine.
	public virtual void Tap()
	{
		if (!controlIsEnabled || string.IsNullOrEmpty(methodToInvoke) || scriptWithMethodToInvoke == null) return;
		Engine.Call(scriptWithMethodToInvoke, Engine.Method(scriptWithMethodToInvoke, methodToInvoke));
	}
}

public class UIStateToggleBtn : UIButton
{
	public string StateName = "unselected";

	public void SetToggleState(string stateName) { StateName = stateName; }

	public override void Tap()
	{
		if (!controlIsEnabled) return;
		StateName = StateName == "selected" ? "unselected" : "selected";
		base.Tap();
	}
}

public class UIScrollList : MonoBehaviour
{
	// The part that moves as the list scrolls; the list's items hang under it.
	public Transform mover;
	float length = 3;
	float position;

	public float ScrollPosition { get { return position; } }

	public IUIObject CreateItem(GameObject prefab)
	{
		GameObject item = (GameObject)Object.Instantiate(prefab);
		item.transform.parent = mover;
		return new Item { gameObject = item };
	}

	public void ScrollListTo(float pos)
	{
		position = pos;
		mover.localPosition = new Vector3(0, -pos * length, 0);
	}

	// A drag past either end carries the items that far beyond it before they spring back.
	public void Drag(float past)
	{
		float end = past > 0 ? 1 : 0;
		mover.localPosition = new Vector3(0, -(end + past) * length, 0);
	}

	class Item : IUIObject
	{
		public GameObject gameObject { get; set; }
	}
}

public class SpriteText : MonoBehaviour
{
	string text = "";

	public string Text
	{
		get { return text; }
		set
		{
			if (text != value) Engine.Print("text " + name + " " + value);
			text = value;
		}
	}
}

public class SimpleSprite : MonoBehaviour
{
	public void SetLowerLeftPixel(Vector2 lowerLeft) { Engine.Print("sprite " + name + " frame " + lowerLeft.x + "," + lowerLeft.y); }
}
