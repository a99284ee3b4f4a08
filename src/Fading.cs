using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades a full-screen image: BeginFade(1) moves its alpha toward opaque, BeginFade(-1) toward
/// clear, at fadeSpeed per second.
/// </summary>
public class Fading : MonoBehaviour
{
	public Image fadeImage;
	public float fadeSpeed = 0.8f;

	private int fadeDir;

	void Update ()
	{
		if (fadeDir != 0) {
			Color color = fadeImage.color;
			color.a = Mathf.Clamp01 (color.a + fadeDir * fadeSpeed * Time.deltaTime);
			fadeImage.color = color;
		}
	}

	public void BeginFade (int direction)
	{
		fadeDir = direction;
	}
}
