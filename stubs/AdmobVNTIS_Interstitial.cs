// Stand-in for the ad plug-in's interstitial: it shows no ad, it only logs that one was asked for.
using UnityEngine;

public class AdmobVNTIS_Interstitial : MonoBehaviour
{
	public void showInterstitial()
	{
		Debug.Log("interstitial asked for");
	}
}
