/// <summary>
/// Value bundle handed to the audio player; the parameterless constructor starts on the Epoch song
/// and Intro layer, with no combat and full menu low-pass.
/// </summary>
public struct MusicState
{
	public Song scene;

	public SceneLayer sceneLayer;

	public double combat;

	public double menuLowPass;

	public bool noTransition;

	public bool ignoreSeekSpeed;

	public MusicState()
	{
		scene = Song.Epoch;
		sceneLayer = SceneLayer.Intro;
		combat = 0.0;
		menuLowPass = 1.0;
		noTransition = false;
		ignoreSeekSpeed = false;
	}
}
