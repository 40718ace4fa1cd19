/*
 * Moves a map marker along x with the player: the player's x between start and end becomes a
 * fraction, which places the marker between mapStart and mapEnd.
 */
using UnityEngine;

[System.Serializable]
public class MapProgress : MonoBehaviour {
	
	public Transform start;
	public Transform end;
	
	public Transform mapStart;
	public Transform mapEnd;
	
	public Transform player;
	public Transform marker;
	
	public float progress;
	
	public virtual void Start (){}
	
	public virtual void Update (){
		
		progress = (player.position.x-start.position.x)/(end.position.x - start.position.x);
		// E.g. start 0, end 200, player at 50 gives 0.25; Mathf.Lerp clamps the fraction to 0..1.
		float posX = Mathf.Lerp(mapStart.position.x,mapEnd.position.x,progress);
		
		Vector3 pos = marker.position;
		pos.x = posX;
		marker.position = pos;
	}
	
	public virtual void Main (){}
}
