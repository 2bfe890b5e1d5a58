/*
 * A ScriptableObject asset holding the list of unlock definitions.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Rewards
{
	public class UnlockList:ScriptableObject
	{
		public List<Unlock> itemList;
	}
}
