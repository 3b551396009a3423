/*
 * Drives one stage button. Init stores the stage number, then enables the button or darkens its
 * sprites depending on GameStepSystem's highest reachable stage, and registers Onclick. Onclick
 * records the chosen stage and triggers the scene move on the same object.
 */
using UnityEngine;

public class GameStep : MonoBehaviour
{
	int value;
	readonly Color lockColor = new Color(0, 0, 0, 255);
	readonly Color unlockColor = new Color(255, 255, 255, 255);

	public void Init(int gameStepNum)
	{
		value = gameStepNum;

		// Equal counts as reachable, e.g. a maximum of 3 unlocks stages 0 to 3.
		if(value <= GameStepSystem.Instance.possibleMaxGameStep)
		{
			UnLock();
		}
		else
		{
			Lock();
		}

		EventDelegate uiButtonAddEvent = new EventDelegate(Onclick);
		// Each Init call adds another delegate, so calling it twice registers Onclick twice.
		this.gameObject.GetComponent<UIButton>().onClick.Add(uiButtonAddEvent);
	}

	public void Disable()
	{
	}

	public void Enable()
	{
	}

	public void Onclick()
	{
		GameStepSystem.Instance.SetCurrentGameStep(value);
		this.gameObject.GetComponent<MoveScene>().MoveSceneCall();
	}

	public void Lock()
	{
		gameObject.GetComponent<UIButton>().enabled = false;
		// Only direct children are recolored; deeper descendants keep their color.
		for (int i = 0; i < gameObject.transform.childCount; i++)
		{
			Transform child = gameObject.transform.GetChild(i);

			if(child.gameObject.GetComponent<UISprite>())
				child.gameObject.GetComponent<UISprite>().color = lockColor;
		}

	}

	public void UnLock()
	{
		gameObject.GetComponent<UIButton>().enabled = true;
		for (int i = 0; i < gameObject.transform.childCount; i++)
		{
			Transform child = gameObject.transform.GetChild(i);
			
			if(child.gameObject.GetComponent<UISprite>())
				child.gameObject.GetComponent<UISprite>().color = unlockColor;
		}
	}
}
