/*
 * Activates its own GameObject whenever OpenDig is called.
 */
using UnityEngine;

public class PlayEndDig : MonoBehaviour
{
	public PlayEndDig()
	{
	}

	public void OpenDig(int scorepoint)
	{
		gameObject.SetActive(true);
	}
}
