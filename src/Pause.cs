using UnityEngine;

public class Pause : MonoBehaviour {
	
	public GUISkin gameSkin;
	
	public string levelToLoad;
	public bool gamePause;
	public Water_Danger water;
	void Start(){
		
		// timeScale survives scene loads, so a restart from the pause menu would otherwise begin
		// frozen.
		Time.timeScale = 1; // make sure time is 1
	}
	void Update(){
		
		// if press escape, turn game Pause or UnPause
		if (Input.GetKeyDown(KeyCode.Escape)){
			if(gamePause)
				gamePause = false;
			else
				gamePause = true;
			
		}	// freeze time
		// Set every frame from the flag, so Resume only has to clear gamePause.
		if (gamePause){
			
			Time.timeScale = 0;
		} else {
			
			Time.timeScale = 1;
			
		}
	}
	
	void OnGUI(){ // draw our pause canvas
		GUI.skin = gameSkin; // set up our skin
		 
		if(gamePause){ // if pause, display our canvas
			// OnGUI runs several times per frame, so waterPause and waterPlay are called
			// repeatedly.
			water.waterPause();
			GUI.Box (new Rect( Screen.width/4,Screen.height/4, Screen.width/2, Screen.height/2), "PAUSED");
			
			if(GUI.Button(new Rect( Screen.width/4+10,Screen.height/4+Screen.height/10+10, Screen.width/2-20, Screen.height/10), "RESUME")) // unpause
			{
				gamePause = false;
			
			}
			if(GUI.Button(new Rect( Screen.width/4+10,Screen.height/4+(2*Screen.height/10)+10, Screen.width/2-20, Screen.height/10), "RESTART")){ // restart
			
				Application.LoadLevel(Application.loadedLevel);
			}
			if(GUI.Button(new Rect( Screen.width/4+10,Screen.height/4+(3*Screen.height/10)+10, Screen.width/2-20, Screen.height/10), "MAIN MENU")){
			
				Application.LoadLevel(levelToLoad);
		}
	}else{
			water.waterPlay();
			
		}
}
}
