/*
 * Lowers the attached AudioSource's volume when DuckMusicForTime is called, then ramps it linearly
 * back to its starting volume. Awake copies the inspector settings and the source into static
 * fields. Start records the starting volume and derives the ducked volume from it. Each
 * FixedUpdate then advances a small state machine from SetToDuck to Ducked to NotDucking. Because
 * all of this state is static, the last instance to wake supplies the source and settings for
 * every caller.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class MusicDucker : MonoBehaviour
{
	#region Variables
	static PlaylistController.AudioDuckingMode duckingMode;
	static float timeToStartUnducking;
	static float timeToFinishUnducking;
	static float statDuckedTimePercentage;
	public static float statDuckedVolumeMultiplier;
	
	public float duckedVolumeMultiplier = .5F;
	public int duckedTimePercentage = 50;
	

	static float originalMusicVolume;
	static float initialDuckVolume;
	static float duckRange;

	static AudioSource statAudio;
	#endregion
	#region Core unity
	void Awake()
	{
		useGUILayout = false;
	    duckingMode = PlaylistController.AudioDuckingMode.NotDucking;
		statDuckedTimePercentage = duckedTimePercentage * .01F;
		statDuckedVolumeMultiplier = duckedVolumeMultiplier;
		 
		statAudio = audio;
	}
	#endregion
	#region Initialization
	void Start()
	{
		SetDuckProperties();
	}
	#endregion
	#region Fixed update Cycle
	void FixedUpdate()
	{
		AudioDucking();
	}
	#endregion
	#region Ducking Logic
	void AudioDucking()
	{
		switch (duckingMode)
	        {
	            case PlaylistController.AudioDuckingMode.NotDucking: { break; }
				case PlaylistController.AudioDuckingMode.SetToDuck:
	            {
					ActiveAudio.volume = initialDuckVolume;
					duckingMode = PlaylistController.AudioDuckingMode.Ducked;
	                break;
	            }

	            case PlaylistController.AudioDuckingMode.Ducked:
	            {
					if (Time.time >= timeToFinishUnducking)
					{
						ActiveAudio.volume = originalMusicVolume;
						duckingMode = PlaylistController.AudioDuckingMode.NotDucking;
					}
					else if(Time.time >= timeToStartUnducking)
					{
						// The volume rises linearly. For example, with volume 1, multiplier .5 and
						// a 4 s duck at 50%, unducking runs from 2 s to 4 s, so at 3 s the volume
						// is .5 + .5 * .5 = .75.
						ActiveAudio.volume = initialDuckVolume +
							(((Time.time - timeToStartUnducking) / (timeToFinishUnducking - timeToStartUnducking)) * duckRange);
					}
	              break;
	            }
	        }
	}
	#endregion
	#region Ducking Public Functions

	public static void DuckMusicForTime( float duckLength, float pitch)
	{
		// A clip at pitch 2 plays twice as fast, so a 2 s clip ducks for 1 s.
		float realDuckTime = duckLength / pitch;
		duckingMode = PlaylistController.AudioDuckingMode.SetToDuck;
		
		timeToFinishUnducking = Time.time + realDuckTime;
		timeToStartUnducking = Time.time + (realDuckTime * statDuckedTimePercentage);
	}
	#endregion
	#region Public Accessors
	public static AudioSource ActiveAudio
	{
		get
		{
			return statAudio;
		}
	}
	#endregion
	#region Helpers
	static void SetDuckProperties()
	{
		originalMusicVolume = ActiveAudio.volume;
		
        initialDuckVolume = statDuckedVolumeMultiplier * originalMusicVolume;

        duckRange = originalMusicVolume - initialDuckVolume;
	}
	#endregion
}
