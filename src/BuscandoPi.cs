/*
 * Reads a text asset of digits, strips dots and spaces, turns each character into an int, then
 * logs every run of nine consecutive values whose sum is 13.
 */
using UnityEngine;

public class BuscandoPi : MonoBehaviour {

	public TextAsset primerosNumerosArchivo;
	private string primerosNumPI;
	private char[] PIChars;
	private int[] numPI;
	// Use this for initialization
	void Start () {

		primerosNumPI = primerosNumerosArchivo.text;
		primerosNumPI = primerosNumPI.Replace (".", string.Empty);
		primerosNumPI = primerosNumPI.Replace (" ", string.Empty);
		PIChars = primerosNumPI.ToCharArray ();
		numPI = new int[PIChars.Length];

		for (int i=0; i<PIChars.Length; i++) {
			// char.GetNumericValue returns -1 for characters that are not digits, such as line
			// breaks, so those characters enter the sums as -1.
			numPI [i] = (int)char.GetNumericValue (PIChars [i]);
		}


		for (int j=0; j<numPI.Length; j++) {
			// The window j..j+8 must end inside the array, and for example 1,1,1,1,1,1,1,1,5 sums
			// to 13 and is logged as 111111115.
			if (j + 8 <= numPI.Length-1) {
			if (numPI [j] + numPI [j + 1] + numPI [j + 2] + numPI [j + 3] + numPI [j + 4] + numPI [j + 5] + numPI [j + 6] + numPI [j + 7] + numPI [j + 8] == 13) {
				Debug.Log (numPI [j].ToString() + numPI [j + 1]+ numPI [j + 2]+ numPI [j + 3]+ numPI [j + 4]+ numPI [j + 5]+ numPI [j + 6]+ numPI [j + 7]+ numPI [j + 8]);
			}
		}
		}
			
	}

	// Update is called once per frame
	void Update () {
	
	}
}
