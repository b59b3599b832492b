/*
 * Shows one tutorial panel chosen by type and remembers that panel and type so CloseTutorial can
 * hide it; each opening is registered with the EscapeManager.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour {

	public enum Tutorial_Type{
		Empty = 0,
		Boosters,
		LevelUp,
		Costume
	}

	public GameObject panelFree;
	public GameObject panelBooster;
	public GameObject panelFacebookLogin;
	public GameObject panelLevelUp;
	public GameObject panelCostume;
	public LayerMask layerMaskEverything;

	private GameObject panelLast;
	public Tutorial_Type lastType;
	private EscapeManager escapeManager;

	private void Start(){
		lastType = Tutorial_Type.Empty;
		escapeManager = GameObject.Find ("EscapeManager").GetComponent<EscapeManager> ();
	}
	
	public void OpenTutorial(Tutorial_Type tt){
		lastType = tt;
		// Empty has no case, so it keeps panelLast as it was and shows the previously opened panel
		// again.
		switch (tt) {
			case Tutorial_Type.Boosters:
				panelLast = panelBooster;
				break;
			case Tutorial_Type.Costume:
				panelLast = panelCostume;
				break;
			case Tutorial_Type.LevelUp:
				panelLast = panelLevelUp;
				break;
		}
		panelLast.SetActive (true);
		escapeManager.AddUIObj ();
	}

	public void CloseTutorial(){
		// Does nothing if no tutorial was ever opened.
		if (panelLast == null)
			return;
		lastType = Tutorial_Type.Empty;
		panelLast.SetActive (false);
	}


}
