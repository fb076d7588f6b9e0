/*
 * Loads a comma-separated TextAsset from Resources into a list of T. The first line names the
 * columns. Each row becomes a column-to-cell dictionary, which MasterBase.Load copies into the
 * matching properties. All is null until Load runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MasterTableBase<T> where T : MasterBase, new() {

	protected List<T> masters;

	public List<T> All{ get{ return masters; } }
	
	public void Load(string filePath){
		var textAsset = (TextAsset)Resources.Load (filePath, typeof(TextAsset));
		var text = textAsset.text;

		// \rと最終行末尾に\nがあったら削除
		text = text.Trim().Replace("\r", string.Empty) + "\n";


		var lines = text.Split('\n').ToList<string>();

		var header = lines[0].Split(',');
		lines.RemoveAt(0);

		masters = new List<T> ();
		foreach(var line in lines){
			ParseLine(line, header);
		}
	}

	private void ParseLine(string line, string[] headerElements){
		var elements = line.Split(',');

		if (line == string.Empty) {
			/// すでにトリミング済みなので最後に改行(\n)がある時は空行なのでスキップする。
			return;
		} else if (elements.Length != headerElements.Length) {
			// Cells are split on every comma with no quoting, so a value that contains a comma
			// changes the count and the row is dropped.
			Debug.LogWarning(string.Format("can't load: {0}", line));
			return;
		}

		var dict = new Dictionary<string, string>();
		for(var i = 0; i < elements.Length; i++){
			dict.Add(headerElements[i], elements[i]);
		}
		
		var master = new T();
		master.Load (dict);
		masters.Add (master);
	}
}
