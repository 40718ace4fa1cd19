using System.Text;
using UnityEngine;

/// <summary>
/// Breaks the text of the exSpriteFont on the same object into lines that fit lineWidth
/// (a Chinese character counts as two).
/// </summary>
public class WrapText : MonoBehaviour {
	public int lineWidth = 36;
	
	// The line being filled, and whether a space was typed before the next word.
	string line;
	bool spaced;
	
	public virtual void Wrap () {
		exSpriteFont font = GetComponent(typeof(exSpriteFont)) as exSpriteFont;
		
		if(font != null)
			font.text = Wrap(font.text);
	}
	
	/// <summary>
	/// Lines already broken stay broken; words move whole to the next line, Chinese characters one
	/// by one.
	/// </summary>
	public virtual string Wrap (string _text) {
		StringBuilder result = new StringBuilder();
		string[] paragraphs = _text.Split('\n');
		
		for(int p = 0; p < paragraphs.Length; p++)
		{
			if(p > 0) result.Append('\n');
			
			line = "";
			spaced = false;
			string word = "";
			
			foreach(char c in paragraphs[p] + " ")
			{
				if(c == ' ' || IsWide(c))
				{
					Place(word, result);
					word = "";
					
					if(c != ' ') Place(c.ToString(), result);
					else spaced = true;
				}
				else
					word += c;
			}
			
			result.Append(line);
		}
		
		return result.ToString();
	}
	
	// Adds a word to the line, first closing the line when the word would not fit.
	void Place (string word, StringBuilder result) {
		if(word.Length == 0)
			return;
		
		string space = line.Length > 0 && spaced ? " " : "";
		spaced = false;
		
		if(line.Length > 0 && Width(line) + Width(space + word) > lineWidth)
		{
			result.Append(line).Append('\n');
			line = word;
		}
		else
			line += space + word;
	}
	
	static bool IsWide (char c) {
		return c >= 0x2E80;
	}
	
	static int Width (string s) {
		int width = 0;
		
		for(int i = 0; i < s.Length; i++)
			width += IsWide(s[i]) ? 2 : 1;
		
		return width;
	}
}
