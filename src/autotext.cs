using UnityEngine.UI;
using System.Collections;
using UnityEngine;

public class autotext : MonoBehaviour
{
	#region Private Members
	private char[] lst_char;
	public Text txt; // Will set this text with our message
	#endregion

	/// <summary>
	/// Typed at one character per 0.1 s: these 40 characters take about 4 s.
	/// </summary>
	private string myString = "Hi this is My first Typing Test! Take 1."; // text to type
	void Start ()
	{
		txt = GetComponent<Text>();
		lst_char = myString.ToCharArray();
		StartCoroutine("AutoType");
	}
	IEnumerator AutoType() //Generates text with a sense of typing
	{
		for(int i=0;i<lst_char.Length;i++) 
		{
			// Appends to the existing text, so anything already in the component stays in front.
			txt.text = txt.text + lst_char[i];
			yield return new WaitForSeconds(0.1f);
		}
	}
}
