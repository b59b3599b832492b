/*
 * Plays a short timed sequence of splash objects, picked by SDK type, and then loads the
 * Scene_MainUI scene.
 */
using UnityEngine;
using System.Collections;

public class SplashManager : MonoBehaviour {

    public GameObject objAiyouxi;
    public GameObject objLenovo;
    public GameObject objGarroRia;
    public GameObject objObtatia;
	
	void Awake()
    {
        // For the two SDK types handled here, Awake leaves only the first splash visible; for any
        // other type, the objects keep their scene state.
        if (GameConfig.sdkType == SDKType.HeYouXi)
        {
            objAiyouxi.SetActive(false);
            objLenovo.SetActive(false);
            objGarroRia.SetActive(true);
            objObtatia.SetActive(false);
        }
        else if (GameConfig.sdkType == SDKType.AiYouXi)
        {
            objAiyouxi.SetActive(true);
            objLenovo.SetActive(false);
            objGarroRia.SetActive(false);
            objObtatia.SetActive(false);
        }
    }
	
	IEnumerator Start () 
	{
        // Only this SDK type gets an extra one-second splash before the shared sequence, which
        // then takes about 2.2 seconds.
        if (GameConfig.sdkType == SDKType.AiYouXi)
        {
            yield return new WaitForSeconds(1.0f);
            objAiyouxi.SetActive(false);
            objGarroRia.SetActive(true);
        }

        yield return new WaitForSeconds(1.0f);
		
		objGarroRia.SetActive(false);
		objLenovo.SetActive(true);
		
		yield return new WaitForSeconds(1.0f);
		
		objLenovo.SetActive(false);
		objObtatia.SetActive(true);
		
		yield return new WaitForSeconds(0.2f);
		
		Application.LoadLevel("Scene_MainUI");
	}
	
	void Update () 
	{
	
	}
}
