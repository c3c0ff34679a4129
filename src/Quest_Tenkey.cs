/*
 * Drives a numeric keypad puzzle. Key presses append digits to input_text, light the matching
 * display digit and play a short press animation, and codes 100 and 101 check or reset the entry.
 * A match disables the keys. A mismatch flashes all keys and buttons for a second and then resets.
 * input_state carries the result and also suppresses press animations while the error flash runs.
 */
using UnityEngine;
using System.Collections;

public class Quest_Tenkey : MonoBehaviour
{
	public GameObject[]	input_obj;
	public GameObject	btn_check;
	public GameObject	btn_reset;
    public GameObject[] display_num;
    public string answer_text;
    public int input_max;
    public string input_text { get; set; }
    public int input_cnt { get; set; }
    public string input_state { get; set; }


    public void TenkeyInput( int num )
    {
        AudioController.Play("btn_tenkey");
        
        // 100 is the check code and 101 the reset code; any other value is a key index, used both
        // as the appended digit and as the input_obj index in TenkeyPush.
        if( num == 100)
        {
            // TenkeyCheck runs up to its first yield before TenkeyPush starts, so on a wrong
            // answer input_state is already "input_ng" and the check button's press flash is
            // skipped.
            StartCoroutine (TenkeyCheck ());
			StartCoroutine (TenkeyPush (num));
        }
		else if( num == 101)
		{
			StartCoroutine (TenkeyPush (num));
			// TenkeyPush reads input_state before it is cleared here, so a reset pressed during
			// the error flash gets no press animation.
			TenkeyReset();
		}
		else if( input_cnt < input_max )
		{
            // Presses past input_max are dropped; display digits are optional, but when present
            // display_num needs at least input_max entries.
            if (display_num.Length != 0)
            {
                display_num[input_cnt].GetComponent<SpriteController>().ChangeNum(num);
                display_num[input_cnt].GetComponent<SpriteRenderer>().enabled = true;
            }
            input_cnt++;
			// Appending an int adds its text, so keys 1, 2, 3 give "123".
			input_text += num;
			StartCoroutine (TenkeyPush (num));
		}

    }
    
	public IEnumerator TenkeyCheck()
	{
        if( input_text == answer_text )
		{
			input_state = "input_clear";
			TenkeyClear();
           
		}
		else 
		{
			input_state = "input_ng";
			
			for(int i = 0; i < input_obj.Length; ++i)
			{
				input_obj[i].GetComponent<SpriteController>().ChangeNum(1);
				input_obj[i].GetComponent<Collider>().enabled = false;
			}

			if( btn_check != null)
			{
				btn_check.GetComponent<SpriteRenderer>().enabled = true;
				btn_check.GetComponent<Collider>().enabled = false;
			}
			if( btn_reset != null)
			{
				btn_reset.GetComponent<SpriteRenderer>().enabled = true;
				btn_reset.GetComponent<Collider>().enabled = false;
			}

            // Keys and both buttons stay disabled for this second so no input arrives during the
            // error flash.
            yield return new WaitForSeconds(1.0f);

			for(int i = 0; i < input_obj.Length; ++i)
			{
				input_obj[i].GetComponent<SpriteController>().ChangeNum(0);     
				input_obj[i].GetComponent<Collider>().enabled = true;
			}
			if( btn_check != null)
			{
				btn_check.GetComponent<SpriteRenderer>().enabled = false;
				btn_check.GetComponent<Collider>().enabled = true;
			}
			if( btn_reset != null)
			{
				btn_reset.GetComponent<SpriteRenderer>().enabled = false;
				btn_reset.GetComponent<Collider>().enabled = true;
			}
			TenkeyReset();
		}
	}

	public void TenkeyReset()
	{
		input_text = string.Empty;
        input_state = string.Empty;
        input_cnt = 0;

        if (display_num.Length != 0)
        {
            for( int i = 0; i < display_num.Length; ++i )
            {
                display_num[ i ].GetComponent<SpriteRenderer>().enabled = false;
            }
        }
    }
	public void TenkeyClear()
	{
		AudioController.Play("btn_tenkeyclear");
		for(int i = 0; i < input_obj.Length; ++i)
		{
			input_obj[i].GetComponent<Collider>().enabled = false;
		}
    }
    
	private IEnumerator TenkeyPush(int num)
	{
		if( input_state != "input_ng" )
		{
	        if( num == 100 )
	        {
				btn_check.GetComponent<SpriteRenderer>().enabled = true;
				btn_check.GetComponent<Collider>().enabled = false;
				
				yield return new WaitForSeconds (0.1f);
	            
				btn_check.GetComponent<SpriteRenderer>().enabled = false;
				btn_check.GetComponent<Collider>().enabled = true;
	        }
			else if( num == 101)
			{
				btn_reset.GetComponent<SpriteRenderer>().enabled = true;
				btn_reset.GetComponent<Collider>().enabled = false;

				yield return new WaitForSeconds (0.1f);

				btn_reset.GetComponent<SpriteRenderer>().enabled = false;
				btn_reset.GetComponent<Collider>().enabled = true;

			}
			else
	        {
				SpriteController _sprt = input_obj[num].GetComponent<SpriteController>();
				Collider _collider = input_obj[num].GetComponent<Collider>();

		        _sprt.ChangeNum(1);
				for(int i = 0; i < input_obj.Length; ++i)
				{
					input_obj[i].GetComponent<Collider>().enabled = false;
				}
                yield return new WaitForSeconds (0.1f);
                
				_sprt.ChangeNum(0);
		        for(int i = 0; i < input_obj.Length; ++i)
				{
					input_obj[i].GetComponent<Collider>().enabled = true;
				}
		    }
        }

    }
}
