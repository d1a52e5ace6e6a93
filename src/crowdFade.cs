using UnityEngine;

/// <summary>
/// On CrowdNoise: the crowd swells when a sprint starts and after a qualifying field attempt, then
/// settles back to its resting volume.
/// </summary>
public class crowdFade : MonoBehaviour {

	public float restVolume = 0.3f;

	void startFadeAudioCrowd(bool fade) {
		swell(2f);
	}

	void startFadeAudioCrowd100m(bool fade) {
		swell(6f);
	}

	void swell(float hold) {
		LeanTween.value(gameObject, setVolume, restVolume, 1f, 0.5f);
		LeanTween.value(gameObject, setVolume, 1f, restVolume, 1.5f).setDelay(0.5f + hold);
	}

	void setVolume(float volume, float ratio) {
		GetComponent<AudioSource>().volume = volume;
	}
}
