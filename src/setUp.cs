/*
 * Holds a setting from 0 to 2 for each of four colored seats, shown as a label and sprite taken
 * from pstatus and psprites at that index. Each left or right button handler plays a sound, steps
 * its seat's setting through SelectPlayer and refreshes that seat's label and sprite. Playbtn
 * picks the starting seat into gTurn and loads scene index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class setup : MonoBehaviour {

	public int p1set;
	public int p2set;
	public int p3set;
	public int p4set;

	public int gTurn;

	public string[] pstatus;

	public AudioClip navSound;
	public Sprite[] psprites;
	public Text yellowtext,redtext,bluetext,greentext;
	public Image yellowimg,redimg,blueimg,greenimg;

	
	public void Awake() {
		// Keeping this object alive across scene loads leaves gTurn and the seat settings readable
		// after Playbtn loads the next scene.
		DontDestroyOnLoad(this.gameObject);
		gTurn=0;
		// Seat defaults are red 0, yellow 2, green 2 and blue 1; Start shows them.
		p1set=0;
		p2set=2;
		p3set=2;
		p4set=1;

	}
	public void Start(){
		Resources.UnloadUnusedAssets();
		greentext.text=pstatus[p3set];
		greenimg.sprite=psprites[p3set];
		yellowtext.text=pstatus[p2set];
		yellowimg.sprite=psprites[p2set];
		redtext.text=pstatus[p1set];
		redimg.sprite=psprites[p1set];
		bluetext.text=pstatus[p4set];
		blueimg.sprite=psprites[p4set];
	}

	public void Update () {
		if(Input.GetKeyDown (KeyCode.Escape))
			Application.Quit();
	}
	
	public void OnGUI () {
	}

	public void yellowlbtn () {
		GetComponent<AudioSource>().PlayOneShot(navSound);
		p2set=SelectPlayer (p2set,-1);
		yellowtext.text=pstatus[p2set];
		yellowimg.sprite=psprites[p2set];
	}
	
	public void yellowrbtn () {
		GetComponent<AudioSource>().PlayOneShot(navSound);
		p2set=SelectPlayer (p2set,1);
		yellowtext.text=pstatus[p2set];
		yellowimg.sprite=psprites[p2set];
	}

	public void redlbtn () {
		GetComponent<AudioSource>().PlayOneShot(navSound);
		p1set=SelectPlayer (p1set,-1);
		redtext.text=pstatus[p1set];
		redimg.sprite=psprites[p1set];
	}
	
	public void redrbtn () {
		GetComponent<AudioSource>().PlayOneShot(navSound);
		p1set=SelectPlayer (p1set,1);
		redtext.text=pstatus[p1set];
		redimg.sprite=psprites[p1set];
	}
	
	public void bluelbtn () {
		GetComponent<AudioSource>().PlayOneShot(navSound);
		p4set=SelectPlayer (p4set,-1);
		bluetext.text=pstatus[p4set];
		blueimg.sprite=psprites[p4set];
	}

	public void bluerbtn () {
		GetComponent<AudioSource>().PlayOneShot(navSound);
		p4set=SelectPlayer (p4set,1);
		bluetext.text=pstatus[p4set];
		blueimg.sprite=psprites[p4set];
	}

	public void greenlbtn () {
		GetComponent<AudioSource>().PlayOneShot(navSound);
		p3set=SelectPlayer (p3set,-1);
		greentext.text=pstatus[p3set];
		greenimg.sprite=psprites[p3set];
	}
	
	public void greenrbtn () {
		GetComponent<AudioSource>().PlayOneShot(navSound);
		p3set=SelectPlayer (p3set,1);
		greentext.text=pstatus[p3set];
		greenimg.sprite=psprites[p3set];
	}

	public void Playbtn () {
		
			// The first seat, in red, yellow, green, blue order, whose setting is above 0 takes
			// the turn; with all four at 0, gTurn keeps its earlier value.
			if(p1set>0){
				gTurn=1;//p1
			}else if(p2set>0){
				gTurn=2;//p2
			}else if(p3set>0){
				gTurn=3;//p3
			}else if(p4set>0){
				gTurn=4;//p4
			}
		
		GetComponent<AudioSource>().PlayOneShot(navSound);
		if(gTurn>0)
		{
			PlayerPrefs.SetInt("ad",1);
			Application.LoadLevel(1);
		}
		
	}
	public int SelectPlayer (int a,int b) {
		// Wraps within 0 to 2: 2 plus 1 gives 3, reset to 0; 0 minus 1 gives -1, reset to 2.
		a=a+b;
		if(a>2)
			a=0;
		if(a<0)
			a=2;
		return a;
	}

}
