using UnityEngine;

public class CC2DTriggerHelper : MonoBehaviour
{
	private CharacterController2D _parentCharacterController;


	/// <summary>
	/// This must be called before any trigger message arrives, because the handlers below use the
	/// controller without a check.
	/// </summary>
	public void setParentCharacterController( CharacterController2D parentCharacterController )
	{
		_parentCharacterController = parentCharacterController;
	}


	// trigger messages arrive on this helper's GameObject, so we must proxy the calls
	// for trigger colliders to the parent character controller
	void OnTriggerEnter2D( Collider2D col )
	{
        // Only trigger colliders are passed on; contacts with solid colliders are dropped here.
        if (col.isTrigger)
        {
		    _parentCharacterController.OnTriggerEnter2D( col );
        }
	}


	void OnTriggerStay2D( Collider2D col )
	{
        if (col.isTrigger)
        {
		    _parentCharacterController.OnTriggerStay2D( col );
        }
	}


	void OnTriggerExit2D( Collider2D col )
	{
        if (col.isTrigger)
        {
		    _parentCharacterController.OnTriggerExit2D( col );
        }
	}
}
