using UnityEngine;

/// <summary>
/// 이 레퍼가 붙어있는 오브젝트는 InitialSetting에서 제외된다.
/// </summary>
public class NoInitialSetting : MonoBehaviour {

}
