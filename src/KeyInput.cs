/*
 * Polls touch and keyboard into one pending input state that game code reads with GetTouch.
 * UpdateFrame must run every frame. It reloads the control-side settings from the save data, ages
 * the pending input, and clears it once 0.3 s pass without it being consumed. Escape takes
 * priority over touch, and the A, D and S keys are only checked when there is not exactly one
 * touch.
 */
using UnityEngine;

public static class KeyInput
{
	static bool m_bReadData = false;
		
	static bool m_bRight;
	static bool m_bLeft;
	
	static float m_fScreenWidthQuarter;
	
	public enum Type
	{
		None,
		Escape,
		Left,
		Right,
		Down
	}
	
	static Type inputState;
	public static float fElapsedTime = 0;
	
	public static void UpdateFrame()
	{
		m_bRight = ResManager.userData.RightControl;
		m_bLeft = ResManager.userData.LeftControl;
		// Screen.width / 4 is integer division done before the float conversion, so a width of
		// 1081 gives 270.
		m_fScreenWidthQuarter = Screen.width / 4;		
		m_bReadData = true;	
		fElapsedTime += Time.deltaTime;
		
		if(fElapsedTime >= 0.3f)
		{
			if(inputState != Type.None)
			{
				ResetTouch();
			}
		}
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			inputState = Type.Escape;
		}
		else if (Input.touchCount == 1) 
		{
			if(Input.GetTouch (0).phase == TouchPhase.Began)
			{
				Vector2 touch = Input.GetTouch(0).position;
				// Only touches on the lower half count, since touch y is measured from the bottom
				// of the screen.
				if ( touch.y < Screen.height / 2) 
				{
					// Right-only layout splits the right half at the three-quarter mark. With
					// width 720, x from 360 to 540 is Left and above 540 is Right; touches on the
					// left half are ignored.
					if (m_bRight == true && m_bLeft == false ) 
					{
						if(touch.x > Screen.width / 2) 
						{
							if (touch.x < m_fScreenWidthQuarter * 3) 
							{
								SetInputState(Type.Left);
							} 
							else 
							{
								SetInputState(Type.Right);
							}
						}
					} 
					else if (m_bRight == false && m_bLeft == true ) 
					{
						// Left-only layout mirrors that on the left half. With width 720, x below
						// 180 is Left and 180 to 360 is Right.
						if(touch.x < Screen.width / 2) 
						{
							if (touch.x < m_fScreenWidthQuarter) 
							{
								SetInputState(Type.Left);
							} 
							else 
							{
								SetInputState(Type.Right);
							}
						}
						
					}
					else 
					{
						// With both sides or neither enabled, each half of the screen maps to its
						// own direction.
						if ( touch.x < Screen.width / 2) 
						{
							SetInputState(Type.Left);
						} 
						else 
						{
							SetInputState(Type.Right);
						}
					}
				}			
			}
		}
		
		//PC mode 추가
		else if(Input.GetKeyDown(KeyCode.D))
		{
			SetInputState(Type.Right);
		}
		else if(Input.GetKeyDown(KeyCode.A))
		{
			SetInputState(Type.Left);
		}
		else if(Input.GetKeyDown(KeyCode.S))
		{
			SetInputState(Type.Down);
		}
	}
	public static void SetInputState(Type setValue)
	{
		inputState = setValue;
		// Setting a state restarts the 0.3 s timeout.
		fElapsedTime = 0.0f;
	}
	
	public static void ResetTouch()
	{
		fElapsedTime = 0.0f;
		inputState = Type.None;
	}
	
	public static Type GetTouch(bool bReset)
	{
		// With bReset false the state stays pending and can be read again until it times out.
		Type returnState = inputState;
		
		if(bReset)
		{
			ResetTouch();
		}
		
		return returnState;		
	}
}
