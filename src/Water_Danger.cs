using UnityEngine;

/// <summary>
/// The rising water. A scene starts it at the height stored as "WaterLevel", where one is stored.
/// </summary>
public class Water_Danger : MonoBehaviour
{
	public float speed = 0.1f;
	public bool isPaused;

	void Start()
	{
		if (PlayerPrefs.HasKey("WaterLevel"))
		{
			Vector3 position = transform.position;
			position.y = PlayerPrefs.GetFloat("WaterLevel");
			transform.position = position;
		}
	}

	void Update()
	{
		if (!isPaused)
		{
			transform.position += Vector3.up * speed * Time.deltaTime;
		}
	}

	public void waterPause()
	{
		isPaused = true;
	}

	public void waterPlay()
	{
		isPaused = false;
	}
}
