using UnityEngine;

// A piece on the board.
public class piece1 : MonoBehaviour {

	// The base field 1..4 that game.CreatePlayers gives the piece.
	public int baseField;
	// 0 while the piece is in its base, 1 once it is in play; game.CheckThrowNo counts mode 1.
	public int pMode;
}
