/*
 * Pairs a pool with how many objects to prewarm at startup.
 */
using Assets._SYRILOR.Pool;
using System;
using UnityEngine;

namespace Assets
{
	[Serializable]
	public class ObjectPoolConfig
	{
		public AbstractPool Pool;
		public int PrewarmAmount = 10;
	}
}
