using UnityEngine;

/// <summary>
/// The user's touch handler: begin0 fires when the pointer goes down, move0 on every later frame
/// it stays down, with dx and dy measured from where it went down. While m_isCutInput is set
/// neither fires.
/// </summary>
public class TouchEvent : MonoBehaviour {
	public delegate void TouchHandler(string type, int id, float x, float y, float dx, float dy);

	public event TouchHandler begin0;
	public event TouchHandler move0;

	public bool m_isCutInput = false;

	private float firstx, firsty;

	void Update () {
		if (m_isCutInput)
			return;

		float x = Input.mousePosition.x;
		float y = Input.mousePosition.y;
		if (Input.GetMouseButtonDown(0))
		{
			firstx = x;
			firsty = y;
			if (begin0 != null)
				begin0("begin", 0, x, y, 0f, 0f);
		}
		else if (Input.GetMouseButton(0))
		{
			if (move0 != null)
				move0("move", 0, x, y, x - firstx, y - firsty);
		}
	}
}
