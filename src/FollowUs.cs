/*
 * Opens the URL field in the system browser when clicked.
 */
using UnityEngine;

public class FollowUs : MonoBehaviour 
{
    public string URL = "https://social.example/studio";

	public void OnClick()
	{
        Application.OpenURL(URL);
	}
}
