/*
 * Runs a four-seat Ludo-style match in Unity. Awake copies each seat's setting and the starting
 * turn from the "setup" object, and Start spawns four pieces for every active seat at its base
 * points, then destroys that setup object. Turn, throw count, dice value, mode and the board array
 * f are static fields. ChangeMode and ChangePlayer advance play after a throw and reset the CPU
 * script's isThrow and isSelect flags. Update checks for a winner until one is set, and the button
 * handlers show or hide the dialog, return to scene 0 or quit.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class game : MonoBehaviour {

	public static int turn;
	public static int[] f;
	/// <summary>
	/// Indexed 1 to 4 by seat, with index 0 unused; a value of 1 or 2 marks a seat as playing.
	/// </summary>
	public int[] players;
	public static int gameMode;
	public static int diceNo;
	public static int throwNo;
	public static UnityScript.Lang.Array moveList;
	public static GameObject selection;
	public static Vector3 startPos;
	public static int cmove;
	[HideInInspector]
	public float counter;
	public GameObject p1o;
	public GameObject p2o;
	public GameObject p3o;
	public GameObject p4o;
	public string[] p1base;
	public string[] p2base;
	public string[] p3base;
	public string[] p4base;
	public GameObject[] p1pieces;
	public GameObject[] p2pieces;
	public GameObject[] p3pieces;
	public GameObject[] p4pieces;
	public dice diceScript;
	public CPU cpuScript;
	public GUISkin ludoSkin;
	public static int winner;
	public AudioClip pieceSound;
	public AudioClip diceSound;
	public AudioClip winSound;
	/// <summary>
	/// Size 5 so that indices 1 to 4 match the base field numbers given to each piece; index 0 is
	/// never set.
	/// </summary>
	public static int[] p1start = new int[5];
	public static int[] p2start = new int[5];
	public static int[] p3start = new int[5];
	public static int[] p4start = new int[5];

	public int adturn;
	public Button BtnDialog;


	public void Awake () {
		setup s;
		s = GameObject.Find("setup").GetComponent<setup>();
		players[1] = s.p1set;
		players[2] = s.p2set;
		players[3] = s.p3set;
		players[4] = s.p4set;
		turn = s.gTurn;
		winner = 0;
		// CheckForWinner compares entries 11–14, 25–28, 39–42 and 53–56 with seat numbers 2, 3, 4
		// and 1 respectively.
		f = new int[57];
		adturn = 1;
}
	public void Start () {
		diceScript = GameObject.Find("dice").GetComponent<dice>();
		cpuScript = GameObject.Find("CPU").GetComponent<CPU>();
		CreatePlayers ();
		CheckThrowNo(turn);
		gameMode = 4;
		cpuScript.isThrow = false;
		cpuScript.isSelect = false;
		Object.Destroy(GameObject.Find("setup"));
}

	public void Update () {
		// Once winner is nonzero the check stops, so the win sound plays only once.
		if(winner==0)
			CheckForWinner ();
	}

	public virtual void  CreatePlayers (){
		int i;
		Vector3 basePos;
		GameObject po;
		if(players[1] == 1|| players[1] == 2){
			p1pieces = new GameObject[4];
			// i runs from 1 to 4, so each base array needs at least five entries, while the pieces
			// array is filled from 0 with i-1.
			for(i=1;i<=4;i++){
				basePos = GameObject.Find(p1base[i]).transform.position;
				po = Instantiate(p1o,basePos,Quaternion.identity);
				p1start[i] = 1;
				p1pieces[i-1] = po;
				po.GetComponent<piece1>().baseField = i;
			}
		}
		if(players[2] == 1|| players[2] == 2){
			p2pieces = new GameObject[4];
			for(i=1;i<=4;i++){
				basePos = GameObject.Find(p2base[i]).transform.position;
				po = Instantiate(p2o,basePos,Quaternion.identity);
				p2start[i] = 1;
				p2pieces[i-1] = po;
				po.GetComponent<piece1>().baseField = i;
			}
		}
		if(players[3] == 1 || players[3] == 2){
			p3pieces = new GameObject[4];
			for(i=1;i<=4;i++){
				basePos = GameObject.Find(p3base[i]).transform.position;
				po = Instantiate(p3o,basePos,Quaternion.identity);
				p3start[i] = 1;
				p3pieces[i-1] = po;
				po.GetComponent<piece1>().baseField = i;
			}
		}
		if(players[4] == 1|| players[4] == 2){
			p4pieces = new GameObject[4];
			for(i=1;i<=4;i++){
				basePos = GameObject.Find(p4base[i]).transform.position;
				po = Instantiate(p4o,basePos,Quaternion.identity);
				p4start[i] = 1;
				p4pieces[i-1] = po;
				po.GetComponent<piece1>().baseField = i;
			}
		}
	}

	public void ChangeMode (){
		// A six keeps the same seat and sets exactly one more throw; any other value passes the
		// turn on.
		if(diceNo == 6){
			gameMode = 4;
			cpuScript.isThrow = false;
			cpuScript.isSelect = false;
			throwNo = 1;
		}
		else{
			ChangePlayer ();
			gameMode = 4;
			cpuScript.isThrow = false;
			cpuScript.isSelect = false;
		}
	}
    
	public virtual void  ChangePlayer (){
		int i;
		int nextturn;
		adturn ++ ;
		print ("Ad Counter" + adturn);
		// Tries seats turn+1 to turn+4 with wrap-around, e.g. turn 3 tries 4, 1, 2, then 3 itself.
		// When no other seat is active, the same seat plays again; when no seat is active at all,
		// turn is unchanged.
		for(i=1;i<5;i++){
			nextturn = turn;
			nextturn += i;
			if(nextturn > 4) nextturn -= 4;
			if(players[nextturn] == 1|| players[nextturn] == 2){
				// adturn grows on every change; once it reaches 16 and the next seat has value 1,
				// it resets to 0 and the "ad" preference is set to 1.
				if (players[nextturn] == 1 && adturn >= 16) {
					adturn = 0;
					print ("Ad Counter" + adturn);
					PlayerPrefs.SetInt("ad", 1);
				}
				turn = nextturn;
				CheckThrowNo(nextturn);
				break;
			}
		}
		gameMode = 4;
		cpuScript.isThrow = false;
		cpuScript.isSelect = false;
	}
   
	public virtual void  CheckThrowNo (int a){
		string cPlayer = null;
		int i = 0;
		
		switch(a){
		case 1: cPlayer = "P1"; break;
		case 2: cPlayer = "P2"; break;
		case 3: cPlayer = "P3"; break;
		case 4: cPlayer = "P4"; break;
		}
		// Pieces are found by the tags "P1" to "P4", so those tags must exist on the spawned
		// prefabs.
		foreach(GameObject piece in GameObject.FindGameObjectsWithTag(cPlayer)){
			if(piece.GetComponent<piece1>().pMode == 1) i++;
		}
		// No piece with pMode 1 gives three throws; otherwise one.
		if(i == 0) throwNo = 3;
		else throwNo = 1;
	}
   
	public virtual void  OnGUI (){
		GUI.skin = ludoSkin;
		// Scales a fixed 800×550 layout to the current screen size.
		GUI.matrix = Matrix4x4.Scale (new Vector3 (Screen.width /800.0f, Screen.height /550.0f, 1));
				if (winner != 0) {
					if (GUI.Button (new Rect (290, 500, 219, 35), "", "mainmenu")) {
						Application.LoadLevel(0);
						Destroy(this.gameObject);
					}
				}
	}
   
	/// <summary>
	/// Checks the four seats in the order 1, 2, 3, 4 and stops at the first full set, so only one
	/// winner is recorded.
	/// </summary>
	public virtual void  CheckForWinner (){
		int red = 0;
		
		int yellow = 0;
		
		int green = 0;
		
		int blue = 0;
		
		int wf;
		
		int wf2;
		wf = 53;
		// Seat 1 wins when f[53], f[54], f[55] and f[56] all equal 1.
		for(int a = 0;a < 4;a++){
		wf2 = wf + a;
		if(f[wf2] == 1)
		red++;
		}
		if(red == 4){
		winner = 1;
		GetComponent<AudioSource>().PlayOneShot(winSound);
		}
		else{
		wf = 11;
		for(int b = 0;b < 4;b++){
			wf2 = wf + b;
			if(f[wf2] == 2)
			yellow++;
		}
		if(yellow == 4){
			winner = 2;
			GetComponent<AudioSource>().PlayOneShot(winSound);
		}
		else{
			wf = 25;
			for(int c = 0;c < 4;c++){
				wf2 = wf + c;
				if(f[wf2] == 3)
				green++;
			}
			if(green == 4){
				winner = 3;
				GetComponent<AudioSource>().PlayOneShot(winSound);
			}
			else{
				wf = 39;
				for(int d = 0;d < 4;d++){
					wf2 = wf + d;
					if(f[wf2] == 4)
					blue++;
				}
				if(blue == 4){
					winner = 4;
					GetComponent<AudioSource>().PlayOneShot(winSound);
				}
			}
		}
		}
	
	}
	
	public virtual void  MoveSound (){
		GetComponent<AudioSource>().PlayOneShot(pieceSound);
	
	}
	
	public virtual void  DiceSound (){
		GetComponent<AudioSource>().PlayOneShot(diceSound);
		
	}

public void Backbtn()
{
     // Shows the dialog; Resumbtn hides it again.
     BtnDialog.gameObject.SetActive(true);
}

public void Resumbtn()
{

     BtnDialog.gameObject.SetActive(false);
}

public void MainMenubtn()
{


// Loads scene index 0 and destroys this object, as the in-game main menu button does.
Application.LoadLevel(0);
Destroy(this.gameObject);
}

public void quitbtn()
{

Application.Quit();
}

}
