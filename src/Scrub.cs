/*
 * Fades a sprite as the player drags across it. The drag offset from the press point sets how far
 * alpha moves toward zero each drag frame, and the dummys renderers take the same alpha. Once
 * alpha falls below 0.2, the manager receives ScrubAfter.
 */
using UnityEngine;

public class Scrub : MonoBehaviour
{
	public GameManager	manager;
	public SpriteRenderer[] dummys;
	
    private Vector3 start_pos;
    private Vector3 direction_pos;
	
	void OnMouseDown()
    {
        start_pos = Input.mousePosition;
    }

    void OnMouseDrag()
	{
		var ray = Camera.main.ScreenPointToRay( Input.mousePosition );
        RaycastHit hit;
        if( Physics.Raycast( ray, out hit, Mathf.Infinity ) )
        {
            // Only drags over a collider tagged Touch count; the offset is measured from the press
            // point, not from the previous frame.
            if( hit.collider.tag == "Touch" )
            {
                direction_pos = Input.mousePosition - start_pos;
				ScrubAction();
            }
        }
	}

	private void ScrubAction()
	{
        var renderer = GetComponent<SpriteRenderer>();

		// Offsets within 50 pixels on both axes do nothing, and horizontal wins over vertical.
		// Example: a drag 200 pixels right lerps alpha 1.0 by 0.1 to 0.9, and the next frame at
		// the same offset gives 0.81.
		if( direction_pos.x > 50 )
		{
			float _alpha = Mathf.Lerp( renderer.color.a, 0 , direction_pos.x * 0.0005f );
			renderer.SetColor( _alpha );
	        for( int i = 0; i < dummys.Length; ++i )
	        {		
	        	dummys[ i ].SetColor( _alpha );
	        }
		}
        else if( direction_pos.x < -50 )
		{
            float _alpha = Mathf.Lerp( renderer.color.a, 0 , direction_pos.x * -0.0005f );
			renderer.SetColor( _alpha );
	        for( int i = 0; i < dummys.Length; ++i )
	        {		
	           dummys[ i ].SetColor( _alpha );
			}
        }
		else if( direction_pos.y > 50 )
        {
			float _alpha = Mathf.Lerp( renderer.color.a, 0 , direction_pos.y * 0.0005f);
			renderer.SetColor( _alpha );
	        for( int i = 0; i < dummys.Length; ++i )
	        {		
	        	dummys[ i ].SetColor( _alpha );
	        }
        }
        else if( direction_pos.y < -50 )
        {
			float _alpha = Mathf.Lerp( renderer.color.a, 0 , direction_pos.y * -0.0005f );
			renderer.SetColor( _alpha );
	        for( int i = 0; i < dummys.Length; ++i )
	        {		
	        	dummys[ i ].SetColor( _alpha );
	        }
        }
        if( renderer.color.a < 0.2f )
        {
			// Sent on every drag frame once alpha is below 0.2, not just the first.
			manager.SendMessage("ScrubAfter", SendMessageOptions.DontRequireReceiver);
        }
	}
}
