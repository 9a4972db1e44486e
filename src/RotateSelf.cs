/// <summary>
/// Spins the object about z by speed * 4 degrees every frame.
/// </summary>
[System.Serializable]
public class RotateSelf : UnityEngine.MonoBehaviour
{
	public float speed = 0;
	public virtual void Update () 
	{
		transform.Rotate(0, 0, speed * 4);
	}
	public virtual void Main () 
	{
	}
}
