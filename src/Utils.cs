using UnityEngine;

/// <summary>
/// 트랜스폼에 관한 유틸리티
/// </summary>
public static class Utils 
{ 
	//X 좌표만 이동한다. 
	public static void TranslateX(this Transform trans, float x) 
	{
		// Works on localPosition, so the move is relative to the parent, not world space.
		trans.localPosition = trans.localPosition + new Vector3(x, 0, 0);
	} 
	
	
	//Y 좌표만 이동한다. 
	public static void TranslateY(this Transform trans, float y) 
	{
		trans.localPosition = trans.localPosition + new Vector3(0, y, 0);
	} 
	
	
	//X, Y 좌표만 이동한다. 
	public static void TranslateXY(this Transform trans, float x, float y) 
	{
		trans.localPosition = trans.localPosition + new Vector3(x, y, 0);
	} 
	
	
	//로컬 좌표를 지정한다. 
	public static void PositionXYZ(this Transform trans, float x, float y, float z) 
	{
		trans.localPosition = new Vector3(x, y, z);
	} 
	
	
	//오브젝트를 생성하고 부모 아래에 붙인다. 
	public static GameObject Instant(GameObject objOriginal, Vector3 v3, Transform trfParent) 
	{
		// Spawns at v3 in world space. With a parent, v3 is then reapplied as the local position
		// and the scale reset to 1.
		GameObject objInstance = Object.Instantiate(objOriginal, v3, Quaternion.identity) as GameObject;
		// With a null parent, the object stays at world v3 with the prefab's scale.
		if (trfParent != null)
		{
			objInstance.transform.parent = trfParent;
			objInstance.transform.localScale = new Vector3(1, 1, 1);
			objInstance.transform.localPosition = v3;
		}
		return objInstance;
	} 
}
