/*
 * Serializable unlock definition: title, reward type, required part count and prefab.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Rewards
{
	[Serializable]
	public class Unlock
	{
		public string Title;
		public RewardType RewardType;
		[Tooltip("The unlock requires x parts")]
		public int Parts;
		public GameObject Prefab;
	}
}
