/*
 * Plain data holder whose constructor copies four arguments into public fields that otherwise
 * start at -1 and false.
 */
using UnityEngine;

public class CardInfo {
	public int needx = -1;
	public int needy = -1;
	public int type = -1;
	public bool box = false;


	public CardInfo(int _needx, int _needy, int _type, bool _box){
		needx = _needx;
		needy = _needy;
		type = _type;
		box = _box;
	} 
}
