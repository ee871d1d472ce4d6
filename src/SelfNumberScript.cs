/*
 * Sums every number from 1 to maxSelfNumber that no smaller number produces as itself plus its
 * digit sum, and logs the total.
 */
using UnityEngine;

public class SelfNumberScript : MonoBehaviour {
	
	private int[] selfNumber;

	private int total = 0;

	[SerializeField]
	private int maxSelfNumber = 5000;

	// Use this for initialization
	void Start () {
		selfNumber = new int[maxSelfNumber+1];

		for(int i = 1; i < maxSelfNumber; i++){
			Generator(i);
		}

		for(int i = 1; i < selfNumber.Length; i++){
			if(selfNumber[i].Equals(0)){
				total += i;
			}
		}

		Debug.Log("Total ::: "+total);
	}


	/// <summary>
	/// Example: 13 gives 13 + 1 + 3 = 17, so slot 17 is counted and 17 is left out of the total.
	/// </summary>
	void Generator(int num){
		string ti = num.ToString();
		char[] tc = ti.ToCharArray();
		int[] ta = new int[tc.Length];
		for(int i = 0; i < tc.Length; i++){
			ta[i] = int.Parse(tc[i].ToString());
		}

		int plusNum = num;
		for(int j = 0; j < ta.Length; j++){
			plusNum += ta[j];
		}
		Debug.Log("Number :: " + num + " ----- Array Number :: " + plusNum);

		// Results above maxSelfNumber have no slot and are dropped.
		if(plusNum <= maxSelfNumber){
			selfNumber[plusNum]++;
		}

	}
}
