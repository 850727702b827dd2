/*
 * Base class for board cards. It holds the type, value, grid position and movement target that
 * subclasses and CardManager read, and declares virtual hooks with empty bodies.
 */
using UnityEngine;

public class BaseCard : MonoBehaviour
{
    public int type;
    public int value;

    public int curx;
    public int cury;

    public bool needMove;

    public int armor;
    public int maxArmor;

    public int maxHP;

    public Vector3 targetPos;

    public bool fromBox;
    public bool needMaxHP;

    /// <summary>
    /// A card kind that does not override a hook simply ignores that event.
    /// </summary>
    public virtual void KillCard() { }
    public virtual void setHP(int _value, bool _dmg = true, bool _armor = false) { }
    public virtual void setArmor(int _value) { }

    public virtual void ReceiveFireball(int _value) { }
    public virtual void ReceiveLightning(int _value) { }

    public virtual void ReceiveDamage(int _value, int _targetX, int _targetY) { }

    public virtual void KillCard2() { }

    public virtual void SetBlind() { }
    public virtual void EndBlind() { }
}
