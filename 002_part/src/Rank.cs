using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class Rank
{
	
	public string rank;
	
	public int point;
	
	/// <summary>
	/// Unity's serializer skips interface-typed fields, so this is never saved.
	/// </summary>
	public ICallable func;
	
	public bool bonus;
	
	public Rank()
	{
	}
}
