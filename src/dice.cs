using UnityEngine;

// The dice on the board, on the object "dice"; game.Start finds it.
public class dice : MonoBehaviour {
}
