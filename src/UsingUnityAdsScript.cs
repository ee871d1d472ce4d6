/*
 * Shows Unity Ads and acts on the result: the rewarded call grants adsGold, the continue call
 * resumes play or ends the game, and the default call only shows the result. All three print the
 * result to txt.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class UsingUnityAdsScript : MonoBehaviour {
	
	[SerializeField]
	private Text txt;

	private string adsGold;

	[SerializeField]
	private HomeManger hMgr;

	// Use this for initialization
	void Awake () {
		Advertisement.Initialize( "YOUR_UNITY_ADS_GAME_ID", true );
		// Read once here, so later changes to hMgr.adsGold are not seen.
		adsGold = hMgr.adsGold;
	}


	
	public void ShowAdsReward()
	{
		// Blocks a second press. The flag is set here but not cleared in this class, so another
		// component must reset it.
		if(hMgr.isClickAddGoldBtns.Equals(true))return;
		hMgr.isClickAddGoldBtns = true;

		// The five readiness checks run in the same frame with no wait between them.
		for(int i = 0; i < 5; i++){
			bool adsReady = Advertisement.IsReady();	
			if(adsReady.Equals(true)){
				Advertisement.Show ("rewardedVideoZone", new ShowOptions(){resultCallback = result =>{
						txt.text = result.ToString();
	
						// The result's text is compared to "Finished"; only a completed view pays
						// out.
						if (result.ToString().Equals ("Finished")) {
							hMgr.AdsGoldShow(adsGold);
							hMgr.GoldUpdate(adsGold);
							
						}
				}});
				break;
			}
		}
	}

	public void ShowAdsContinue()
	{
		if(hMgr.isClickAddGoldBtns.Equals(true))return;
		hMgr.isClickAddGoldBtns = true;

		for(int i = 0; i < 5; i++){
			bool adsReady = Advertisement.IsReady();	
			if(adsReady.Equals(true)){
				Advertisement.Show ("rewardedVideoZone", new ShowOptions(){resultCallback = result =>{
						txt.text = result.ToString();
						
						if(result.ToString().Equals("Finished")){
							// A completed view shows the white panel at full scale, resumes play,
							// and hides the panel one second later.
							hMgr.whitePanel2.SetActive(true);
							hMgr.whitePanel2.transform.localScale = Vector3.one;
							hMgr.GameContinue();
							StartCoroutine(HideWhitePanel2());
						}else{
							hMgr.InGameEnd();
						}
				}});
				break;
			}
			// No ad was ready at the last check: the game ends as on a failed view.
			if(i == 4){
				hMgr.InGameEnd();
			}
		}
	}

	public void ShowAdsDefault()
	{
		for(int i = 0; i < 5; i++){
			bool adsReady = Advertisement.IsReady();
			if(adsReady.Equals(true)){
				Advertisement.Show ("defaultZone", new ShowOptions(){resultCallback = result =>{
						txt.text = result.ToString();
						
						if(result.ToString().Equals("Finished")){
							
						}
				}});
				break;
			}
		}
	}

	/// <summary>
	/// Runs on this component, so deactivating this object before the second passes leaves the
	/// panel shown.
	/// </summary>
	IEnumerator HideWhitePanel2(){
		yield return new WaitForSeconds(1f);
		hMgr.whitePanel2.SetActive(false);
	}
}
