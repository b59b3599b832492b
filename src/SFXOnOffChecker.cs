using UnityEngine;

public class SFXOnOffChecker : MonoBehaviour {
	
	// Use this for initialization
	void Start () 
	{
		// Runs once at start; toggling the option later does not unmute sources already set up
		// here.
		if (false == ResManager.userData.PlayEffectSound)
		{
			AudioSource[] srcs = GetComponents<AudioSource>();

			foreach (AudioSource src in srcs)
			{
				src.mute = true;
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
