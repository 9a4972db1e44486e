/// <summary>
/// Slides the object sideways with device tilt: y acceleration is filtered at 10% per frame,
/// clamped to ±1 and scaled so full tilt sets x to ±129.
/// </summary>
[System.Serializable]
public class MainMenuBgCartoon : UnityEngine.MonoBehaviour
{
	private double aY = 0;
	public virtual void Update () 
	{
		float lowPassKernelWidthInSeconds = 0.1f;
		aY = UnityEngine.Input.acceleration.y * lowPassKernelWidthInSeconds + aY * (1f - lowPassKernelWidthInSeconds);
		if (aY > 1) 
		{
			aY = 1;
		}
		if (aY < -1) 
		{
			aY = -1;
		}
		double angle = aY * 129;
		UnityEngine.Vector3 localPosition = transform.localPosition;
		localPosition.x = (float)angle;
		transform.localPosition = localPosition;
	}
	public virtual void Main () 
	{
	}
}
