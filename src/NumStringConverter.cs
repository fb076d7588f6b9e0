/*
 * Formats numbers with Japanese units, one per power of 10000, and checks digit patterns on that
 * shown form. NumConvertToDispString keeps about four significant digits: values below 10000 come
 * back unchanged, and larger ones are divided by their unit and truncated. IsZorome and
 * IsNumSumEqual strip the dot and unit from that string and test the digits that remain.
 */
using UnityEngine;
using System;

public class NumStringConverter : MonoBehaviour {

	private static string[] textAfterList = new string[]{
		string.Empty,
		"万",
		"億",
		"兆",
		"京",
		"垓",
		"予"
	};

	public static string NumConvertToDispString(decimal num){
		var keta = 4;

		for(var i = 0; i < textAfterList.Length; i++){

			if( num < (decimal)Math.Pow(10000d , (i+1) ) ){
				 

				if(i == 0){
					return num.ToString();
				}
				
				var unitNum = num / (decimal)Math.Pow(10000d , i );
				var ketaCount = ((int)unitNum).ToString().Length;

				// 123456 gives unitNum 12.3456, two integer digits and two decimals, "12.34万".
				// 56789 gives "5.67万". 12345678 gives four digits and no decimals, "1234万".
				var beforeKeta = ( ketaCount != 1 ) ? keta - ketaCount  : 2;

				var intText = ((int)unitNum).ToString();
				var decimalText = ((int)((unitNum) % 1 * (decimal)Math.Pow(10d , beforeKeta))).ToString( "D" + beforeKeta );
				var dispText = intText;
				if(beforeKeta > 0){
					dispText = dispText + "." + decimalText;
				}

				dispText = dispText + textAfterList[i];
				return dispText;
			}
		}
		return num.ToString();
	}

	public static bool IsZorome(decimal num){
		var val = NumConvertToDispString (num);
		val = val.Replace (".", string.Empty);
		foreach(var text in textAfterList){
			if(text != string.Empty){
				val = val.Replace(text, string.Empty);
			}
		}

		// A single shown digit never counts. 22222 shows "2.22万", leaving "222", which returns
		// true.
		if (val.Length <= 1) {
			return false;
		}

		var beforeNum = int.Parse(val.Substring(0, 1));
		for(var i = 0; i < val.Length; i++){
			if( int.Parse(val.Substring(i, 1)) != beforeNum){
				return false;
			}
		}
		return true;
	}

	public static bool IsNumSumEqual(decimal num, int equalNum){
		var val = NumConvertToDispString (num);
		val = val.Replace (".", string.Empty);
		foreach (var text in textAfterList) {
			if (text != string.Empty) {
				val = val.Replace (text, string.Empty);
			}
		}

		var sum = 0;
		for (var i = 0; i < val.Length; i++) {
			sum += int.Parse (val.Substring (i, 1));
		}
		return sum == equalNum;
	}

}
