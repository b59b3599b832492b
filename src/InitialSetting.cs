/*
 * At scene start, visits every active GameObject except those carrying NoInitialSetting or listed
 * in ignoreObj, plus the forced list. On each it sets one duration on every NGUI tween component,
 * sets UILabel font style to normal, and rewires click-triggered UIPlayTween components. Click
 * tweens are retargeted at this container, which gets its own TweenPosition lasting clickDelay.
 * They also gain a click sound whose volume follows the saved effect-sound setting. Objects
 * created after Start are not processed.
 */
using UnityEngine;

/// <summary>
/// 컨테이너에 달려 심플리트윈과 트윈애니메이션의 default값을 설정하고, 사운드를 부가한다.
/// </summary>
public class InitialSetting : MonoBehaviour {
	
	public AudioClip clickSound;
	public float tweenDuration = 0.1f;
	public float clickDelay = 0.05f;
	
	public GameObject[] unconditionalAddObj;
	public GameObject[] ignoreObj;
	
	private GameObject[] allObj;
	
	void Awake() {
	}
	
	// Use this for initialization
	void Start () {
		allObj = FindObjectsOfType(typeof(GameObject)) as GameObject[];
		
		foreach (GameObject obj in allObj) {
			if ( obj.GetComponent<NoInitialSetting>() != null ) continue;
			if ( IsInIgnoreObj(obj) ) continue;
				
			SetTweenAnimation(obj);
			SetFont(obj);

		}
		
		// Objects in unconditionalAddObj are processed even if they carry NoInitialSetting or are
		// in ignoreObj. One also found by the scan is processed twice and gets a second
		// UIPlaySound.
		foreach (GameObject unconditionalObj in unconditionalAddObj) {
			SetTweenAnimation(unconditionalObj);
			SetFont(unconditionalObj);
		}
		
		// Drops the array so the scanned objects are no longer referenced once setup is done.
		allObj = null;
		
		//container tweenposition의 delay(duration) 설정
		gameObject.AddComponent("TweenPosition");
		gameObject.GetComponent<TweenPosition>().duration = clickDelay;
		
	}
	
	private bool IsInIgnoreObj(GameObject targetObj) {
		bool isIn = false;
		// Reference comparison; an empty ignoreObj skips nothing.
		foreach (GameObject obj in ignoreObj) {
			if ( targetObj == obj ) { 
				isIn = true;
				break;
			}
		}
		
		return isIn;
	}
	
	private void SetTweenAnimation(GameObject targetObj) {
		#region null 레퍼런스 설정
		if (targetObj.GetComponent<TweenAlpha>() != null){ 
			targetObj.GetComponent<TweenAlpha>().duration = tweenDuration;
		}
		if (targetObj.GetComponent<TweenColor>() != null){ 
			targetObj.GetComponent<TweenColor>().duration = tweenDuration;
		}
		if (targetObj.GetComponent<TweenHeight>() != null){ 
			targetObj.GetComponent<TweenHeight>().duration = tweenDuration;
		}
		if (targetObj.GetComponent<TweenOrthoSize>() != null){ 
			targetObj.GetComponent<TweenOrthoSize>().duration = tweenDuration;
		}
		if (targetObj.GetComponent<TweenPosition>() != null){ 
			targetObj.GetComponent<TweenPosition>().duration = tweenDuration;
		}
		if (targetObj.GetComponent<TweenRotation>() != null){ 
			targetObj.GetComponent<TweenRotation>().duration = tweenDuration;
		}
		if (targetObj.GetComponent<TweenScale>() != null){ 
			targetObj.GetComponent<TweenScale>().duration = tweenDuration;
		}
		if (targetObj.GetComponent<TweenTransform>() != null){ 
			targetObj.GetComponent<TweenTransform>().duration = tweenDuration;
		}
		if (targetObj.GetComponent<TweenVolume>() != null){ 
			targetObj.GetComponent<TweenVolume>().duration = tweenDuration;
		}
		if (targetObj.GetComponent<TweenWidth>() != null){ 
			targetObj.GetComponent<TweenWidth>().duration = tweenDuration;
		}
		#endregion
		
		#region true레퍼면 클릭사운드 부가, 이동버튼 제외
		if (targetObj.GetComponents<UIPlayTween>() != null) {
			UIPlayTween[] tweenArray = targetObj.GetComponents<UIPlayTween>();
			foreach (UIPlayTween eachTween in tweenArray) {
				if (eachTween.trigger == AnimationOrTween.Trigger.OnClick) {
					eachTween.tweenTarget = gameObject; //container tweenposition의 delay를 사용하도록 하려고
					eachTween.includeChildren = false; //부모의 tweenscale을 대표로 쓴다.
					eachTween.playDirection = AnimationOrTween.Direction.Forward;
					eachTween.resetOnPlay = true;
					//클릭시 사운드 부가
					if ( clickSound != null ) {
						// The two move buttons are excluded by exact name, so renaming them in the
						// scene would give them a click sound.
						if ( targetObj.name != "Container_Button_Move_Right" && targetObj.name != "Container_Button_Move_Left" ) {
							targetObj.AddComponent("UIPlaySound");
							targetObj.GetComponent<UIPlaySound>().audioClip = clickSound;
							if ( ResManager.userData.PlayEffectSound == true ) {
								targetObj.GetComponent<UIPlaySound>().volume = 1f;
							}
							else {
								targetObj.GetComponent<UIPlaySound>().volume = 0f;
							}
						}
					}	
				}
			}
		}
		#endregion
	}
	
	private void SetFont(GameObject targetObj) {
		// Only a label on the object itself is changed, not labels on its children.
		if (targetObj.GetComponent<UILabel>() != null) {
			targetObj.GetComponent<UILabel>().fontStyle = FontStyle.Normal;
		}
	}
}
