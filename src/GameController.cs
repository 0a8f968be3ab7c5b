/*
 * Runs one hunting level, from the objective screen to a win or lose panel. Start fills the labels
 * for the target animal and loads an interstitial ad. Update counts the timer down, checks kills
 * against the target and ends the level by calling Win or Lose. Those two set the win or lose
 * flags, and OnGUI then asks for the ad and sets adload, which makes Update show a loading window
 * for one second. The other scripts only need to raise levelStarted and targetKills.
 */
using UnityEngine;


public class GameController : MonoBehaviour {
	
	[HideInInspector]
	public bool levelStarted;
	[HideInInspector]
	public bool levelComplete;
	[HideInInspector]
	public bool win;
	[HideInInspector]
	public bool lose;
	public string targetName;
	public int targetAmount;
	public AudioClip completeMusic;
	
	[HideInInspector]
	public int targetKills;
	public float timer;
	/// <summary>
	/// Makes completeMusic play only once, even when Win runs more than once.
	/// </summary>
	bool playingSound = false;
	
	UILabel timerUI;
	UILabel levelUI;
	UILabel objectiveUI;

	GameObject levelWinGUI;
	GameObject levelLoseGUI;
	
	public GUIStyle loading;
	public bool showwindow;
	public bool adload;
	public float timeleft;
	/// <summary>
	/// Seconds the loading window has been on screen, counted up to 1 and then reset to 0.
	/// </summary>
	public float adtime;
	/// <summary>
	/// Set to 1 once the loading window has been shown, so Update never shows it again even though
	/// OnGUI keeps setting adload.
	/// </summary>
	public int notrun;
	public Camera camera1;
	public Rect windowRect;
	
	void Start () {
		// The "end" preference stays 0 while the level is played; Win and Lose set it to 1.
		PlayerPrefs.SetInt("end", 0);
		// The ad loading window covers the whole pixel area of camera1.
		windowRect = new Rect(0, 0, camera1.pixelWidth, camera1.pixelHeight);
		AdmobAd.Instance().LoadInterstitialAd(true); 
		showwindow = false;
		notrun = 0;
		Application.targetFrameRate = 30;
		timerUI = GameObject.Find("TimerLabel").GetComponent<UILabel>();
		levelUI = GameObject.Find("LevelLabel").GetComponent<UILabel>();
		objectiveUI = GameObject.Find("ObjectiveLabel").GetComponent<UILabel>();
		
		levelWinGUI = GameObject.Find("LevelWinGUI");
		levelLoseGUI = GameObject.Find("LevelLoseGUI");
		
		UILabel animalName = GameObject.Find("AnimalNameLabel").GetComponent<UILabel>();
		UILabel animalBio = GameObject.Find("AnimalBio").GetComponent<UILabel>();
		UILabel objLabel = GameObject.Find("ObjectiveTitle").GetComponent<UILabel>();
		
		objLabel.text = "Objective: ";
		
		
		string objectives;
		// Any targetName not matched below, including an empty one, gets the rhino text.
		if(targetName == "zebra")
		{
			objectives = "Kill " + targetAmount + " Zebra";
			animalName.text = "The Zebra";
			animalBio.text = "The plains zebra (Equus quagga, formerly Equus burchellii), also known as the common zebra or Burchell's zebra, is the most common and geographically widespread species of zebra. It ranges from the south of Ethiopia through East Africa to as far south as Botswana and eastern South Africa. The plains zebra remains common in game reserves, but is threatened by human activities such as hunting for its meat and hide, as well as competition with livestock and encroachment by farming on much of its habitat.";
		}
		else if(targetName == "hippo")
		{
			objectives = "Kill " + targetAmount + " Hippo";
			animalName.text = "The Hippo";
			animalBio.text = "The hippopotamus (Hippopotamus amphibius), or hippo, is a large, mostly herbivorous mammal in sub-Saharan Africa, and one of only two extant species in the family Hippopotamidae. After the elephant and rhinoceros, the hippopotamus is the third-largest type of land mammal and the heaviest extant artiodactyl. Despite their physical resemblance to pigs and other terrestrial even-toed ungulates, their closest living relatives are cetaceans (whales, porpoises, etc.) from which they diverged about 55 million years ago.";
		}
		else if(targetName == "elephant")
		{
			objectives = "Kill " + targetAmount + " Elephants";
			animalName.text = "The Elephant";
			animalBio.text = "The African bush elephant (Loxodonta africana) is the larger of the two species of African elephant. Both it and the African forest elephant have usually been classified as a single species, known simply as the African elephant, but recent evidence has seen the forest elephant classified as a distinct species (although this status is not conclusively accepted due to a gradual reduction in elephant size between savanna and forest environments).";
		}
		else if(targetName == "lion")
		{
			objectives = "Kill " + targetAmount + " Lions";
			animalName.text = "The Lion";
			animalBio.text = "The  lion (Panthera leo) is one of the five big cats in the genus Panthera and a member of the family Felidae. With some males exceeding 250 kg (550 lb) in weight, it is the second-largest living cat after the tiger. Wild lions currently exist in sub-Saharan Africa and in Asia (where an endangered remnant population resides in Gir Forest National Park in India) while other types of lions have disappeared from North Africa and Southwest Asia in historic times. ";
		}
		else if(targetName == "safari")
		{
			objectives = "Kill " + targetAmount +" Animals";
			animalName.text = "The Safari";
			animalBio.text = "Hunt any mix of 5 animals to finish this level, have fun!";
		}
		else
		{
			objectives = "Kill " + targetAmount + " Rhino";
			animalName.text = "The Rhino";
			animalBio.text = "Members of the rhinoceros family are characterized by their large size (they are some of the largest remaining megafauna, with all of the species able to reach one tonne or more in weight); as well as by an herbivorous diet; a thick protective skin, 1.5–5 cm thick, formed from layers of collagen positioned in a lattice structure; relatively small brains for mammals this size (400–600 g); and a large horn.";
		}
		
		// For "zebra" this gives "Objective: " + " " + "The Zebra", which is "Objective:  The
		// Zebra" with two spaces.
		objLabel.text = objLabel.text + " " + animalName.text;

		GameObject.Find("ObjectiveLabel").GetComponent<UILabel>().text = objectives + " as fast as you can";
	}
	
	void Update () {
		// Once adload is set, the loading window shows for about one second of Time.deltaTime and
		// then stays hidden.
		if (adload && notrun == 0){
			showwindow = true;
			if (adtime < 1){
				adtime = adtime + Time.deltaTime;
			}
			if (adtime >= 1){
				notrun = 1;
				showwindow = false;
				adload = false;
				adtime = 0;
			}
		}
		if (Input.GetKey(KeyCode.Escape)) {  
   			Application.LoadLevel(0);
		} 
		
		// The test is exact equality, so a kill count that jumps past targetAmount never wins.
		// While the counts are equal, each frame queues another Win call 0.6 seconds later.
		if(targetKills == targetAmount)
		{
			levelComplete = true;
			Invoke("Win", 0.6f);
		}
		// The timer and level labels only change between the start and the end of the level.
		if(levelComplete == false && levelStarted == true)
		{
			levelUI.text = "Level: " + Application.loadedLevel.ToString();
			if(timer > 0)
			{
				timer -= Time.deltaTime;
				timerUI.text = "Time: " + Mathf.Round(timer).ToString();
			}
		}
		// Nothing here looks at levelComplete, so once the time runs out Lose is called again
		// every frame.
		if(levelStarted == true && timer <= 0)
		{
			levelComplete = true;
			Lose();
		}
	}
	
	void Win()
	{
	PlayerPrefs.SetInt("end", 1);
	GameObject.Find("TimerPanel").GetComponent<UIPanel>().enabled = false;
	GameObject.Find("LevelObjectivePanel").GetComponent<UIPanel>().enabled = false;
	GameObject.Find("Bottom Left Anchor").GetComponentInChildren<UIPanel>().enabled = false;
	GameObject.Find("Bottom Right Anchor").GetComponentInChildren<UIPanel>().enabled = false;
		
		// Disable collider for main menu
		Collider[] colliders = GameObject.Find("LevelLoseGUI").GetComponentsInChildren<Collider>();       
		foreach (Collider b in colliders) {
            b.enabled = false;
		}
		
		string description = GameObject.Find("LevelWinDescription").GetComponent<UILabel>().text;
		// The score is rounded seconds left × kills × 2; 37.4 seconds with 5 kills shows 37
		// seconds and 370 points.
		description = description.Replace("{num_seconds}",Mathf.Round(timer).ToString());
		description = description.Replace("{num_kills}", targetAmount.ToString());
		description = description.Replace("{point_value}", (Mathf.Round(timer) * targetAmount * 2.0f).ToString());
		
		GameObject.Find("LevelWinDescription").GetComponent<UILabel>().text = description;
		
		
		
		Screen.lockCursor = false;
		// Zoom is turned off and the cursor unlocked, so the player can use the result panel.
		GameObject.Find("Player").GetComponent<GunHanddle>().CurrentGun.Zooming = false;
		win = true;
		levelWinGUI.GetComponent<UIPanel>().enabled = true;
		if(!playingSound)
		{
			audio.PlayOneShot(completeMusic);
			playingSound = true;
		}
	}
	
	void Lose()
	{
	PlayerPrefs.SetInt("end", 1);
		GameObject.Find("TimerPanel").GetComponent<UIPanel>().enabled = false;
	GameObject.Find("LevelObjectivePanel").GetComponent<UIPanel>().enabled = false;
	GameObject.Find("Bottom Left Anchor").GetComponentInChildren<UIPanel>().enabled = false;
	GameObject.Find("Bottom Right Anchor").GetComponentInChildren<UIPanel>().enabled = false;
		// Disable collider for main menu
		Collider[] colliders = GameObject.Find("LevelWinGUI").GetComponentsInChildren<Collider>();       
		foreach (Collider b in colliders) {
            b.enabled = false;
		}
		
		Screen.lockCursor = false;
		GameObject.Find("Player").GetComponent<GunHanddle>().CurrentGun.Zooming = false;
		lose = true;
		levelLoseGUI.GetComponent<UIPanel>().enabled = true;
	}
	
		void OnGUI() {
		// GUI.Window calls DoMyWindow, which draws nothing, so only the loading style's background
		// shows.
		if (showwindow){
        	windowRect = GUI.Window(0, windowRect, DoMyWindow, "", loading);
		}
		// OnGUI runs on every GUI event, so after a win or loss the ad is asked for again and
		// again.
		if (win){
			adload = true;
			AdmobAd.Instance().ShowInterstitialAd();
		} 
		if (lose){
			adload = true;
			AdmobAd.Instance().ShowInterstitialAd();
		} 
		
    }
    void DoMyWindow(int windowID) {
    }
}
