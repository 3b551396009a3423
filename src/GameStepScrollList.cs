/*
 * Awake loads GameStepSystem's state, then builds one stage button per stage from a Resources
 * prefab. The buttons are numbered from 0 and parented under this object.
 */
using UnityEngine;

public class GameStepScrollList : MonoBehaviour
{
	public UIDraggableCamera dragCamera;
	private readonly string perfabGameStepIconpath = "Ui/GameStep";

	public void InitList()
	{
		for (int i = 0; i < GameStepSystem.TotalGameStepNum; i++)
		{
			Object PrefabGameStep = Resources.Load(perfabGameStepIconpath);
			GameObject gameObjectClone = Object.Instantiate(PrefabGameStep) as GameObject;
			gameObjectClone.GetComponent<UIDragCamera>().draggableCamera = dragCamera;
			gameObjectClone.GetComponent<GameStep>().Init(i);
			gameObjectClone.transform.parent = this.gameObject.transform;
			// Set after parenting, so this places the button at the world origin.
			gameObjectClone.transform.position = new Vector3(0, 0, 0);
			gameObjectClone.transform.localScale = new Vector3(1, 1, 1);
		}
	}

	void Awake()
	{
		// Must run before InitList, because each GameStep.Init reads possibleMaxGameStep.
		GameStepSystem.Instance.Load();
		InitList();
	}
}
