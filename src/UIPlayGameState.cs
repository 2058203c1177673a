/*
 * Only holds a GameState field, which is none unless set on the object.
 */
using UnityEngine;

public class UIPlayGameState : MonoBehaviour {

    public GameState gameState = GameState.none;
}
