/*
 * Turns keyboard input into an on-screen controller display. Eight keys each show an up-button
 * sprite, turned to one of eight 45-degree directions, and hide it again on release, while Escape
 * shows a center marker only while it is held. Start hides the button and tilt sprites and fills
 * the tweener array that ShowButtonSprite replays on each press. ShowTiltArrow tilts this whole
 * object and schedules ReturnTilt half a second later to undo it.
 */
using UnityEngine;

public class ControllerUITestCtrl : MonoBehaviour
{
	public GameObject m_buttonSpriteUp;
	public GameObject m_buttonSpriteDwn;
	public GameObject m_TiltR;
	public GameObject m_TiltL;
	public GameObject m_Center;

	private UITweener[] m_arrTweener0;

	// Use this for initialization
	void Start ()
	{
		m_buttonSpriteUp.SetActive( false );
		// Filled once here; ShowButtonSprite loops over this same array on every key press.
		m_arrTweener0 = m_buttonSpriteUp.GetComponentsInChildren<UITweener>();

		m_buttonSpriteDwn.SetActive( false );
		m_TiltR.SetActive( false );
		m_TiltL.SetActive( false );
	}

	// Update is called once per frame
	void Update ()
	{
		// Each key maps to a fixed direction index from 0 to 7, so every index has exactly one
		// key.
		if( Input.GetKeyDown( KeyCode.PageUp ) )			ShowButtonSprite( true, 7 );
		if( Input.GetKeyDown( KeyCode.L ) ) 		ShowButtonSprite( true, 0 );
		if( Input.GetKeyDown( KeyCode.M ) ) 		ShowButtonSprite( true, 1 );
		if( Input.GetKeyDown( KeyCode.B ) ) 		ShowButtonSprite( true, 2 );
		if( Input.GetKeyDown( KeyCode.C ) ) 		ShowButtonSprite( true, 3 );
		if( Input.GetKeyDown( KeyCode.D ) ) 		ShowButtonSprite( true, 4 );
		if( Input.GetKeyDown( KeyCode.F ) ) 		ShowButtonSprite( true, 5 );
		if( Input.GetKeyDown( KeyCode.K ) ) 		ShowButtonSprite( true, 6 );
		if( Input.GetKeyDown( KeyCode.Escape ) ) 	ShowCenterBtn( true );

		// Releasing any mapped key calls the hide path, which ignores the index.
		if( Input.GetKeyUp( KeyCode.PageUp ) )			ShowButtonSprite( false, 7 );
		if( Input.GetKeyUp( KeyCode.L ) ) 		ShowButtonSprite( false, 0 );
		if( Input.GetKeyUp( KeyCode.M ) ) 		ShowButtonSprite( false, 1 );
		if( Input.GetKeyUp( KeyCode.B ) ) 		ShowButtonSprite( false, 2 );
		if( Input.GetKeyUp( KeyCode.C ) ) 		ShowButtonSprite( false, 3 );
		if( Input.GetKeyUp( KeyCode.D ) ) 		ShowButtonSprite( false, 4 );
		if( Input.GetKeyUp( KeyCode.F ) ) 		ShowButtonSprite( false, 5 );
		if( Input.GetKeyUp( KeyCode.K ) ) 		ShowButtonSprite( false, 6 );
		if( Input.GetKeyUp( KeyCode.Escape ) ) 	ShowCenterBtn( false );

	}

	void ShowButtonSprite( bool isUp, int idx )
	{
		if( isUp )
		{
			m_buttonSpriteUp.SetActive( true );

			// Each index step turns 45 degrees in the negative z direction, e.g. idx 2 gives -90
			// and PageUp's idx 7 gives -315.
			Quaternion angelPos = Quaternion.Euler( 0, 0, -1 * 45 * idx );
			m_buttonSpriteUp.transform.localRotation = angelPos;

			for( int i = 0 ; i < m_arrTweener0.Length ; i ++ )
			{
				m_arrTweener0[i].enabled = true;
				// Resetting before PlayForward restarts each tween from its start, even if an
				// earlier press left it mid-way or finished.
				m_arrTweener0[i].ResetToBeginning();
				m_arrTweener0[i].PlayForward();
			}
		}
		else if( m_buttonSpriteUp.activeSelf )
		{
			// Any release hides the sprite, even if another mapped key is still held down.
			m_buttonSpriteUp.SetActive( false );
		}
	}

	public void ShowTiltArrow( bool isLeft )
	{
		Quaternion rota;
		if( isLeft )
		{
			m_TiltL.SetActive( true );
			rota = Quaternion.Euler( 0, 0, 10 );
			// Rotates this object itself, so every child, including the arrows and center marker,
			// tilts with it.
			gameObject.transform.localRotation = rota;
		}
		else
		{
			m_TiltR.SetActive( true );
			rota = Quaternion.Euler( 0, 0, -10 );
			gameObject.transform.localRotation = rota;
		}

		// Invoke finds the method by its string name, so renaming ReturnTilt stops the reset. A
		// second call within half a second adds another pending reset, and the first one to fire
		// resets both sides.
		Invoke( "ReturnTilt", 0.5f ); 
	}

	public void ReturnTilt()
	{
		m_TiltL.SetActive( false );
		m_TiltR.SetActive( false );
		// Hides both arrows and levels the object, whichever side was shown.
		gameObject.transform.localRotation = Quaternion.identity;
	}

	public void ShowCenterBtn( bool isShow )
	{
		m_Center.SetActive( isShow );
	}
}
