/*
 * Draws the text set by Display in a 200-wide centred label that starts a third down the screen
 * and rises rise pixels per second, and destroys itself after duration seconds.
 */
using UnityEngine;

public class FloatingText : MonoBehaviour
{
	public float duration = 1.5f;
	public float rise = 60.0f;
	private string text = string.Empty;
	private float shown;

	void Display(string _text)
	{
		text = _text;
	}

	void Update()
	{
		shown += Time.deltaTime;
		if (shown > duration)
			Destroy(gameObject);
	}

	void OnGUI()
	{
		GUI.Label(new Rect(Screen.width / 2 - 100, Screen.height / 3 - shown * rise, 200, 50), text);
	}
}
