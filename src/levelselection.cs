using UnityEngine;

public class levelselection : MonoBehaviour
{
	//the collected-animal objects that a pickup shows
	public static GameObject[] Objects;
	public GameObject[] animals;

	//a scene can't set a static, so the wired array is handed on here
	void Awake ()
	{
		Objects = animals;
	}
}
