/*
 * A Unity component whose Start and Update hooks are empty.
 */
using UnityEngine;

[System.Serializable]
public class Dialog : MonoBehaviour
{    
    
	public  void Start ()
	{
	
	}
	
	public  void Update ()
	{
	
	}
}
