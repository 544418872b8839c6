// stand-in for the ads plug-in: shows no ad
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
	public void ShowInterstitial ()
	{
		print ("interstitial asked for");
	}
}
