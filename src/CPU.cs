using UnityEngine;

// The computer's seat, on the object "CPU". game resets both flags at each turn.
public class CPU : MonoBehaviour {

	public bool isThrow;
	public bool isSelect;
}
