/*
 * When hit by the car, it shows its explosion effect object and hides itself.
 */
using UnityEngine;

public class CollideableLetter : MonoBehaviour
{
	public GameObject ExplosionEffect;

	public float exp = 100.0F;
	public float up = 100.0F; //upward modifier

	public void HitByCar ()
	{
		ExplosionEffect.SetActive (true);
		gameObject.SetActive (false);
	}
}
