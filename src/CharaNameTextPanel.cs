/*
 * Fills a character name label plus either a number or a heading, and switches two lists of texts
 * on or off to show the matching layout.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharaNameTextPanel : MonoBehaviour
{
	public Text numText;
	public Text nameText;
	public Text headText;

	public List<Text> irregularActiveTextList;
	public List<Text> irregularDectiveTextList;

	public void SetData(int num, string name, string head_text = "")
	{
		nameText.text = name;

		// An empty head_text selects the number layout; when a heading is given, numText keeps its
		// old value.
		if (head_text == string.Empty)
		{
			numText.text = num.ToString();
			SetIrregularState(false);
		}
		else
		{
			headText.text = head_text;
			SetIrregularState(true);
		}
	}

	private void SetIrregularState(bool isActive)
	{
		foreach (Text t in irregularActiveTextList)
		{
			t.gameObject.SetActive(isActive);
		}

		foreach (Text t in irregularDectiveTextList)
		{
			t.gameObject.SetActive(!isActive);
		}
	}
}
