/*
 * Builds a row of numbered prizes at start. For each prize it spawns the number 1, 2, 3 and so on
 * from digit prefabs, then places the prize offset from that number, and steps along
 * DistanceBetweenPrizes. Each number's renderers are grouped so SetActive can highlight one number
 * and dim all the others. GetTitle maps a points value straight to an index in Titles, so the
 * value must be within the array.
 */
using System.Collections.Generic;
using UnityEngine;

public class PrizeListGenerator : MonoBehaviour
{
	public GameObject[] Numbers;
	public Vector3 DistanceBetweenPrizes;
	public Vector3 DistanceBetweenNumbers;
	public Vector3 DistanceBetweenNumberAndPrize;
	public Vector3 NumberRotation;
	public GameObject[] Prizes;
	public string[] Titles;
	public Material ActiveNumberMaterial;
	public Material InactiveNumberMaterial;
	private List<Number> _generatedNumbers = new List<Number> ();

	public string GetTitle (int points)
	{
		return Titles [points];
	}

	void Start ()
	{
		GenerateList ();
	}

	public void SetActive (int number)
	{
		foreach (var generated in _generatedNumbers) {
			generated.SetMaterial (generated.No == number ? ActiveNumberMaterial : InactiveNumberMaterial);
		}
	}

	void GenerateList ()
	{
		var pos = transform.position;
		var number = 1;
		foreach (var prize in Prizes) {
			SpawnNumber (pos, number);
			pos += DistanceBetweenNumberAndPrize;
			Instantiate (prize, pos, prize.transform.rotation);
			// Undoes the offset so the next number starts back on the number line.
			pos -= DistanceBetweenNumberAndPrize;
			pos += DistanceBetweenPrizes;
			number++;
		}
	}

	void SpawnNumber (Vector3 pos, int number)
	{
		var digits = number + "";
		var generated = new Number (number);
		foreach (char digit in digits) {
			// Each decimal digit picks its prefab from Numbers by value; for example, 12 spawns
			// Numbers[1] and then Numbers[2].
			var value = int.Parse (digit + "");
			var prefab = Numbers [value];
			var go = Instantiate (prefab, pos, Quaternion.Euler (NumberRotation));
			generated.AddRenderer (go.GetComponent<MeshRenderer> ());
			pos += DistanceBetweenNumbers;
			// A 2 adds an extra two-thirds of a digit step after it.
			if (value == 2)
				pos += DistanceBetweenNumbers / 1.5f;
		}
		_generatedNumbers.Add (generated);
	}

	/// <summary>
	/// Holds the renderers of one displayed number together with its value.
	/// </summary>
	private class Number
	{
		private List<MeshRenderer> _renderers = new List<MeshRenderer> ();

		public Number (int number)
		{
			No = number;
		}

		public int No { get; private set; }

		public void AddRenderer (MeshRenderer renderer)
		{
			_renderers.Add (renderer);
		}

		public void SetMaterial (Material mat)
		{
			foreach (var renderer in _renderers) {
				renderer.material = mat;
			}
		}
	}
}
