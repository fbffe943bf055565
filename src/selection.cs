/*
 * Each frame, moves this object to one of four board corners chosen by game.turn from 1 to 4; any
 * other turn leaves it in place.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class selection: MonoBehaviour {
	
	void Update(){
		int turn=game.turn;
		if(turn==1){
			transform.position = new Vector3(27f, 1.45f, 27f);
		}else if(turn==2){
			transform.position = new Vector3(27f, 1.45f, -27f);
		}else if(turn==3){
			transform.position = new Vector3(-27f, 1.45f, -27f);
		}else if(turn==4){
			transform.position = new Vector3(-27f, 1.45f, 27f);
		}
	}
}
