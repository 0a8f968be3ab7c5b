// Stand-in for the AdMob plug-in: no ad network. A readied interstitial is "shown" by printing
// "Interstitial shown", once.
public class AdmobAd
{
	static AdmobAd instance;
	bool interstitialReady;

	public static AdmobAd Instance () => instance ??= new AdmobAd();

	public void LoadInterstitialAd (bool isTesting) { interstitialReady = true; }

	public void ShowInterstitialAd ()
	{
		if (!interstitialReady) return;
		interstitialReady = false;
		System.Console.WriteLine("Interstitial shown");
	}
}
