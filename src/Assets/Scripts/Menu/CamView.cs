/// <summary>
/// Train camera views, one camera each; only FreeOrbit starts on.
/// </summary>
public enum CamView
{
	EndCam,
	FreeOrbit,
	DriveView,
	SideView,
	TopView
}
