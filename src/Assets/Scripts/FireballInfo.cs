/*
 * Plain data holder whose constructor stores a direction, a Vector3 position, a target X and Y
 * pair and a value in public fields.
 */
using UnityEngine;

public class FireballInfo {
	public int direction = 0;
	public Vector3 position = new Vector3(0, 0, 0);
	public int targetX = 0;
	public int targetY = 0;
	public int value = 0;

	public FireballInfo(int _direction, Vector3 _position, int _targetX, int _targetY, int _value){
		direction = _direction;
		position = _position;
		targetX = _targetX;
		targetY = _targetY;
		value = _value;
	} 
}
