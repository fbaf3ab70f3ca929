/// <summary>
/// Two camera view choices, front and side, valued 0 and 1.
/// </summary>
public enum CameraViewType
{
	FrontCamera,
	SideCamera
}
