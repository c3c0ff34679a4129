/*
 * Checks a typed answer: TextInput stores the text with trailing newlines and half- and full-width
 * spaces trimmed, and TextCheck compares it with each accepted answer.
 */
using UnityEngine;

public class Quest_Keyboard : MonoBehaviour
{
    private string   input_text;
    public string[] answer_text;

    public void TextInput( string text )
    {
        input_text = text.TrimEnd( '\n', ' ', '　' );
    }

    public string TextCheck()
    {
        for( int i=0; i<answer_text.Length; ++i )
        {
            if( input_text == answer_text[i] )
            {
                return "input_ok";
            }
        }

        return "input_ng";
    }
}
