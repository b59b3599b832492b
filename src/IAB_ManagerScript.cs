/*
 * Sends cash purchases and an authorisation request to a billing plugin chosen by
 * GameConfig.sdkType, then credits cash from the shop table when a result callback reports
 * success. The pending request, either a shop index or the marker "Auth", is kept in
 * strLastShopInfosIdx so the shared callbacks know what they are answering. Only one request is
 * tracked at a time. The callbacks are reached by the method names handed to the plugin.
 */
using UnityEngine;

public class IAB_ManagerScript : MonoBehaviour {
	private string strLastShopInfosIdx = "";
	
	// Use this for initialization
	void Start () { }
	
	public void RequestBuyingCash (int nShopInfosIdx) {
		strLastShopInfosIdx = nShopInfosIdx.ToString();
		ShopInfo si = ResManager.GetShopInfo(nShopInfosIdx);
		Debug.Log ("RequestBuyingCash for ShopInfosIdx : " + nShopInfosIdx + "IAB_ID : " + si.IAB_ID);
		
		// Off Android, and for the SDK type without a plugin call, cash is credited at once with
		// no billing step. An sdkType with no branch here makes the request do nothing.
		if ( GameConfig.IsAndroid() ) {
			if ( GameConfig.sdkType == SDKType.Naver ) {
				IncreaseCash(nShopInfosIdx.ToString());
			}
			else if ( GameConfig.sdkType == SDKType.HeYouXi ) {
				CmBillingAndroid.Instance.DoBilling(true, true, si.IAB_ID, "", "IAB_Manager", "OnSoftBillingResult");
			}
			else if ( GameConfig.sdkType == SDKType.AiYouXi ) {
				AiYouXiBilling.Instance.DoBilling(si.IAB_ID, "");
			}
		}
		else {
			IncreaseCash(nShopInfosIdx.ToString());
		}
	}

	public void RequestAuth() {
		strLastShopInfosIdx = "Auth";
		Debug.Log ("Request Auth");
		if ( GameConfig.IsAndroid() ) {
			if ( GameConfig.sdkType == SDKType.HeYouXi ) {
				CmBillingAndroid.Instance.DoBilling(true, false, "007", "", "IAB_Manager", "OnAuthResult");	
			}
			else if ( GameConfig.sdkType == SDKType.AiYouXi ) {
				AiYouXiBilling.Instance.DoBilling("5094408", "");
			}					
		}
		else {
			// Without a platform billing step, authorisation succeeds at once.
			GameObject.Find("GameMan").GetComponent<GameMan>().AfterAuth(true);
		}
	}
	
	private void OnAuthResult(string result) {
		Debug.Log ("BillingResult=" + result);
		string[] resultStrs = result.Split('|');
		// Expects at least two '|'-separated fields, with field 1 equal to "1" on success; a
		// result without a '|' makes resultStrs[1] throw IndexOutOfRangeException.
		if ( "1" == resultStrs[1] ) {
			GameObject.Find("GameMan").GetComponent<GameMan>().AfterAuth(true);
		}
		else {
			GameObject.Find("GameMan").GetComponent<GameMan>().AfterAuth(false);
		}
	}
	
	private void OnSoftBillingResult(string result) {
		Debug.Log ("BillingResult=" + result);
		string[] resultStrs = result.Split('|');
		if ( "1" == resultStrs[1] ) {
			IncreaseCash(strLastShopInfosIdx);
		}
	}
	
	private void OnAiYouXiBillingResult(string result) {
		Debug.Log ("Billing Result : " + result);
		// This callback answers both purchases and auth, so the stored marker decides which. Here
		// the result is compared as a whole string, not split.
		if ( strLastShopInfosIdx == "Auth") {
			GameObject.Find("GameMan").GetComponent<GameMan>().AfterAuth(result == "1");
		}
		else {
			if ( result == "1" ) {
				IncreaseCash(strLastShopInfosIdx);
			}
		}
	}

	/*
	 * Increase Cash!
	 */	
	public void IncreaseCash(string strShopInfosIdx) {
		// Convert.ToInt32 throws FormatException on a non-numeric string such as the "Auth"
		// marker, so this must only receive a shop index.
		int nShopInfosIdx = System.Convert.ToInt32(strShopInfosIdx);
			
		Debug.Log ("Increase Cash Called with " + nShopInfosIdx);			
		
		ShopInfo si = ResManager.GetShopInfo(nShopInfosIdx);
				
		// Adds the slot's CashCount and writes the save immediately so the credit is persisted.
		ResManager.userData.UserCash += si.CashCount;
		ResManager.WriteSaveData();
		
		Debug.Log (si.IAB_ID + " RMB" + si.CashPrice);
	}
}
