/*
 * Each run of OnClick toggles a looping siren sound and a lights object together; Start and Update
 * are empty.
 */
using UnityEngine;

public class SirenAndLights : MonoBehaviour {

	public bool onOff;
	public AudioSource sirenAudioSource;
	public IsPressedButton sirenButton;
	public GameObject SirenLights;
	
	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnClick()
	{
		onOff = !onOff;
		if(onOff)
		{
			sirenAudioSource.Play();
			sirenAudioSource.loop = true;
			SirenLights.SetActive(true);
		}
		else
		{
			sirenAudioSource.Stop();
			sirenAudioSource.loop = false;
			SirenLights.SetActive(false);
		}
	}

}
