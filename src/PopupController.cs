/*
 * Closes a popup from its exit button: Start routes the button's click to OnExit, which plays the
 * named exit animation and hides the GameObject when it finishes.
 */
using UnityEngine;

public class PopupController : MonoBehaviour {
	public Transform exitButton;
	public string exitAnimationName;
	// Use this for initialization
	void Start()
	{
		UIEventListener listener = exitButton.GetComponent<UIEventListener> ();
		
		if( listener == null )
		{
			// The listener is added when absent, so the button works without one set up
			// beforehand.
			listener = exitButton.gameObject.AddComponent<UIEventListener>();	
		}
		// Assigning replaces any click handler already set on this listener.
		listener.onClick = OnExit;
	}
	private void Update(){

	}
	
	private void OnExit( GameObject obj )
	{
		AnimationEntity animationEntity = GetComponent<AnimationEntity>();
		if( animationEntity == null )
		{
			// The popup gets an AnimationEntity added on first exit if it has none.
			animationEntity = gameObject.AddComponent<AnimationEntity>();
		}
		AnimationEntity.OnAnimationFinishDelegate del = delegate(AnimationEntity entity)
		{
			// Deactivating only in the finish callback keeps the popup visible while the exit
			// animation plays.
			gameObject.SetActive( false );
		};
		animationEntity.Play( this.exitAnimationName , del , true );
	}
}
