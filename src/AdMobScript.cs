/*
 * Requests and shows one interstitial ad after a game ends. It polls the shared mySettings
 * component. Once the score exceeds 100 and gameOver is set, it requests the ad a single time.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdMobScript : MonoBehaviour {

	public InterstitialAd interstitial;
	private mySettings degiskenler;
	private bool isAdmobShowing;
	private bool isAdRequested;
	// Use this for initialization
	void Start () {
		interstitial = new InterstitialAd ("ca-app-pub-0000000000000000/0000000000");
		degiskenler = GameObject.FindGameObjectWithTag ("Scripts").GetComponent<mySettings> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (!isAdRequested && degiskenler.puan > 100 && degiskenler.gameOver) {
			RequestAd();
		}
		// It shows the ad when gameOverCounter drops below zero, but only once and only after
		// loading finishes.
		if (degiskenler.gameOverCounter < 0 && !isAdmobShowing && interstitial.IsLoaded()) {
			interstitial.Show ();
			isAdmobShowing = true;
			Debug.Log("Ad shown");
		}
	}

	void OnDestroy () {
		interstitial.Destroy ();
	}

	private void RequestAd(){
		AdRequest request = new AdRequest.Builder ().Build();
		interstitial.LoadAd (request);
		isAdRequested = true;
	}
}
