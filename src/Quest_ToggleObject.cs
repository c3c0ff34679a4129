/*
 * Runs a puzzle where each object cycles through input_max states on tap, shown by sprite, color,
 * position or rotation depending on mode. Codes 100 and 101 check and reset. A check joins the
 * states into a string and, if it matches answer_text, disables every object's collider.
 */
using UnityEngine;

public class Quest_ToggleObject : MonoBehaviour
{
	[SerializeField] Mode mode 					= Mode.Sprite;
    [SerializeField] GameObject[]	input_objs	= null;
	[SerializeField] GameObject		btn_ok		= null;
	[SerializeField] GameObject		btn_reset	= null;
    [SerializeField] SpriteController[] change_sprt	= null;
    [SerializeField] Vector3[]	change_transform	= null;
    [SerializeField] Color[]	change_color		= null;
    [SerializeField] string		answer_text;
    public int				input_max;
    public int[]			input_num { get; set; }
    public string			input_state { get; set; }


    void Start()
    {
		// The state array is sized here, so ToggleInput must not run before Start.
		input_num = new int[ input_objs.Length ];
    }

    public void ToggleInput( int num )
    {
        AudioController.Play("btn_tenkey");
		if( num == 100 ) 		{ ToggleCheck(); }
		else if( num == 101 )	{ TenkeyReset(); }
		else
		{
			// Wraps to state 0 after the last one; with input_max 3, taps go 0, 1, 2, 0.
			if( input_num[ num ] == input_max - 1 )
			{
				input_num[ num ] = 0;
			}
			else
			{
				++input_num[ num ];
			}

			// In Color, Position and Rotation modes the matching array needs at least input_max
			// entries, indexed by the current state.
			if( mode == Mode.Sprite )
			{
				var _sprt = input_objs[ num ].GetComponent<SpriteController>();
				_sprt.ChangeNum( input_num[ num ] );
			}
			else if( mode == Mode.Color )
			{
				var _color = input_objs[ num ].GetComponent<SpriteRenderer>();
				_color.color = change_color[ input_num[ num ] ];
			}
			else if( mode == Mode.Position )
			{
				var _pos = input_objs[ num ].transform;
				_pos.localPosition = change_transform[ input_num[ num ] ];
			}
			else if( mode == Mode.Rotation )
			{
				var _rot = input_objs[ num ].transform;
				_rot.localEulerAngles = change_transform[ input_num[ num ] ];
			}
		}
    }

    public void ToggleCheck()
    {
		var _str = string.Empty;
		// States are joined without separators, so states 1, 2, 0 give "120", and a state of 10 or
		// more takes two characters.
		for( int i = 0; i < input_objs.Length; ++i ) { _str += input_num[ i ];	}
        // A wrong answer changes nothing: no state, sound or reset.
        if( _str == answer_text )
		{
			input_state = "input_clear";
			TenkeyClear();
		}
    }

	public void TenkeyReset()
	{
		for( int i = 0; i < input_objs.Length; ++i )
		{
			input_num[ i ] = 0;
			if( mode == Mode.Sprite )
			{
				var _sprt = input_objs[ i ].GetComponent<SpriteController>();
				_sprt.ChangeNum( 0 );
			}
			else if( mode == Mode.Color )
			{
				var _color = input_objs[ i ].GetComponent<SpriteRenderer>();
				_color.color = change_color[ 0 ];
			}
			else if( mode == Mode.Position )
			{
				var _pos = input_objs[ i ].transform;
				_pos.localPosition = change_transform[ 0 ];
			}
			else if( mode == Mode.Rotation )
			{
				var _rot = input_objs[ i ].transform;
				_rot.localEulerAngles = change_transform[ 0 ];
			}
		}
	}
	public void TenkeyClear()
	{
		AudioController.Play("btn_tenkeyclear");
		for(int i = 0; i < input_objs.Length; ++i) { input_objs[ i ].GetComponent<Collider>().enabled = false; }
    }

	public enum Mode
	{
		Sprite,
		Color,
		Position,
		Rotation
	}
}
