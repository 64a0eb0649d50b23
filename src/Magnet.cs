/*
 * On touching a Coin-tagged collider, stops that coin's animation, moves its parent Coins object
 * under the magnet and gives it target.
 */
using UnityEngine;

public class Magnet : MonoBehaviour
{
    public Transform target;

	private void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Coin"))
		{
			other.transform.GetComponent<VisCircle.PowerUpAnimation>().enabled = false;
			other.transform.parent.gameObject.GetComponent<Coins>().transform.SetParent(this.transform);
			other.transform.parent.gameObject.GetComponent<Coins>().target = target;
		}
		
	}
}
