using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class Rank
{
	
	public string rank;
	
	public int point;
	
	/// <summary>
	/// Delegate fields are not serialized, so this is never saved.
	/// </summary>
	[System.Xml.Serialization.XmlIgnore] public Action func;
	
	public bool bonus;
	
	public Rank()
	{
	}
}
